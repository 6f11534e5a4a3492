/*
 * Drives a vehicle's lamp GameObjects, their trailer copies, the dashboard needle layers, one
 * headlight button sprite and click sounds from a set of public flags. Main looks up every scene
 * object by name, and Start then depends on those references. Start clears all lamps at the end of
 * the first frame and starts a 0.2 second poll that mirrors brake and reverse input onto the stop
 * and reverse sets. The hazard, turn-signal and brake-assist blinkers are coroutines that loop
 * while their flag is true, so other methods stop them only by clearing that flag. Trailer sets
 * are switched only while botonEnganche.enganchado is true.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class LightsControl : MonoBehaviour
{
    public GameObject frontLightSet;
    public GameObject reglamentaryLightSet;
    public GameObject longLightSet;
    public GameObject stopLightSet;
    public GameObject reverseLightSet;
    public GameObject littleLightSet;
    public GameObject cabinLights;
    public GameObject balizaLights;
    public GameObject giroRightLights;
    public GameObject giroLeftLights;
    public GameObject buttonLongLightBeam;
    public GameObject trailerReglamentaryLightSet;
    public GameObject trailerStopLightSet;
    public GameObject trailerReverseLightSet;
    public GameObject trailerBalizaLightSet;
    public GameObject trailerGiroRightSet;
    public GameObject trailerGiroLeftSet;
    public GameObject lucesTablero;

	public GameObject agujaRPM;
	public GameObject agujaSpeed;
	public GameObject agujaFuel;
	public GameObject agujaTemp;

	/// <summary>
	/// A single sprite shows every headlight mode. Each headlight method rewrites its spriteName,
	/// so the last call decides what the button shows.
	/// </summary>
	private UISprite buttonLowLights;

    /// <summary>
    /// These flags record which modes the user chose. ApagarBalizaBrakeAssist reads them to restore
    /// the lamps after flashing, and the blink loops read balizaOn, giroRightOn and giroLeftOn each
    /// cycle.
    /// </summary>
    public bool reglamentaryLightsOn;
    public bool lowLightsOn;
    public bool hiLightsOn;
    public bool balizaOn;
    public bool giroRightOn;
    public bool giroLeftOn;
    private CarControl carControl;
    private BotonPalancaCambio palancaCambio;
    private BotonEnganche botonEnganche;
    private DashboardManager dashboardManager;
    private LevelManager levelManager;
    /// <summary>
    /// Loop condition for PrenderBalizaBrakeAssist. The flashing does not change the user flags.
    /// </summary>
    public bool balizaOnBrakeAssist;
    /// <summary>
    /// Clearing this ends CheckLights after its current 0.2 second wait.
    /// </summary>
    public bool checkLights;

    private TweenAlpha balizaButtonAlpha;
    private TweenAlpha giroRightButtonAlpha;
    private TweenAlpha giroLeftButtonAlpha;
    private AudioSource balizaOnSound;
    private AudioSource balizaOffSound;

    private AudioSource typeWritterSound;

    public virtual void Start()
    {
        // Unless lightsOn is 2, the Light components on the car and trailer rear sets are
        // disabled. CheckLights still toggles those set objects, but those components stay
        // disabled.
        if (levelManager.lightsOn != 2)
        {
            TurnOffRearLights();   
        }

        // StartCoroutine runs this only up to its end-of-frame wait, and then CheckLights makes
        // its first pass at once. Trace: when braking at load, the stop set turns on, is switched
        // off at the end of the frame, and turns on again on the next poll 0.2 seconds later.
        StartCoroutine_Auto(TurnOffHalos());
        StartCoroutine_Auto(CheckLights());
    }

    public virtual IEnumerator CheckLights()
    {
        checkLights = true;

        while (checkLights)
        {
            // Braking swaps the running-light set for the stop set when running lights are on, and
            // releasing the brake swaps them back.
            if (carControl.brakeInput>0)
            {
                stopLightSet.SetActive(true);

                if (reglamentaryLightsOn)
                {
                    reglamentaryLightSet.SetActive(false);
                }

                // The trailer stop set is written only while hitched. Unhitching while it is on
                // leaves it as it was until ApagarAcoplado runs.
                if (botonEnganche.enganchado==true)
                {
                    trailerStopLightSet.SetActive(true);
                }
            }

            else
            {
                stopLightSet.SetActive(false);

                if (reglamentaryLightsOn)
                {
                    reglamentaryLightSet.SetActive(true);
                }

                if (botonEnganche.enganchado==true)
                {
                    trailerStopLightSet.SetActive(false);
                }
            }

            if (palancaCambio.isReverse==true)
            {
                reverseLightSet.SetActive(true);
                if (botonEnganche.enganchado==true)
                {
                    trailerReverseLightSet.SetActive(true);
                }
            }

            else
            {
                reverseLightSet.SetActive(false);
                if (botonEnganche.enganchado==true)
                {
                    trailerReverseLightSet.SetActive(false);
                }
            }

            // A 0.2 second poll, so a brake tap shorter than that may never show.
            yield return new WaitForSeconds(0.2f);
        }
    }

    public virtual IEnumerator TurnOffHalos()
    {
        yield return new WaitForEndOfFrame();

        frontLightSet.SetActive(false);
        longLightSet.SetActive(false);
        stopLightSet.SetActive(false);
        reverseLightSet.SetActive(false);
        reglamentaryLightSet.SetActive(false);
        littleLightSet.SetActive(false);
        balizaLights.SetActive(false);
        giroLeftLights.SetActive(false);
        giroRightLights.SetActive(false);

        trailerReglamentaryLightSet.SetActive(false);
        trailerStopLightSet.SetActive(false);
        trailerReverseLightSet.SetActive(false);
        trailerBalizaLightSet.SetActive(false);
        trailerGiroLeftSet.SetActive(false);
        trailerGiroRightSet.SetActive(false);

        // The dashboard lights are hidden by disabling the renderer, not by deactivating the
        // object, and the reglamentary methods switch that same renderer.
        lucesTablero.renderer.enabled = false;

        // GameObject.Find only returns active objects, so the cabin lights are cached here before
        // being deactivated. Later code reaches them only through this field and null-checks it.
        if (GameObject.Find("CabinLights"))
        {
            cabinLights = GameObject.Find("CabinLights");
            cabinLights.SetActive(false);
        }
    }

    public virtual void TurnOffRearLights()
    {
        ((Light) stopLightSet.GetComponentInChildren(typeof(Light))).enabled = false;
        ((Light) reverseLightSet.GetComponentInChildren(typeof(Light))).enabled = false;
        ((Light) reglamentaryLightSet.GetComponentInChildren(typeof(Light))).enabled = false;

        ((Light) trailerReglamentaryLightSet.GetComponentInChildren(typeof(Light))).enabled = false;
        ((Light) trailerStopLightSet.GetComponentInChildren(typeof(Light))).enabled = false;
        ((Light) trailerReverseLightSet.GetComponentInChildren(typeof(Light))).enabled = false;
    }

    public virtual void PrenderReglamentaria()
    {
        // The click is started only when it is not already playing, so quick repeated presses do
        // not restart it.
        if (!typeWritterSound.isPlaying)
        {
            typeWritterSound.Play();
        }

        reglamentaryLightsOn = true;
        littleLightSet.SetActive(true);

        if (cabinLights != null)
        {
            cabinLights.SetActive(true);
        }

        reglamentaryLightSet.SetActive(true);

        // Started as a separate coroutine, so colour changes made by DashboardManager run on their
        // own schedule.
        StartCoroutine_Auto(dashboardManager.SetLightsColor());

        buttonLowLights.spriteName = "RegLightsButton";

        lucesTablero.renderer.enabled = true;
		
		// The needles move to layer 17 while running lights are on, and ApagarReglamentaria puts
		// them back on layer 9. Change both methods together.
		agujaRPM.layer = 17;
		agujaSpeed.layer = 17;
		agujaFuel.layer = 17;
		
		// agujaTemp is found by Main only when that object exists, hence the null check.
		if (agujaTemp != null)
		{
			agujaTemp.layer = 17;
		}

        if (botonEnganche.enganchado==true)
        {
            trailerReglamentaryLightSet.SetActive(true);
        }
    }

    public virtual void ApagarReglamentaria()
    {
        reglamentaryLightsOn = false;
        littleLightSet.SetActive(false);

        if (cabinLights != null)
        {
            cabinLights.SetActive(false);
        }

        reglamentaryLightSet.SetActive(false);
        buttonLowLights.spriteName = "LowLightsOFFButton";
        lucesTablero.renderer.enabled = false;
		
		agujaRPM.layer = 9;
		agujaSpeed.layer = 9;
		agujaFuel.layer = 9;
		
		if (agujaTemp != null)
		{
			agujaTemp.layer = 9;
		}

        if (botonEnganche.enganchado==true)
        {
            trailerReglamentaryLightSet.SetActive(false);
        }
    }

    public virtual void PrenderBaja()
    {
        if (!typeWritterSound.isPlaying)
        {
            typeWritterSound.Play();
        }

        lowLightsOn = true;
        frontLightSet.SetActive(true);

        StartCoroutine_Auto(dashboardManager.SetLightsColor());

        buttonLowLights.spriteName = "LowLightsButton";
    }

    public virtual void ApagarBaja()
    {
        if (!typeWritterSound.isPlaying)
        {
            typeWritterSound.Play();
        }

        lowLightsOn = false;
        frontLightSet.SetActive(false);
        buttonLowLights.spriteName = "LowLightsOFFButton";
    }

    public virtual void PrenderAlta()
    {
        if (!typeWritterSound.isPlaying)
        {
            typeWritterSound.Play();
        }

        hiLightsOn = true;
        // High beam hides the low-beam set but leaves lowLightsOn as it was.
        // ApagarBalizaBrakeAssist restores from the flags, so with both flags true it shows both
        // sets.
        frontLightSet.SetActive(false);
        longLightSet.SetActive(true);

        StartCoroutine_Auto(dashboardManager.SetLightsColor());

        buttonLowLights.spriteName = "LowLightsHiButton";
    }

    public virtual void ApagarAlta()
    {
        if (!typeWritterSound.isPlaying)
        {
            typeWritterSound.Play();
        }

        hiLightsOn = false;
        longLightSet.SetActive(false);
        buttonLowLights.spriteName = "LowLightsOFFButton";
    }

    /// <summary>
    /// Sets the trailer running lights from reglamentaryLightsOn and the current hitch state. The
    /// other methods switch trailer sets only while already hitched, so this is the one place that
    /// can catch up after hitching.
    /// </summary>
    public virtual void Refresh()
    {
        if (reglamentaryLightsOn && botonEnganche.enganchado==true)
        {
            trailerReglamentaryLightSet.SetActive(true);
        }
        else
        {
            trailerReglamentaryLightSet.SetActive(false);
        }
    }

    public virtual void ApagarAcoplado()
    {
        trailerReglamentaryLightSet.SetActive(false);
        trailerReverseLightSet.SetActive(false);
        trailerStopLightSet.SetActive(false);
        trailerBalizaLightSet.SetActive(false);
        trailerGiroLeftSet.SetActive(false);
        trailerGiroRightSet.SetActive(false);
    }

    public virtual IEnumerator PrenderBaliza()
    {
        balizaOn = true;

        // Clears the turn-signal flags. Their loops end at their next check, so a signal can still
        // blink for up to one half cycle alongside the hazards.
        ApagarGiros();

        // One cycle takes 1 second: 0.5 s on, then 0.5 s off. Clearing balizaOn during the on
        // phase still lets the off phase run, which plays the off sound once more before the loop
        // exits.
        while (balizaOn == true)
        {
            balizaOnSound.Play();
            balizaLights.SetActive(true);
            balizaButtonAlpha.PlayReverse();

            if (botonEnganche.enganchado==true)
            {
                trailerBalizaLightSet.SetActive(true);
            }

            yield return new WaitForSeconds(0.5f);

            balizaOffSound.Play();
            balizaLights.SetActive(false);
            balizaButtonAlpha.PlayForward();

            if (botonEnganche.enganchado==true)
            {
                trailerBalizaLightSet.SetActive(false);
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    public virtual void ApagarBaliza()
    {
        balizaOn = false;
        // The lamps go off at once here rather than waiting for the blink loop to reach its off
        // phase.
        balizaLights.SetActive(false);

        if (botonEnganche.enganchado)
        {
            trailerBalizaLightSet.SetActive(false);
        }

        balizaButtonAlpha.PlayForward();
    }

    public virtual IEnumerator PrenderGiroRight()
    {
        giroRightOn = true;

        // Starts the steering watcher that clears giroRightOn after a completed right turn.
        StartCoroutine_Auto(AutoReleaseGiroRight());

        while (giroRightOn == true)
        {
            balizaOnSound.Play();
            giroRightLights.SetActive(true);

            if (botonEnganche.enganchado==true)
            {
                trailerGiroRightSet.SetActive(true);
            }

            giroRightButtonAlpha.PlayReverse();

            yield return new WaitForSeconds(0.5f);

            balizaOffSound.Play();
            giroRightLights.SetActive(false);

            if (botonEnganche.enganchado==true)
            {
                trailerGiroRightSet.SetActive(false);
            }

            giroRightButtonAlpha.PlayForward();

            yield return new WaitForSeconds(0.5f);
        }

        // Cleanup after the loop, so the lamp, the trailer set and the button fade all end in the
        // off state however the flag was cleared.
        giroRightOn = false;
        giroRightLights.SetActive(false);

        if (botonEnganche.enganchado==true)
        {
            trailerGiroRightSet.SetActive(false);
        }

        giroRightButtonAlpha.PlayForward();
    }

    public virtual IEnumerator PrenderGiroLeft()
    {
        giroLeftOn = true;

        StartCoroutine_Auto(AutoReleaseGiroLeft());

        while (giroLeftOn == true)
        {
            balizaOnSound.Play();
            giroLeftLights.SetActive(true);

            if (botonEnganche.enganchado==true)
            {
                trailerGiroLeftSet.SetActive(true);
            }

            giroLeftButtonAlpha.PlayReverse();

            yield return new WaitForSeconds(0.5f);

            balizaOffSound.Play();
            giroLeftLights.SetActive(false);

            if (botonEnganche.enganchado==true)
            {
                trailerGiroLeftSet.SetActive(false);
            }

            giroLeftButtonAlpha.PlayForward();

            yield return new WaitForSeconds(0.5f);
        }

        giroLeftOn = false;
        giroLeftLights.SetActive(false);

        if (botonEnganche.enganchado==true)
        {
            trailerGiroLeftSet.SetActive(false);
        }

        giroLeftButtonAlpha.PlayForward();
    }

    public virtual IEnumerator AutoReleaseGiroRight()
    {
        // First waits until the wheel reaches 0.5 to the right, then until it comes back to 0.025
        // or below, checking every physics step. Example: steer 0 → 0.7 → 0.01 ends the first wait
        // at 0.7 and the second at 0.01, then clears the flag. If giroRightOn is cleared
        // elsewhere, both waits end early and the click still plays.
        while (giroRightOn == true && carControl.steerInput < 0.5f)
        {
            yield return new WaitForFixedUpdate();
        }

        while (giroRightOn == true && carControl.steerInput > 0.025f)
        {
            yield return new WaitForFixedUpdate();
        }

        giroRightOn = false;
        typeWritterSound.Play();
    }

    public virtual IEnumerator AutoReleaseGiroLeft()
    {
        // Mirror of AutoReleaseGiroRight with negative thresholds: left past -0.5, then back to
        // -0.025 or above.
        while (giroLeftOn == true && carControl.steerInput > -0.5f)
        {
            yield return new WaitForFixedUpdate();
        }

        while (giroLeftOn == true && carControl.steerInput < -0.025f)
        {
            yield return new WaitForFixedUpdate();
        }

        giroLeftOn = false;
        typeWritterSound.Play();
    }

    /// <summary>
    /// Only the flags change here. The blink loops switch the lamps off in their cleanup, up to
    /// half a second later.
    /// </summary>
    public virtual void ApagarGiros()
    {
        giroRightOn = false;
        giroLeftOn = false;
    }

    public virtual IEnumerator PrenderBalizaBrakeAssist()
    {
        balizaOnBrakeAssist = true;

        // Every 0.2 seconds the lamps alternate between the running-light group and the high beam.
        // The user flags are left unchanged so they can be restored afterwards.
        while (balizaOnBrakeAssist == true)
        {
            littleLightSet.SetActive(true);

            if (cabinLights != null)
            {
                cabinLights.SetActive(true);
            }

            reglamentaryLightSet.SetActive(true);

            // SetLightsColor is restarted on every on phase, so a new copy starts each 0.4 second
            // cycle.
            StartCoroutine_Auto(dashboardManager.SetLightsColor());

            longLightSet.SetActive(false);
            frontLightSet.SetActive(false);
            buttonLowLights.spriteName = "LowLightsOFFButton";

            yield return new WaitForSeconds(0.2f);

            littleLightSet.SetActive(false);

            if (cabinLights != null)
            {
                cabinLights.SetActive(false);
            }

            reglamentaryLightSet.SetActive(false);
            frontLightSet.SetActive(false);
            longLightSet.SetActive(true);
            buttonLowLights.spriteName = "LowLightsHiButton";

            yield return new WaitForSeconds(0.2f);
        }
    }

    public virtual IEnumerator ApagarBalizaBrakeAssist()
    {
        balizaOnBrakeAssist = false;

        // After the flag clears, the flashing loop resumes within 0.2 seconds, may make one last
        // set of writes, and exits at its next check. Waiting 0.3 seconds puts the restore after
        // that last write.
        yield return new WaitForSeconds(0.3f);

        if (reglamentaryLightsOn)
        {
            littleLightSet.SetActive(true);

            if (cabinLights != null)
            {
                cabinLights.SetActive(true);
            }

            reglamentaryLightSet.SetActive(true);
            buttonLowLights.spriteName = "RegLightsButton";
        }

        else
        {
            littleLightSet.SetActive(false);

            if (cabinLights != null)
            {
                cabinLights.SetActive(false);
            }

            reglamentaryLightSet.SetActive(false);
        }

        // The sprite is chosen by the last matching case. Trace: with running lights off and low
        // beam on, it is set to LowLightsButton and then replaced by LowLightsOFFButton at the
        // end.
        if (lowLightsOn)
        {
            frontLightSet.SetActive(true);
            buttonLowLights.spriteName = "LowLightsButton";
        }

        else
        {
            frontLightSet.SetActive(false);
        }

        if (hiLightsOn)
        {
            longLightSet.SetActive(true);
            buttonLowLights.spriteName = "LowLightsHiButton";
        }
        else
        {
            longLightSet.SetActive(false);
        }

        if (!reglamentaryLightsOn)
        {
            buttonLowLights.spriteName = "LowLightsOFFButton";
        }
    }

    /// <summary>
    /// Trailer lights are cleared only when an object named Acoplado is active in the scene. All
    /// user light modes and turn signals are switched off, but running signal coroutines stop only
    /// at their next flag check.
    /// </summary>
    public virtual void PowerCut()
    {
        if (GameObject.Find("Acoplado"))
        {
            ApagarAcoplado();
        }

        // ApagarAlta and ApagarBaja each try to play the click, but the second call does nothing
        // while the first is still playing.
        ApagarAlta();
        ApagarBaja();
        ApagarReglamentaria();
        ApagarBaliza();
        ApagarGiros();
    }

    /// <summary>
    /// Fills every reference that Start and the coroutines use, so it has to run before Start.
    /// GameObject.Find returns only active objects, so these lookups must happen before
    /// TurnOffHalos deactivates the sets.
    /// </summary>
    public virtual void Main()
    {
        frontLightSet = GameObject.Find("FrontLightSet");
        reglamentaryLightSet = GameObject.Find("ReglamentaryLightSet");
        longLightSet = GameObject.Find("LongLightSet");
        stopLightSet = GameObject.Find("StopLightSet");
        reverseLightSet = GameObject.Find("ReverseLightSet");
        littleLightSet = GameObject.Find("LittleLightSet");
        balizaLights = GameObject.Find("BalizaLightSet");
        giroRightLights = GameObject.Find("GiroRightLightSet");
        giroLeftLights = GameObject.Find("GiroLeftLightSet");
        buttonLongLightBeam = GameObject.Find("ButtonLongLightBeam");
        trailerReglamentaryLightSet = GameObject.Find("TrailerReglamentaryLightSet");
        trailerStopLightSet = GameObject.Find("TrailerStopLightSet");
        trailerReverseLightSet = GameObject.Find("TrailerReverseLightSet");
        trailerBalizaLightSet = GameObject.Find("TrailerBalizaLightSet");
        trailerGiroRightSet = GameObject.Find("TrailerGiroRightSet");
        trailerGiroLeftSet = GameObject.Find("TrailerGiroLeftSet");
        lucesTablero = GameObject.Find("LucesTablero");
		
		agujaRPM = GameObject.Find("AgujaRealTach");
		agujaSpeed = GameObject.Find("AgujaRealSpeed");
		agujaFuel = GameObject.Find("AgujaRealFuel");

        // agujaTemp is optional. It keeps its previous value when no object of that name exists.
        if (GameObject.Find("AgujaTemp"))
		{
			agujaTemp = GameObject.Find("AgujaTemp");
		}

		// The button's sprite is taken from a child of ButtonLowLights, not from the button object
		// itself.
		buttonLowLights = (UISprite) (GameObject.Find("ButtonLowLights").GetComponentInChildren(typeof(UISprite)));

        // CarControl and DashboardManager are expected on this same GameObject. The other
        // references are found in the scene by name.
        carControl = (CarControl) GetComponent(typeof(CarControl));
        palancaCambio = (BotonPalancaCambio) GameObject.Find("shiftGear").GetComponent(typeof(BotonPalancaCambio));
        botonEnganche = (BotonEnganche) GameObject.Find("EngancheButton").GetComponent(typeof(BotonEnganche));
        dashboardManager = (DashboardManager) GetComponent(typeof(DashboardManager));
        levelManager = (LevelManager) GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
        balizaButtonAlpha = (TweenAlpha) GameObject.Find("BalizaButton").GetComponent(typeof(TweenAlpha));
        giroRightButtonAlpha = (TweenAlpha) GameObject.Find("GiroRightButton").GetComponent(typeof(TweenAlpha));
        giroLeftButtonAlpha = (TweenAlpha) GameObject.Find("GiroLeftButton").GetComponent(typeof(TweenAlpha));
        balizaOnSound = (AudioSource) GameObject.Find("BalizaOnSound").GetComponent(typeof(AudioSource));
        balizaOffSound = (AudioSource) GameObject.Find("BalizaOffSound").GetComponent(typeof(AudioSource));
        typeWritterSound = (AudioSource) GameObject.Find("soundTypewriter").GetComponent(typeof(AudioSource));
    }
}
