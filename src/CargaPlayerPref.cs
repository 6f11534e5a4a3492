/*
 * Runs the boot sequence: it picks a language, plays a timed intro of sounds and fading panels,
 * and either seeds default preferences or keeps the saved ones. After the intro wait it hands off
 * to Load, which opens the antiPiracy panel, loads Menu, or starts antiPiracy's retry. Start and
 * PanelsIntro run at the same time. Main looks up the sound, panel and antiPiracy references by
 * scene object name.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class CargaPlayerPref : MonoBehaviour
{
	public bool forcedEnglish = false;
	public string forcedLanguage;
	public string language = null;
	
	public bool firstBoot;
	public bool deletePlayerPrefs = false;
	public bool verifDone = false;
	public bool piracy = false;
	
	public AudioSource pulsarSound;
	public AudioSource pulsarSound2;
	
	private TweenScale panelPulsar;
	private TweenScale panelPulsarText;
	private UIPanel panelPulsarPanel;
	private TweenAlpha panelGTS;
	private TweenAlpha panelBG;
	private TweenAlpha panelDisclaimer;
	private TweenAlpha panelLowMem;
	
	
	public c antiPiracy;
	
	public IEnumerator Start ()
	{
		// forcedLanguage is used as it is, with no check. Otherwise the SystemLanguage enum name
		// is stored, for example "English".
		if (forcedEnglish == true)
			language = forcedLanguage;
		else
			language = Application.systemLanguage.ToString();
		
		// This is not yielded, so the intro plays while the preference work below goes on.
		StartCoroutine(PanelsIntro());
		
		// Start ends after this wipe, and Load is never called on this path.
		if (deletePlayerPrefs)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			print("All PlayerPrefs deleted");
		}
		else if (PlayerPrefs.HasKey("notFirstBoot"))
		{
			firstBoot = false;
			print("not First boot");
			
			// The isKeyboard key is removed on every boot after the first.
			if (PlayerPrefs.HasKey("isKeyboard"))
			{
				PlayerPrefs.DeleteKey("isKeyboard");
				PlayerPrefs.Save();
			}

			// PanelsIntro's waits add up to about 25.1 seconds (1+3.5+1.8+2.8+1+5+10) plus two
			// frames, so 26 seconds covers them.
			yield return new WaitForSeconds(26);				// WAIT TO END INTROS

			// The screen size is recorded on every boot, after the intro.
			PlayerPrefs.SetInt("nativeWidth", Screen.width);
			PlayerPrefs.SetInt("nativeHeight", Screen.height);
			
			// graphicsMemorySize is in megabytes. Below 75, the lowest quality level and "Lo"
			// textures replace the "Hi" default, and Load follows after 1.1 seconds instead of 2.
			if (SystemInfo.graphicsMemorySize < 75)
			{
				panelLowMem.PlayForward();
				yield return new WaitForSeconds(0.1f);
				
				QualitySettings.SetQualityLevel(0);
				PlayerPrefs.SetString("textures", "Lo");
				PlayerPrefs.Save();
				yield return new WaitForSeconds(1);
				Load();
			}
			else
			{
				yield return new WaitForSeconds(2);
				Load();
			}
		}
		else
		{
			print("First boot");
			PlayerPrefs.SetString("Direccion", "volante");
			PlayerPrefs.SetString("CamCockpitControl", "swipe");
			// Later boots check only that this key exists, not its value.
			PlayerPrefs.SetInt("notFirstBoot", 0);
			
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("fogOn", 1);
			PlayerPrefs.SetInt("trafficOn", 1);
			PlayerPrefs.SetInt("lightsOn", 2);
			PlayerPrefs.SetString("textures", "Hi");
			PlayerPrefs.SetInt("projectorsOn", 1);
			
			// These are the starting values for a new save.
			PlayerPrefs.SetInt("money", 52000);
			PlayerPrefs.SetInt("points", 0);
			PlayerPrefs.SetString("license", "a");
			
			PlayerPrefs.SetInt("trailer", 1);
			PlayerPrefs.SetInt("truck", -1);
			PlayerPrefs.SetInt("travel", -1);
			PlayerPrefs.SetInt("house0", 1);
			
			PlayerPrefs.SetFloat("degrees", 55.5f);
			PlayerPrefs.SetInt("limitedFPS", 1);
			
			PlayerPrefs.SetFloat("sensivityArrows", 0.5f);
			PlayerPrefs.SetFloat("sensivityVolante", 0.5f);
			PlayerPrefs.SetFloat("sensivityJoystick", 0.5f);
			PlayerPrefs.SetFloat("sensivityTilt",  0.5f);
			PlayerPrefs.Save();
			
			yield return new WaitForSeconds(26);						// WAIT TO END INTROS
			
			PlayerPrefs.SetInt("nativeWidth", Screen.width);
			PlayerPrefs.SetInt("nativeHeight", Screen.height);

			if (SystemInfo.graphicsMemorySize < 75)
			{
				panelLowMem.PlayForward();
				yield return new WaitForSeconds(0.1f);
				
				QualitySettings.SetQualityLevel(0);
				PlayerPrefs.SetString("textures", "Lo");
				PlayerPrefs.Save();
				yield return new WaitForSeconds(1);
				Load();
			}
			else
			{
				yield return new WaitForSeconds(2);
				Load();
			}
		}
	}
	
	/// <summary>
	/// piracy takes precedence over verifDone, and Start does not set either flag. If both are
	/// false, the retry coroutine runs.
	/// </summary>
	public void Load ()
	{
		if (piracy == true)
			antiPiracy.OpenPanel();
		else if (verifDone)
			Application.LoadLevel("Menu");
		else
			StartCoroutine(antiPiracy.RetryInternet());
	}
	
	
	public IEnumerator PanelsIntro ()
	{
		yield return new WaitForSeconds(1);
		
		pulsarSound.Play();
		// Each clip is played, stopped after one frame, and played again from the start.
		yield return new WaitForEndOfFrame();
		pulsarSound.Stop();
		pulsarSound.Play();
		panelPulsar.PlayForward();

		yield return new WaitForSeconds(3.5f);
		// The fade runs alongside this coroutine while it waits 1.8 seconds.
		StartCoroutine(PanelPulsarFadeOut());
		yield return new WaitForSeconds(1.8f);
		
		pulsarSound2.Play();
		yield return new WaitForEndOfFrame();
		pulsarSound2.Stop();
		pulsarSound2.Play();
		yield return new WaitForSeconds(2.8f);
		
		panelGTS.PlayReverse();
		yield return new WaitForSeconds(1);
		panelBG.PlayReverse();
		yield return new WaitForSeconds(5);
		
		panelDisclaimer.PlayForward();
		yield return new WaitForSeconds(10);
		panelDisclaimer.PlayReverse();
	}


	public IEnumerator PanelPulsarFadeOut ()
	{
		float alpha = 1;
		// Alpha drops by Time.deltaTime on each step. The loop ends once alpha is zero or less, so
		// the last value set may be slightly negative.
		while (alpha > 0)
		{
			alpha -= Time.deltaTime*1;
			panelPulsarPanel.alpha = alpha;
			yield return new WaitForFixedUpdate();
		}
	}
	
	
	// Run before start
	public void Main() 
	{
		pulsarSound = (AudioSource)GameObject.Find("PulsarSound").GetComponent(typeof(AudioSource));
		pulsarSound2 = (AudioSource)GameObject.Find("PulsarSound2").GetComponent(typeof(AudioSource));
		
		panelPulsar = (TweenScale)GameObject.Find("PanelPulsar").GetComponent(typeof(TweenScale));
		panelPulsarText = (TweenScale)GameObject.Find("PanelPulsarText").GetComponent(typeof(TweenScale));
		panelPulsarPanel = (UIPanel)GameObject.Find("PanelPulsar").GetComponent(typeof(UIPanel));
		panelGTS = (TweenAlpha)GameObject.Find("PanelGTS").GetComponent(typeof(TweenAlpha));
		panelBG = (TweenAlpha)GameObject.Find("PanelBackground").GetComponent(typeof(TweenAlpha));
		panelDisclaimer = (TweenAlpha)GameObject.Find("PanelDisclaimer").GetComponent(typeof(TweenAlpha));
		panelLowMem = (TweenAlpha)GameObject.Find("PanelLowMem").GetComponent(typeof(TweenAlpha));
		
		// antiPiracy is taken from the Main Camera object.
		antiPiracy = (c)GameObject.Find("Main Camera").GetComponent(typeof(c));
	}
}
