using UnityEngine;
using System.Collections;

[System.Serializable]
public class AutoTollTrigger : MonoBehaviour {
	
	/// <summary>
	/// Seconds the barrier stays up once the toll is paid.
	/// </summary>
	public float delay = 5;
	
	private StatusManager statusManager;
	private PanelsManagerInGame panelsManagerInGame;
	private BarreraControl barreraControl;
	
	/// <summary>
	/// The truck entering asks for the toll; PayToll then raises this barrier.
	/// </summary>
	public virtual void OnTriggerEnter (Collider collider) {
		if (collider.GetComponent(typeof(SecureNafta))) {
			statusManager.tollGO = gameObject;
			panelsManagerInGame.OpenPanel("PanelToll", 0, 0);
		}
	}
	
	public virtual IEnumerator TollUpPlayer () {
		barreraControl.bajarBarrera = false;
		barreraControl.subirBarrera = true;
		
		yield return new WaitForSeconds(delay);
		
		barreraControl.subirBarrera = false;
		barreraControl.bajarBarrera = true;
	}
	
	public virtual void Main () {
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		panelsManagerInGame = GameObject.Find("LevelManager").GetComponent(typeof(PanelsManagerInGame)) as PanelsManagerInGame;
		barreraControl = GetComponentInChildren(typeof(BarreraControl)) as BarreraControl;
	}
}
