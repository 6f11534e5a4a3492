using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseManager : MonoBehaviour {
	
	private PanelsManagerInGame panelsManagerInGame;
	
	public virtual void PauseOnly () {
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Time runs again at the end of the frame, once the caller has finished.
	/// </summary>
	public virtual IEnumerator UnPauseOnly () {
		yield return new WaitForEndOfFrame();
		Time.timeScale = 1;
	}
	
	public virtual IEnumerator UnPause () {
		panelsManagerInGame.ClosePanel("PanelPause");
		return UnPauseOnly();
	}
	
	public virtual void Main () {
		panelsManagerInGame = GetComponent(typeof(PanelsManagerInGame)) as PanelsManagerInGame;
	}
}
