using UnityEngine;

[System.Serializable]
public class MenuManager : MonoBehaviour {
	
	/// <summary>
	/// Switches to keyboard controls; CargaPlayerPref drops the key at the next launch.
	/// </summary>
	public virtual void SetPcVersion () {
		PlayerPrefs.SetInt("isKeyboard", 1);
		PlayerPrefs.Save();
	}
	
	public virtual void Main () {
	}
}
