using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightsControlMap : MonoBehaviour {
	
	public GameObject[] lights;
	public float delay = 0.2f;
	
	/// <summary>
	/// Switches the zone's lights on one after another.
	/// </summary>
	public virtual IEnumerator LightsOn () {
		foreach (GameObject zoneLight in lights) {
			zoneLight.SetActive(true);
			yield return new WaitForSeconds(delay);
		}
	}
	
	public virtual void LightsOff () {
		foreach (GameObject zoneLight in lights) zoneLight.SetActive(false);
	}
	
	public virtual void Main () {
	}
}
