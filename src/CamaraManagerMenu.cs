/*
 * Swaps between a main and a cockpit camera on each press, with matching ambient light, and runs a
 * hold timer that fires the action named by hiddenFunction once the press lasts over five seconds.
 * OnPress sets the pressed flag that Timer checks on every pass, so a release stops the timer.
 * BackToMainMenu puts the main view back.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class CamaraManagerMenu : MonoBehaviour 
{
	public Camera mainCamera;
	public Camera cockpitCamera;
	public MenuManager menuManager;
	
	public bool pressed = false;
	public float timer = 0;
	public string hiddenFunction = null;
	
	public void OnPress (object isPressed)
	{
		// Releasing the button sets pressed to false, which ends any running Timer loop on its
		// next check.
		this.pressed = (bool)isPressed;
		if ((bool)isPressed)
		{
			StartCoroutine(Timer());
			if (mainCamera.enabled)
			{
				mainCamera.enabled = false;
				cockpitCamera.enabled = true;
				RenderSettings.ambientLight = new Color32(70, 70, 70, 255);
			}
			else
			{
				mainCamera.enabled = true;
				cockpitCamera.enabled = false;
				RenderSettings.ambientLight = new Color32(0, 0, 0, 255);
			}
		}
	}
	
	public void BackToMainMenu ()
	{
		if (mainCamera.enabled == false)
		{
			mainCamera.enabled = true;
			cockpitCamera.enabled = false;
			RenderSettings.ambientLight = new Color32(0, 0, 0, 255);
		}
	}
	
	public IEnumerator Timer ()
	{
		timer = 0;
		bool done = false;
		// With hiddenFunction null or any value other than "reset" or "pcVersion", a long hold
		// does nothing and the loop runs until release.
		while (pressed == true && !done)
		{
			timer += Time.deltaTime;
			if (timer > 5)
			{
				if (hiddenFunction == "reset")
				{
					done = true;
					// Clears every saved preference, then reloads the SplashScreen scene.
					PlayerPrefs.DeleteAll();
					Application.LoadLevel("SplashScreen");
				}
				else if (hiddenFunction == "pcVersion")
				{
					done = true;
					menuManager.SetPcVersion();
					print("SetPCVersion");
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
	
	// Run before start
	public void Main() 
	{
		mainCamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		cockpitCamera = (Camera)GameObject.Find("CockpitCamera").GetComponent(typeof(Camera));
		menuManager = (MenuManager)GameObject.Find("LevelManager").GetComponent(typeof(MenuManager));
	}
}
