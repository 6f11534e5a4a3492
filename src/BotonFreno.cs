/*
 * Sets the truck's brake input from a touch button or a joystick value, and plays an air-brake
 * sound on release. OnPress stores the button state and cancels cruise control. FixedUpdate turns
 * that state into carControl.brakeInput each physics step. AirBrakeSound builds up pressure while
 * braking and, on release, picks one of three sounds by how much built up.
 */
using System;
[System.Serializable]
public class BotonFreno : UnityEngine.MonoBehaviour {
	public bool pressed;
	/// <summary>
	/// 1 while the button is held, 0 once released.
	/// </summary>
	public int estadoBrake;
	public CarControl carControl;
	public UnityEngine.AudioSource airBrakeSound1;
	public UnityEngine.AudioSource airBrakeSound2;
	public UnityEngine.AudioSource airBrakeSound3;
	public UnityEngine.GameObject player;
	public BotonAcelerador botonAcelerador;
	private LevelManager levelManager;
	private DashboardManager dashboardManager;
	public bool joystick;
	public bool brakeAssist;
	public bool brakeAssistEnabled;
	[UnityEngine.HideInInspector]
	public float timer;
	public float airBrakePression;
	public bool brakeSounding;
	public float joystickInput;
	public BotonFreno () 
	{
		// Starting true means no release sound plays before the first braking.
		brakeSounding = true;
	}
	public virtual void OnPress (System.Object isPressed) 
	{
		pressed = System.Convert.ToBoolean(isPressed);
		if (System.Convert.ToBoolean(isPressed))
		{
			estadoBrake = 1;
			botonAcelerador.ReleaseCruiseControl();
		}
		else
		{
			estadoBrake = 0;
			timer = 0;
		}
	}
	public virtual void FixedUpdate () 
	{
		if (!joystick)
		{
			if (estadoBrake == 1)
			{
				if (brakeAssist)
				{
					carControl.brakeInput = 1;
					// timer is set past the 1.2 threshold, so if brake assist turns off while the
					// button is still held, braking stays at full.
					timer = 2;
				}
				else
				{
					// Without assist, a held button brakes at 0.3 until 1.2 seconds have passed,
					// then at full. At 0.02-second steps, that is 60 steps.
					timer += 1 * UnityEngine.Time.deltaTime;
					if (timer >= 1.2F)
					{
						carControl.brakeInput = 1;
					}
					else
					{
						carControl.brakeInput = 0.3F;
					}
				}
			}
			else
			{
				timer = 0;
				// When brake assist is enabled and active, brakeInput is not written here, so the
				// value set elsewhere stays.
				if (brakeAssistEnabled)
				{
					if (!brakeAssist)
					{
						carControl.brakeInput = 0;
					}
				}
				else
				{
					carControl.brakeInput = 0;
				}
			}
		}
		else
		{
			// Joystick mode copies joystickInput straight to the brake, and any nonzero input
			// cancels active cruise control.
			carControl.brakeInput = joystickInput;
			if (botonAcelerador.cruiseControl && joystickInput != 0)
			{
				botonAcelerador.ReleaseCruiseControl();
			}
		}
		AirBrakeSound();
	}
	/// <summary>
	/// Above 0.1, pressure grows by brakeInput times deltaTime; for example, full brake for 2.5
	/// seconds gives 2.5. The first step at or below 0.1 after braking plays one sound, then resets
	/// the pressure.
	/// </summary>
	public virtual void AirBrakeSound () 
	{
		if (carControl.brakeInput > 0.1F)
		{
			airBrakePression += carControl.brakeInput * UnityEngine.Time.deltaTime;
			brakeSounding = false;
		}
		else
		{
			if (!brakeSounding)
			{
				brakeSounding = true;
				StartCoroutine(PlayAirSound());
			}
			airBrakePression = 0;
		}
	}
	public virtual System.Collections.IEnumerator PlayAirSound () 
	{
		// Above 2 plays the third sound, above 0.3 the second, otherwise the first; each clip is
		// restarted one frame after it starts.
		if (airBrakePression > 2)
		{
			airBrakeSound3.Play();
			yield return new UnityEngine.WaitForEndOfFrame();
			airBrakeSound3.Stop();
			airBrakeSound3.Play();
		}
		else
		{
			if (airBrakePression > 0.3F)
			{
				airBrakeSound2.Play();
				yield return new UnityEngine.WaitForEndOfFrame();
				airBrakeSound2.Stop();
				airBrakeSound2.Play();
			}
			else
			{
				airBrakeSound1.Play();
				yield return new UnityEngine.WaitForEndOfFrame();
				airBrakeSound1.Stop();
				airBrakeSound1.Play();
			}
		}
	}
	public virtual void Main () 
	{
		carControl = ((CarControl)(UnityEngine.GameObject.Find("Player").GetComponent(typeof(CarControl))));
		airBrakeSound1 = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("AirBrakeSound1").GetComponent(typeof(UnityEngine.AudioSource))));
		airBrakeSound2 = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("AirBrakeSound2").GetComponent(typeof(UnityEngine.AudioSource))));
		airBrakeSound3 = ((UnityEngine.AudioSource)(UnityEngine.GameObject.Find("AirBrakeSound3").GetComponent(typeof(UnityEngine.AudioSource))));
		
		player = UnityEngine.GameObject.Find("Player");
		botonAcelerador = ((BotonAcelerador)(UnityEngine.GameObject.Find("acelerador").GetComponent(typeof(BotonAcelerador))));
		levelManager = ((LevelManager)(UnityEngine.GameObject.Find("LevelManager").GetComponent("LevelManager")));
		dashboardManager = ((DashboardManager)(UnityEngine.GameObject.Find("Player").GetComponent(typeof(DashboardManager))));
	}
}
