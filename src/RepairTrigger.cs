/*
 * Opens a repair panel when a SecureNafta collider enters the zone and closes it on exit, hiding
 * the zone's marker mesh while the collider is inside. Outside a mission it opens the normal
 * repair panel and sets statusManager.inRepairArea. During a mission it opens the in-job panel
 * instead and leaves that flag alone.
 */
using UnityEngine;

[System.Serializable]
public class RepairTrigger : MonoBehaviour {

	private StatusManager statusManager;
	private LevelManager levelManager;
	public PanelsManagerInGame panelsManagerInGame;
	private DashboardManager dashboardManager;
	public MeshRenderer naftaZone;
	public virtual void OnTriggerEnter(Collider collider)
	{
		
		SecureNafta secureNafta = collider.GetComponent(typeof(SecureNafta)) as SecureNafta;
		
		if (secureNafta)
		{
		naftaZone.enabled = false;
		
		if (!levelManager.isInMission)
		{
			statusManager.inRepairArea = true;
			panelsManagerInGame.OpenPanelRepair();
		}else{
			panelsManagerInGame.OpenPanelRepairInJob();
		}
		
		}
	}
	
	public virtual void OnTriggerExit(Collider collider)
	{
		SecureNafta secureNafta = collider.GetComponent(typeof(SecureNafta)) as SecureNafta;
		
		if (secureNafta)
		{
		naftaZone.enabled = true;
		
		// Exit follows the branch that the enter took, even if the mission state changed while the
		// truck was inside.
		if (statusManager.inRepairArea)
		{
			statusManager.inRepairArea = false;
			
			// Each close is guarded by that panel's status flag, so a panel already closed
			// elsewhere is not closed again.
			if (panelsManagerInGame.panelRepairStatus) panelsManagerInGame.ClosePanelRepair();
		}else{
			
			if (panelsManagerInGame.panelRepairInJobStatus) panelsManagerInGame.ClosePanelRepairInJob();
		}
			
		}
	}

	public virtual void Main () {
		//instantiate
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		levelManager = GameObject.Find("LevelManager").GetComponent(typeof(LevelManager)) as LevelManager;
		panelsManagerInGame = GameObject.Find("LevelManager").GetComponent(typeof(PanelsManagerInGame)) as PanelsManagerInGame;
		dashboardManager = GameObject.Find("Player").GetComponent(typeof(DashboardManager)) as DashboardManager;
		// Takes the first MeshRenderer found on the parent or any object under it, which can
		// include this object.
		naftaZone = gameObject.transform.parent.gameObject.GetComponentInChildren(typeof(MeshRenderer)) as MeshRenderer;
	}
}
