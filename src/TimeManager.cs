using UnityEngine;

[System.Serializable]
public class TimeManager : MonoBehaviour {
	
	/// <summary>
	/// Starts the wait for a refill: the start time is kept until DeleteCronometroFuel.
	/// </summary>
	public virtual void ArrancaCronometroFuel () {
		PlayerPrefs.SetString("initTimeFuel", System.DateTime.Now.ToString("o"));
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Starts the wait for a repair.
	/// </summary>
	public virtual void ArrancaCronometroHealth () {
		PlayerPrefs.SetString("initTimeHealth", System.DateTime.Now.ToString("o"));
		PlayerPrefs.Save();
	}
	
	public virtual void DeleteCronometroFuel () {
		PlayerPrefs.DeleteKey("initTimeFuel");
		PlayerPrefs.Save();
	}
	
	public virtual void Main () {
	}
}
