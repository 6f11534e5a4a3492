/*
 * Resets the saved game to a new-game state on double click. It writes starting values for health,
 * fuel, spawn point, money and mission flag, and deletes the progress, fine and tutorial keys. It
 * then saves PlayerPrefs and reloads the current scene, so scripts read the fresh values.
 */
using System;
[System.Serializable]
public class BotonCredits : UnityEngine.MonoBehaviour {
	public virtual void OnDoubleClick () 
	{
		UnityEngine.PlayerPrefs.SetInt("health", 100);
		UnityEngine.PlayerPrefs.SetFloat("fuel", 100.0F);
		UnityEngine.PlayerPrefs.SetString("SpawnPoint", "home");
		UnityEngine.PlayerPrefs.SetInt("money", 350);
		UnityEngine.PlayerPrefs.SetInt("IsInMission", 0);
		UnityEngine.PlayerPrefs.DeleteKey("earnings");
		UnityEngine.PlayerPrefs.DeleteKey("multaIncumplimiento");
		UnityEngine.PlayerPrefs.DeleteKey("trafficTickets");
		UnityEngine.PlayerPrefs.DeleteKey("damageThirdParties");
		UnityEngine.PlayerPrefs.DeleteKey("multaGrua");
		// travel is written as -1 instead of deleted, so readers get -1 rather than whatever
		// default they pass to GetInt.
		UnityEngine.PlayerPrefs.SetInt("travel", -1);
		UnityEngine.PlayerPrefs.DeleteKey("lateDeliveryCharges");
		UnityEngine.PlayerPrefs.DeleteKey("TutorialArranque");
		UnityEngine.PlayerPrefs.DeleteKey("TutorialEnganche");
		UnityEngine.PlayerPrefs.DeleteKey("SpawnPointTrailer");
		UnityEngine.PlayerPrefs.DeleteKey("initTimeFuel");
		UnityEngine.PlayerPrefs.DeleteKey("initTimeHealth");
		UnityEngine.PlayerPrefs.DeleteKey("degrees");
		UnityEngine.PlayerPrefs.DeleteKey("RestTime");
		// Save comes before LoadLevel so the writes are flushed before the scene reloads.
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
	}
	public virtual void Main () 
	{
	}
}
