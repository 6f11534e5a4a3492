/*
 * Shows the loading panel, saves SelectChallenge as yes in PlayerPrefs, then loads the scene named
 * in the scene field. Main must first find PanelsManagerInGame on LevelManager.
 */
using System;
[System.Serializable]
public class BotonHome3 : UnityEngine.MonoBehaviour {
	private PanelsManagerInGame panelsManagerInGame;
	public string scene;
	public virtual void OnPress () 
	{
		panelsManagerInGame.OpenPanelLoading();
		UnityEngine.PlayerPrefs.SetString("SelectChallenge", "yes");
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.LoadLevel(scene);
	}
	public virtual void Main () 
	{
		panelsManagerInGame = ((PanelsManagerInGame)(UnityEngine.GameObject.Find("LevelManager").GetComponent("PanelsManagerInGame")));
	}
}
