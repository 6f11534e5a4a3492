using UnityEngine;

[System.Serializable]
public class TruckSetup : MonoBehaviour {
	
	public int fuelTanks;
	public float consumoTruck;
	public float speedLimiter;
	public int axles;
	
	/// <summary>
	/// Speeds at which jy shifts up: the high set alone, the low set while a trailer is hooked.
	/// </summary>
	public float[] gearsHi;
	public float[] gearsLow;
	public float[] gears;
	
	private StatusManager statusManager;
	
	public virtual void Start () {
		// StatusManager reads the axles 0.1 s after its Start, for the toll.
		statusManager.truckAxles = axles;
		GearsHi();
	}
	
	public virtual void GearsHi () {
		gears = gearsHi;
	}
	
	public virtual void GearsLow () {
		gears = gearsLow;
	}
	
	public virtual void Main () {
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
	}
}
