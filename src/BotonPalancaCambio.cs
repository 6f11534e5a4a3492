using UnityEngine;

[System.Serializable]
public class BotonPalancaCambio : MonoBehaviour {
	
	public bool isReverse;
	public AudioSource truckBackSound;
	public bool pressed = false;
	
	private DashboardManager dashboardManager;
	
	/// <summary>
	/// Each press moves the lever between drive and reverse; the reverse beeper sounds only in
	/// reverse with the engine running.
	/// </summary>
	public virtual void OnPress(object isPressed)
	{
		pressed = (bool)isPressed;
		
		if ((bool)isPressed) {
			isReverse = !isReverse;
			
			if (isReverse && dashboardManager.engineOn) truckBackSound.Play();
			else truckBackSound.Stop();
		}
	}
	
	public virtual void Main () {
		truckBackSound = GameObject.Find("TruckBackSound").GetComponent(typeof(AudioSource)) as AudioSource;
		dashboardManager = GameObject.Find("Player").GetComponent(typeof(DashboardManager)) as DashboardManager;
	}
}
