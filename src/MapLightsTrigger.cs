/// <summary>
/// Turns map lights on and off as colliders carrying CheckSecureProjectors enter or leave the
/// trigger. When levelManager.lightsOn is at least 1, onTrigger follows enter and exit. When
/// sunManager.shadowOff is also true, the lights switch too: on through a coroutine, off directly.
/// Main looks up the references.
/// </summary>
[System.Serializable]
public class MapLightsTrigger : UnityEngine.MonoBehaviour
{
	private LevelManager levelManager;
	private SunManager sunManager;
	public LightsControlMap lightsControlMap;
	public bool onTrigger;
	public virtual void  OnTriggerEnter(UnityEngine.Collider collider)
	{
		CheckSecureProjectors secureProjectors = (CheckSecureProjectors) collider.GetComponent(typeof(CheckSecureProjectors));
		// A collider without CheckSecureProjectors yields null, which tests as false, so the
		// collider is ignored.
		if (secureProjectors && levelManager.lightsOn >= 1 && sunManager.shadowOff)
		{
			EnableLight();
		}
		// onTrigger is set even when shadowOff is false and the light stays off.
		if (secureProjectors && levelManager.lightsOn >= 1)
		{
			onTrigger = true;
		}
	}
	
	public virtual void  OnTriggerExit(UnityEngine.Collider collider)
	{
		CheckSecureProjectors secureProjectors = (CheckSecureProjectors) collider.GetComponent(typeof(CheckSecureProjectors));
		if (secureProjectors && levelManager.lightsOn >= 1 && sunManager.shadowOff)
		{
			DisableLight();
		}
		if (secureProjectors && levelManager.lightsOn >= 1)
		{
			onTrigger = false;
		}
	}
	
	public virtual void  EnableLight()
	{
		StartCoroutine(lightsControlMap.LightsOn());
	}
	
	public virtual void  DisableLight()
	{
		lightsControlMap.LightsOff();
	}
	
	public virtual void  Main()
	{
		levelManager = (LevelManager) UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
		sunManager = (SunManager) UnityEngine.GameObject.Find("LevelManager").GetComponent(typeof(SunManager));
		lightsControlMap = (LightsControlMap) GetComponent(typeof(LightsControlMap));
	}
}
