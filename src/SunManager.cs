using UnityEngine;

[System.Serializable]
public class SunManager : MonoBehaviour {
	
	/// <summary>
	/// True while the sun casts no shadow, at night.
	/// </summary>
	public bool shadowOff;
	
	public virtual void Main () {
	}
}
