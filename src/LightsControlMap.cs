using UnityEngine;
using System.Collections;

[System.Serializable]
public class LightsControlMap : MonoBehaviour {
	
	public GameObject[] lights;
	public float delay = 0.2f;
	private int timesOff;
	
	/// <summary>
	/// Switches the zone's lights on one after another, until LightsOff ends it.
	/// </summary>
	public virtual IEnumerator LightsOn () {
		int timesOffBefore = timesOff;
		foreach (GameObject zoneLight in lights) {
			if (timesOffBefore != timesOff) yield break;
			zoneLight.SetActive(true);
			yield return new WaitForSeconds(delay);
		}
	}
	
	public virtual void LightsOff () {
		timesOff++;
		foreach (GameObject zoneLight in lights) zoneLight.SetActive(false);
	}
	
	public virtual void Main () {
	}
}
