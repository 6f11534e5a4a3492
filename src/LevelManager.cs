using UnityEngine;

[System.Serializable]
public class LevelManager : MonoBehaviour {
	
	public bool isInMission;
	public int travel;
	public int lightsOn;
	public bool parseOn;
	public bool estaEnganchado;
	public float timePlayer;
	public bool timePlayerStart;
	
	public GameObject[] cargoZone;
	public GameObject[] parkingZone;
	
	private StatusManager statusManager;
	
	/// <summary>
	/// Read in Awake, so every Start already sees the saved job and light settings.
	/// </summary>
	public virtual void Awake () {
		isInMission = PlayerPrefs.GetInt("IsInMission") == 1;
		travel = PlayerPrefs.GetInt("travel");
		lightsOn = PlayerPrefs.GetInt("lightsOn");
		// StatusManager saves the remaining time in minutes.
		timePlayer = PlayerPrefs.GetFloat("RestTime") * 60;
		timePlayerStart = isInMission;
	}
	
	public virtual void Start () {
		SetMission();
	}
	
	/// <summary>
	/// The job clock runs down while timePlayerStart is set; at zero the job is out of time.
	/// </summary>
	public virtual void Update () {
		if (timePlayerStart && !statusManager.isTimeOut) {
			timePlayer -= Time.deltaTime;
			if (timePlayer <= 0) {
				timePlayer = 0;
				statusManager.isTimeOut = true;
				StartCoroutine(statusManager.OutOfTime());
			}
		}
	}
	
	/// <summary>
	/// Shows the objective zones number travel of the job: on a chassis job the cargo zone until the
	/// truck is loaded and the parking zone; on a trailer job the parking zone once the trailer is
	/// hooked. mc points the map at the zone that fits.
	/// </summary>
	public virtual void SetMission () {
		bool chassis = statusManager.onlyChasisJob;
		
		for (int i = 0; i < cargoZone.Length; i++)
			cargoZone[i].SetActive(isInMission && chassis && !statusManager.truckLoaded && i == travel);
		
		for (int i = 0; i < parkingZone.Length; i++)
			parkingZone[i].SetActive(isInMission && (chassis || estaEnganchado) && i == travel);
	}
	
	public virtual void Main () {
		statusManager = GetComponent(typeof(StatusManager)) as StatusManager;
	}
}
