using UnityEngine;
using System.Collections;

[System.Serializable]
public class jy : MonoBehaviour {
	
	private TruckSetup truckSetup;
	private DashboardManager dashboardManager;
	private StatusManager statusManager;
	
	public int gear;
	
	/// <summary>
	/// While the engine runs, the gear is one more than the number of shift speeds passed.
	/// </summary>
	public virtual IEnumerator GearChange () {
		while (dashboardManager.engineOn) {
			gear = 1;
			foreach (float shiftSpeed in truckSetup.gears)
				if (statusManager.velocity > shiftSpeed) gear++;
			
			yield return new WaitForSeconds(0.1f);
		}
		gear = 0;
	}
	
	public virtual void Main () {
		truckSetup = GetComponent(typeof(TruckSetup)) as TruckSetup;
		dashboardManager = GetComponent(typeof(DashboardManager)) as DashboardManager;
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
	}
}
