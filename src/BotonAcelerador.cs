/*
 * Turns the accelerator button, or a joystick value, into CarControl motor and handbrake input
 * each physics step, but only while the dashboard reports the engine on. With the button,
 * estadoAcelerador drives timer, a ramp that serves as motor input so throttle builds and fades
 * gradually. Releasing the pedal applies handbrake in proportion to engine RPM, which acts as
 * engine braking. Cruise control, toggled by double click, holds estadoAcelerador at 1 and sets
 * cruiseSpeed, the forward speed cap, to the speed at the moment it was set.
 */
using UnityEngine;

[System.Serializable]
public class BotonAcelerador : MonoBehaviour {
	
	private CarControl carControl;
	private CarSound carSound;
	private TruckSetup truckSetup;
	
	public bool joystick = false;
	
	private BotonPalancaCambio palancaCambio;

	private DashboardManager dashboardManager;
	
	public bool pressed = false;
	private LevelManager levelManager;
	private ToolbarControl toolbarControl;
	private StatusManager statusManager;
	
	/// <summary>
	/// Holds 1 for forward, -1 for reverse and 0 for released. Only OnPress, SetCruiseControl and
	/// ReleaseCruiseControl write it.
	/// </summary>
	public int estadoAcelerador;
	
	
	public bool cruiseControl;
	public float cruiseSpeed;
	
	private UILabel labelCruiseControl;
	
	/// <summary>
	/// Can overshoot 1 or drop below 0 by one step's increment. The branches therefore test timer
	/// &gt;= 1 and timer &lt;= 0 before using it as input.
	/// </summary>
	public float timer;
	
	[HideInInspector]
	public float handBrakeLerpValue;

	private SwitchSoundEngine switchSoundEngine;
	
	[HideInInspector]
	public float joystickInput;
	
	public virtual void Start () {
		// Without cruise control, the forward speed cap is the truck's speed limiter.
		cruiseSpeed = truckSetup.speedLimiter;
	}
	
	public virtual void FixedUpdate () {	
		
		var slowDownSpeed = 1;
		var powerHandbraking = 1.5f;
		
		// 0 at idle RPM and 1 at max RPM; feeds the engine-braking handbrake below.
		handBrakeLerpValue = Mathf.InverseLerp(carSound.engineIdleRPM, carSound.engineMaxRPM, carSound.engineRPM);
		
		
				if (dashboardManager.engineOn)
				{
					//control de los botones acelerador
					if (!joystick)
					{
						//si esta presionando el boton y no esta superando los limites de velocidad establecidos habilitamos el giro
						if (estadoAcelerador == 1 && statusManager.velocity < 20){
							
							if (timer < 1) timer += (slowDownSpeed*0.8f) * Time.deltaTime;
							
							
							carControl.handbrakeInput = 0;
							if (timer >= 1) carControl.motorInput = 1;
							else carControl.motorInput = timer;
							
							}else if (estadoAcelerador == 1 && statusManager.velocity < cruiseSpeed)
							{
								if (timer < 1) timer += slowDownSpeed*4 * Time.deltaTime;
							
							carControl.handbrakeInput = 0;
							if (timer >= 1) carControl.motorInput = 1;
							else carControl.motorInput = timer;
								
							
						//habilitamos la reversa cuando el usuario lo pide
						}else if (estadoAcelerador == -1)
						{
							// Reverse ramps up at 0.4 per second (2.5 s to full) and is applied
							// negated. At 15 or more the ramp instead drains at 2 per second,
							// which reduces reverse throttle.
							var powerReverse = -0.4f;
							
							if (timer < 1) timer += (slowDownSpeed*(powerReverse*-1)) * Time.deltaTime;
							
							carControl.handbrakeInput = 0;
							
							if (statusManager.velocity < 15)
							{
							if (timer >= 1) carControl.motorInput = -1;
							else carControl.motorInput = timer * -1;
							}else{
							
							if (timer > 0 ) timer -= (slowDownSpeed*2) * Time.deltaTime;
							if (timer <= 0) carControl.motorInput = 0;
							else carControl.motorInput = timer * -1;
							}
						
						//sino colocamos el carro en desaceleración y habilitamos el handbreak en cada frenado
						
						}else {
							// On a released pedal the ramp drains at 3 per second in drive or 2 in
							// reverse, keeping the sign of the gear. Above 2 the handbrake is
							// applied unless the foot brake is already in use.
							if (!palancaCambio.isReverse)
							{
							
							var breakPower = 3;
							
							if (timer > 0 ) timer -= (slowDownSpeed*breakPower) * Time.deltaTime;
							if (timer <= 0) carControl.motorInput = 0;
							else carControl.motorInput = timer;

										
							if (statusManager.velocity > 2  && carControl.brakeInput == 0 )
							{
							// InverseLerp over 0 to 1.5 divides by 1.5: at max RPM
							// handBrakeLerpValue is 1, giving 0.67 handbrake, while at idle it is
							// 0.
							carControl.handbrakeInput = Mathf.InverseLerp(0,powerHandbraking,handBrakeLerpValue);
							
							}else{
							carControl.handbrakeInput = 0;
								}

							}else{
							
							var breakInReversePower = 2;
							
							if (timer > 0 ) timer -= (slowDownSpeed*breakInReversePower) * Time.deltaTime;
							if (timer <= 0) carControl.motorInput = 0;
							else carControl.motorInput = timer * -1;

							
							if (statusManager.velocity > 2  && carControl.brakeInput == 0 )
							{
							carControl.handbrakeInput = Mathf.InverseLerp(0,powerHandbraking,handBrakeLerpValue);
							
							}else{
							carControl.handbrakeInput = 0;
								}
							
						}
						
						}
				
				}else{
					
						
						//##################CONTROLS###################
						
						
						
						//si el del joystck es menor al limite de velocidad establecido
						
						if (!cruiseControl)
						{
						//adelante
						if (joystickInput >0 && !palancaCambio.isReverse)
						{
							// Joystick in drive: below cruiseSpeed the raw joystick value is the
							// throttle; at or above it, both inputs are cleared.
							if (statusManager.velocity < cruiseSpeed)
							{
							carControl.motorInput = joystickInput;
							carControl.handbrakeInput = 0;
							}else{
								carControl.motorInput = 0;
								carControl.handbrakeInput = 0;
								}
								
						} else //reversa
						if (joystickInput >0 && palancaCambio.isReverse && statusManager.velocity < 15)
						{
								// In reverse, positive joystick input is negated, but only below
								// 15.
								carControl.handbrakeInput = 0;
							carControl.motorInput = joystickInput*-1;
						}else{
							// Every other case passes joystickInput straight through and applies
							// engine braking above 2 unless the foot brake is in use.
							carControl.motorInput = joystickInput;
								
							if (statusManager.velocity > 2  && carControl.brakeInput == 0 )
							{
							carControl.handbrakeInput = Mathf.InverseLerp(0,powerHandbraking,handBrakeLerpValue);
							
							}else{
							carControl.handbrakeInput = 0;
								}
							
						}
						}else{
							
							// With cruise control on, the joystick is ignored and full throttle is
							// applied below cruiseSpeed.
							if (statusManager.velocity < cruiseSpeed) carControl.motorInput = 1;
							else carControl.motorInput = 0;
							
						}

					}

				}
		}
	
	public virtual void OnPress(object isPressed)
	{
		//pressed is use for check the state of button
		pressed = (bool)isPressed;
		
		// Pressing while cruise control is on cancels it first, so the same press then sets normal
		// forward or reverse throttle.
		if (cruiseControl && (bool)isPressed) ReleaseCruiseControl();
		
		//comprimimos el boton, y si la palanca es igual a drive habilitamos el acelerador 'normal'
		if ((bool)isPressed && !palancaCambio.isReverse) {
			estadoAcelerador = 1;
			switchSoundEngine.Accel();
					}
		else 
		//sino pero tambien igual a reverse habilitamos el aceredador para la reversa
		if ((bool)isPressed && palancaCambio.isReverse)
		{
			estadoAcelerador = -1;
			switchSoundEngine.Accel();
		}
		
		//else if is releasing
		else 
		if (cruiseControl == false)
		{
			//si soltas el acelorador estado vuelve a ser normal
			estadoAcelerador = 0;
			// Reached only on release with cruise control off. With it on, a release leaves
			// estadoAcelerador at 1 so cruising continues.
			switchSoundEngine.SlowDown();
		}
	}
	
	public virtual void OnDoubleClick()
	{
		// Cruise control engages only above 30; a double click while it is on turns it off.
		if (cruiseControl == false && statusManager.velocity > 30) SetCruiseControl();
		else if (cruiseControl == true) ReleaseCruiseControl();
	}
	
	public virtual void SetCruiseControl()
	{
		cruiseControl = true;
		
		// The current speed becomes the cap used by both the button path and the joystick path.
		cruiseSpeed = statusManager.velocity;

		estadoAcelerador = 1;
		
		labelCruiseControl.text = "Cruise Control: " + statusManager.velocity.ToString("F0") + " Km/h";
		
		labelCruiseControl.color = Color.green;
	}

	public virtual void ReleaseCruiseControl()
	{
		cruiseControl = false;
		
		// Restores the speed limiter as the cap and returns the pedal state to released.
		cruiseSpeed = truckSetup.speedLimiter;
		
		estadoAcelerador = 0;
		
		labelCruiseControl.text = "Cruise Control: OFF";
		
		labelCruiseControl.color = new Color32(127,127,127,255);
	}


	/// <summary>
	/// Resolves every collaborator by scene object name; FixedUpdate, OnPress and the cruise
	/// methods dereference them.
	/// </summary>
	public virtual void Main () {
		carControl = GameObject.Find("Player").GetComponent(typeof(CarControl)) as CarControl;
		carSound = GameObject.Find("Player").GetComponent(typeof(CarSound)) as CarSound;
		truckSetup = GameObject.Find("Player").GetComponent(typeof(TruckSetup)) as TruckSetup;
		palancaCambio = GameObject.Find("shiftGear").GetComponent(typeof(BotonPalancaCambio)) as BotonPalancaCambio;
		dashboardManager = GameObject.Find("Player").GetComponent(typeof(DashboardManager)) as DashboardManager;
		levelManager = GameObject.Find("LevelManager").GetComponent(typeof(LevelManager)) as LevelManager;
		toolbarControl = GameObject.Find("ButtonToolBar").GetComponent(typeof(ToolbarControl)) as ToolbarControl;
		statusManager = GameObject.Find("LevelManager").GetComponent(typeof(StatusManager)) as StatusManager;
		
		labelCruiseControl = GameObject.Find("LabelCruiseControl").GetComponent(typeof(UILabel)) as UILabel;
		
		switchSoundEngine = GameObject.Find("Turbo").GetComponent(typeof(SwitchSoundEngine)) as SwitchSoundEngine;

	}
}
