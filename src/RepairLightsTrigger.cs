/*
 * Turns this object's LightsControlMap on when a SecureNafta collider enters and off when it
 * leaves, and records that presence in onTrigger. The lights only switch when
 * levelManager.lightsOn is at least 1 and sunManager.shadowOff is set. onTrigger needs only the
 * lightsOn condition.
 */
using UnityEngine;

[System.Serializable]
public class RepairLightsTrigger : MonoBehaviour {
	
	private LevelManager levelManager;
	private SunManager sunManager;
	
	public LightsControlMap lightsControlMap;
	
	public virtual void OnTriggerEnter(Collider collider)
	{
		SecureNafta secureNafta = collider.GetComponent(typeof(SecureNafta)) as SecureNafta;
		
		if (secureNafta && levelManager.lightsOn >= 1 && sunManager.shadowOff) EnableLight();
		
		// Updated separately from the lights, so it still tracks presence when shadowOff is not
		// set.
		if (secureNafta && levelManager.lightsOn >= 1) onTrigger = true;
	}
	
	public virtual void OnTriggerExit(Collider collider)
	{
		SecureNafta secureNafta = collider.GetComponent(typeof(SecureNafta)) as SecureNafta;
		
		if (secureNafta && levelManager.lightsOn >= 1 && sunManager.shadowOff) DisableLight();
		
		if (secureNafta && levelManager.lightsOn >= 1) onTrigger = false;
	}
	
	public bool onTrigger = false;
	
	public virtual void EnableLight()
	{
		// LightsOn runs as a coroutine, while LightsOff is called directly.
		StartCoroutine(lightsControlMap.LightsOn());
		
	}
	public virtual void DisableLight()
	{
		lightsControlMap.LightsOff();
	}

	public virtual void Main () {
		levelManager = GameObject.Find("LevelManager").GetComponent(typeof(LevelManager)) as LevelManager;
		sunManager = GameObject.Find("LevelManager").GetComponent(typeof(SunManager)) as SunManager;
		lightsControlMap = GetComponent(typeof(LightsControlMap)) as LightsControlMap;
	}
}
