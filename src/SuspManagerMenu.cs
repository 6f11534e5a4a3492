using UnityEngine;

[System.Serializable]
public class SuspManagerMenu : MonoBehaviour {
	
	public float defaultSuspension;
	
	/// <summary>
	/// Puts the current truck's suspension back to its default and saves it.
	/// </summary>
	public virtual void ResetToDefault () {
		PlayerPrefs.SetFloat("truck" + PlayerPrefs.GetInt("truck") + "Susp", defaultSuspension);
		PlayerPrefs.Save();
	}
	
	public virtual void Main () {
	}
}
