/*
 * Runs a truck's dashboard: the gauge needles, engine start and stop, fuel-reserve warnings and
 * the brief dimming of the lights while the engine cranks. Main looks up every collaborator by
 * scene object name, and the coroutines rely on those references being set. PrenderMotor and
 * ApagarMotor flip engineOn and engineArrancando. Agujas, CheckFuel and StartTilt poll those flags
 * in their loops, so changing the flags steers or ends them. SetLightsColor fills the halo colour
 * arrays with full and dimmed tints, and BajadaTension switches between those two entries.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DashboardManager : MonoBehaviour
{
	private StatusManager statusManager;
	private SaveManager saveManager;
	private LevelManager levelManager;
	private JobManager jobManager;
	private TimeManager timeManager;
	private CarSound carSound;
	private UISprite encendido;
	private AutomaticLOD automaticLOD;
	private PanelsManagerInGame panelsManagerInGame;
	private BotonPalancaCambio botonPalancaCambio;
	private jy gearChange;
	
	
	[HideInInspector]
	public Light luzBaja;
	[HideInInspector]
	public Light luzAlta;
	
	private Light luzTablero;
	/// <summary>
	/// Original light intensities, captured on the first dim. A value of 0 means not yet captured,
	/// so later dims never overwrite the first reading.
	/// </summary>
	private float intensidadBajaInicial;
	private float intensidadAltaInicial;
	private float intensidadTableroInicial;
	
	/// <summary>
	/// Original tints, cached like the intensities. All-zero Color32 means not yet captured.
	/// </summary>
	private Color colorLittleLightsInicial;
	private Color colorReglamentaryInicial;
	private Color colorFrontHaloInicial;
	private Color colorLongHaloInicial;
	private Color colorTrailerReglamentaryInicial;
	
	[HideInInspector]
	public GameObject littleLights;
	[HideInInspector]
	public GameObject cabinLights;
	[HideInInspector]
	public GameObject frontLightsHalo;
	[HideInInspector]
	public GameObject longLightsHalo;
	/// <summary>
	/// Each array holds two entries: index 0 is the full halo tint and index 1 the dimmed tint used
	/// while cranking. Both are filled by SetLightsColor.
	/// </summary>
	public Color32[] c_haloLittleLights;
	public Color32[] c_haloCabinLights;
	public Color32[] c_haloFrontLights;
	public Color32[] c_haloLongLights;
	
	public AudioSource fuelReserveSound;
	public GameObject player;
	/// <summary>
	/// Set once fuel drops to 80 or less, which gates a single StartTilt blinker. tiltReset makes
	/// the refuelled branch in CheckFuel run only once per recovery.
	/// </summary>
	public bool isReserveFuel;
	public bool tiltReset;
	
	public GameObject agujaRealTach;
	public GameObject agujaRealSpeed;
	public GameObject agujaRealFuel;
	public GameObject testigoFuelPeterbilt;
	
	/// <summary>
	/// Needle calibration pairs map a reading to a Z rotation. Fuel and speed use
	/// reading*scale+offset, and the tach uses rpm/scale+offset.
	/// </summary>
	public float calibradorNafta = 0.80f;
	public float calibradorNafta2 = 138.5f;
	public float calibradorTach = 30.0f;
	public float calibradorTach2 = 186.56f;
	public float calibradorSpeed = 10f;
	public float calibradorSpeed2 = -222f;
	/// <summary>
	/// Value the needle shows when the engine is not running. It lets the needle sweep up while
	/// cranking and fall back after shutdown instead of jumping.
	/// </summary>
	private float calibradorTachEngineOff;
	private float calibradorNaftaEngineOff;
	public float velocidadDescensoRPM;
	
	/// <summary>
	/// engineOn and engineArrancando together select which of the three needle behaviours Agujas
	/// uses.
	/// </summary>
	public bool engineOn;
	public bool engineArrancando;
	public float delayStartEngine;
	
	public AudioSource stopEngine;
	public AudioSource startEngine;
	public GameObject testigos;
	public GameObject stereoLights;
	public ConstantForce arranqueForce;
	
	[HideInInspector]
	public bool camCockpit;
	
	private LabelTraductorInGame labelLoadCargo;
	
	/// <summary>
	/// Starts the halo colour setup. That coroutine reads statusManager, so Main's lookups must
	/// already be done.
	/// </summary>
	public virtual void Start ()
	{
		StartCoroutine(SetLightsColor());
	}
	
	/// <summary>
	/// Updates the three needles every 0.025 s until camCockpit is set false elsewhere. It sets
	/// camCockpit true itself, so a restart re-arms the loop.
	/// </summary>
	public virtual IEnumerator Agujas ()
	{
		camCockpit = true;
		while (camCockpit){
			if(engineOn == true){
				// With the default calibration, 1500 rpm gives 1500/30 + 186.56 = 236.56 degrees.
				// The RPM is also stored so the off-engine states start from the last real
				// reading.
				float tach = carSound.engineRPM/calibradorTach + calibradorTach2;
				agujaRealTach.transform.localEulerAngles = new Vector3 (agujaRealTach.transform.localEulerAngles.x, agujaRealTach.transform.localEulerAngles.y, tach);
				calibradorTachEngineOff = carSound.engineRPM;
			} else if (!engineOn && engineArrancando){
				float tach = calibradorTachEngineOff/calibradorTach + calibradorTach2;
				agujaRealTach.transform.localEulerAngles = new Vector3 (agujaRealTach.transform.localEulerAngles.x, agujaRealTach.transform.localEulerAngles.y, tach);
				// While cranking, the tach climbs toward 1000 at twice velocidadDescensoRPM per
				// second. It stops adding once it reaches 1000.
				if(calibradorTachEngineOff < 1000) calibradorTachEngineOff += velocidadDescensoRPM*Time.deltaTime*2;
			} else {
				float tach = calibradorTachEngineOff/calibradorTach + calibradorTach2;
				agujaRealTach.transform.localEulerAngles = new Vector3 (agujaRealTach.transform.localEulerAngles.x, agujaRealTach.transform.localEulerAngles.y, tach);
				// With the engine off and not cranking, the tach falls at velocidadDescensoRPM per
				// second. It stops subtracting once at or below 1.
				if(calibradorTachEngineOff > 1) calibradorTachEngineOff -= velocidadDescensoRPM*Time.deltaTime;
			}
			
			if(engineOn == true){
				// The fuel bar value is scaled to a percentage first. With the defaults, a half
				// bar gives 50*0.80 + 138.5 = 178.5 degrees.
				float nafta = statusManager.toolbarControl.fuelBar.value*100*calibradorNafta + calibradorNafta2;
				agujaRealFuel.transform.localEulerAngles = new Vector3 (agujaRealFuel.transform.localEulerAngles.x, agujaRealFuel.transform.localEulerAngles.y, nafta);
				calibradorNaftaEngineOff = statusManager.toolbarControl.fuelBar.value*100;
			} else if (!engineOn && engineArrancando){
				float nafta = calibradorNaftaEngineOff*calibradorNafta + calibradorNafta2;
				agujaRealFuel.transform.localEulerAngles = new Vector3 (agujaRealFuel.transform.localEulerAngles.x, agujaRealFuel.transform.localEulerAngles.y, nafta);
				// While cranking, the fuel needle sweeps up at 150 per second. It keeps climbing
				// while the stored value is below statusManager.fuel.
				if(calibradorNaftaEngineOff < statusManager.fuel) calibradorNaftaEngineOff += 150*Time.deltaTime;
			} else {
				float nafta = calibradorNaftaEngineOff*calibradorNafta + calibradorNafta2;
				agujaRealFuel.transform.localEulerAngles = new Vector3 (agujaRealFuel.transform.localEulerAngles.x, agujaRealFuel.transform.localEulerAngles.y, nafta);
				// With the engine off, the fuel needle drains at 40 per second down to about 1.
				if(calibradorNaftaEngineOff > 1) calibradorNaftaEngineOff -= 40 * Time.deltaTime;
			}
			
			// Speed comes from the rigidbody's velocity magnitude. With the defaults, 10 units/s
			// gives 10*10 - 222 = -122 degrees.
			float speed = player.rigidbody.velocity.magnitude*calibradorSpeed + calibradorSpeed2;
			agujaRealSpeed.transform.localEulerAngles = new Vector3 (agujaRealSpeed.transform.localEulerAngles.x, agujaRealSpeed.transform.localEulerAngles.y, speed);
			
			yield return new WaitForSeconds(0.025f);
		} 
	}
	
	/// <summary>
	/// Polls once per second while the engine runs. It exits on its first check if started while
	/// engineOn is false, which is why PrenderMotor starts it only after setting engineOn.
	/// </summary>
	public virtual IEnumerator CheckFuel ()
	{
		while(engineOn){
			if(statusManager.enabled == true){
				// Entering reserve happens once per drop below 80. isReserveFuel blocks a second
				// blinker coroutine.
				if(statusManager.fuel <= 80 && !isReserveFuel && engineOn){
					isReserveFuel = true;
					tiltReset = false;
					StartCoroutine(StartTilt());
				}else if (statusManager.fuel > 80 && !tiltReset){
					isReserveFuel = false;
					tiltReset = true;
					testigoFuelPeterbilt.renderer.enabled = false;
				}
			}	
			
			if(statusManager.enabled == true && statusManager.rewardedAdsReady){
				// Offers the low-fuel ads panel only in the narrow band between 72 and 75 fuel. It
				// also requires fewer than 3 prior special offers and the panel not already open.
				if(statusManager.fuel < 75 && statusManager.fuel > 72 && statusManager.specialOfferFuel < 3 && !panelsManagerInGame.panelLowFuelAdsStatus) panelsManagerInGame.OpenPanel("PanelLowFuelAds",0,0);
			}
			
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Blinks the fuel lamp and plays the reserve sound once per second. It stops when reserve is
	/// cleared or the engine stops, and each pass ends with the lamp hidden.
	/// </summary>
	public virtual IEnumerator StartTilt ()
	{	
		while (isReserveFuel && engineOn){
			testigoFuelPeterbilt.renderer.enabled = true;
			fuelReserveSound.Play();
			yield return new WaitForSeconds(0.5f);
			testigoFuelPeterbilt.renderer.enabled = false;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Shuts the engine down. Clearing engineOn first makes the needle, fuel and blinker loops
	/// switch to their off behaviour or end.
	/// </summary>
	public virtual IEnumerator ApagarMotor ()
	{
		saveManager.SavePosition();
		if(botonPalancaCambio.isReverse) botonPalancaCambio.truckBackSound.Stop();
		engineOn = false;
		player.SendMessage("StopEngineRemote");
		isReserveFuel = false;
		((CarControl) player.GetComponent(typeof(CarControl))).motorInput = 0;
		StartCoroutine(StopSound());
		// A 0.1 s pulse of the constant force jolts the truck on shutdown. PrenderMotor uses the
		// same pulse on start.
		arranqueForce.enabled = true;
		yield return new WaitForSeconds(0.1f);
		arranqueForce.enabled = false;
		yield return new WaitForSeconds(0.4f);
		// After 0.5 s in total, the warning lamps come on, the stereo lights go off and the start
		// button sprite returns to its off state.
		testigos.renderer.enabled = true;
		stereoLights.renderer.enabled = false;
		encendido.spriteName = "BotonArranqueSprite";
		// The branches are checked in order, so only the first matching area is handled.
		// Refuelling needs health above 0; repair waits 2 s and then loads the "Repair" scene.
		if (statusManager.inFuelArea && statusManager.health > 0){
			statusManager.RefreshAguja();
		 	panelsManagerInGame.CloseAll();
	    	panelsManagerInGame.OpenFondoNafta();
		} else if (statusManager.inRepairArea){
			panelsManagerInGame.CloseAll();
			yield return new WaitForSeconds(1);	
			panelsManagerInGame.OpenPanelLoading();
			yield return new WaitForSeconds(1);
			Application.LoadLevel("Repair");
		} else if(statusManager.parked && statusManager.onlyChasisJob){
			// On a chassis-only job parked with cargo, the cargo panel shows texts 3, 4 and 2 over
			// about 20 s before Win starts. Without cargo, parked is cleared and cargo loading
			// begins.
			if (statusManager.truckLoaded){
				panelsManagerInGame.CloseAll();
				labelLoadCargo.SelectText(3);
				panelsManagerInGame.OpenPanelLoadCargo();
				panelsManagerInGame.CloseParkingBar();
				yield return new WaitForSeconds(15);	
				labelLoadCargo.SelectText(4);
				yield return new WaitForSeconds(1);	
				labelLoadCargo.SelectText(2);
				yield return new WaitForSeconds(4);
				panelsManagerInGame.ClosePanelLoadCargo();
				StartCoroutine(statusManager.Win());
			}else {
				statusManager.parked = false;
				StartCoroutine(statusManager.LoadTruckCargo());
			}
		}
	}
	
	/// <summary>
	/// Cranks the engine. Whether it actually starts depends on statusManager.isAlive.
	/// </summary>
	public virtual IEnumerator PrenderMotor ()
	{
		// Refuelled and healthy at a fuel area: close the fuel panel if it is open and restore the
		// driving controls and HUD.
		if(statusManager.inFuelArea == true && statusManager.health > 0 && statusManager.fuel > 0){ 
			if(panelsManagerInGame.panelNaftaStatus == true) panelsManagerInGame.CloseFondoNafta();
			panelsManagerInGame.OpenControls();
			panelsManagerInGame.OpenPanelHud();
		}
		if(statusManager.isAlive){
			if(botonPalancaCambio.isReverse) botonPalancaCambio.truckBackSound.Play();
			StartCoroutine(StartSound());
			arranqueForce.enabled = true;
			// engineArrancando stays true for 0.1 s plus delayStartEngine. That drives the
			// cranking needle sweep and matches the dimming window of BajadaTension.
			engineArrancando = true;
			StartCoroutine(BajadaTension());
			yield return new WaitForSeconds(0.1f);
			arranqueForce.enabled = false;
			yield return new WaitForSeconds(delayStartEngine);
			
			// engineOn must be set before CheckFuel starts, or its while loop would end
			// immediately.
			engineOn = true;
			StartCoroutine(CheckFuel());
			StartCoroutine(statusManager.FuelConsume());
			player.SendMessage("StartEngineRemote");
			StartCoroutine(gearChange.GearChange());
			engineArrancando = false;
			yield return new WaitForSeconds(0.4f);
			testigos.renderer.enabled = false;
			encendido.spriteName = "BotonArranqueSpriteON";
			stereoLights.renderer.enabled = true;
		} else {
			// A failed start gives two short force pulses and the start sound, leaving engineOn
			// false. Panels are then picked from fuel, health and mission state.
			StartCoroutine(StartSound());
			engineArrancando = true;
			StartCoroutine(BajadaTension());
			arranqueForce.enabled = true;
			yield return new WaitForSeconds(0.05f);
			arranqueForce.enabled = false;
			yield return new WaitForSeconds(0.05f);
			arranqueForce.enabled = true;
			yield return new WaitForSeconds(0.05f);
			arranqueForce.enabled = false;
			yield return new WaitForSeconds(delayStartEngine);
			engineArrancando = false;
			
			if(statusManager.inFuelArea == true && statusManager.health > 0 && panelsManagerInGame.panelNaftaStatus == false){ 
				panelsManagerInGame.CloseAll();
				panelsManagerInGame.OpenFondoNafta();
			}
			
			// These checks are independent, not else-if. With both fuel and health at 0, the
			// health panel opens last after CloseAll, replacing the fuel one.
			if (statusManager.fuel <= 0 && levelManager.isInMission == false && statusManager.inFuelArea == false){
			   	panelsManagerInGame.CloseAll();
			    panelsManagerInGame.OpenPanelPedirGruaFuel();
			}
			
			if (statusManager.health <= 0 && levelManager.isInMission == false){
			   	panelsManagerInGame.CloseAll();
			    panelsManagerInGame.OpenPanelPedirGruaHealth();
			}
			
			// During a mission, the player timer is stopped before showing the in-job tow panels.
			if(statusManager.fuel <= 0 && levelManager.isInMission == true && statusManager.inFuelArea == false){
				levelManager.timePlayerStart = false;
			   	panelsManagerInGame.CloseAll();
			    panelsManagerInGame.OpenPanelInJobFuel();
			}
			
			if (statusManager.health <= 0 && levelManager.isInMission == true){
				levelManager.timePlayerStart = false;
			   	panelsManagerInGame.CloseAll();
			    panelsManagerInGame.OpenPanelInJobHealth();
			}
		}
	}
	
	/// <summary>
	/// Simulates a voltage drop while cranking. Headlights fall to 60% and the dashboard light to
	/// 40% for delayStartEngine+0.4 s, and halos and rear lights switch to dimmed or dark red tints
	/// before being restored.
	/// </summary>
	public virtual IEnumerator BajadaTension ()
	{
		GameObject luzReglamentary = null;
		GameObject trailerReglamentaryL = null;
		GameObject trailerReglamentaryR = null;
		if(GameObject.Find ("FrontLightSet")){	
			// Dims from the current intensity, so overlapping calls compound the dimming. Restore
			// always uses the first captured value.
			if (intensidadBajaInicial == 0) intensidadBajaInicial = luzBaja.intensity;
			luzBaja.intensity = luzBaja.intensity*0.6f;
		}
		if(GameObject.Find ("LongLightSet")){
			if (intensidadAltaInicial == 0) intensidadAltaInicial = luzAlta.intensity;
			luzAlta.intensity = luzAlta.intensity*0.6f;
		}
		
		if (GameObject.Find ("ReglamentaryLightSet")){
			luzReglamentary = GameObject.Find ("ReglamentaryRearLights");
			if (colorReglamentaryInicial == new Color32(0,0,0,0)) colorReglamentaryInicial = luzReglamentary.renderer.material.GetColor("_TintColor");
			luzReglamentary.renderer.material.SetColor( "_TintColor", new Color32(91,0,0,255));
		}
		// Each halo is changed only when its named light set exists in the scene, and uses index 1
		// of its colour array.
		if (GameObject.Find ("LittleLightSet")) littleLights.renderer.material.SetColor( "_TintColor", c_haloLittleLights[1]);
		if (GameObject.Find ("CabinLightsSet")) cabinLights.renderer.material.SetColor("_TintColor", c_haloCabinLights[1]);
		if (GameObject.Find ("FrontLightSet")) frontLightsHalo.renderer.material.SetColor( "_TintColor", c_haloFrontLights[1]);
		if (GameObject.Find ("LongLightSet")) longLightsHalo.renderer.material.SetColor( "_TintColor", c_haloFrontLights[1]);
		
		if (GameObject.Find ("TrailerReglamentaryL")){
			trailerReglamentaryL = GameObject.Find ("TrailerReglamentaryL");
			trailerReglamentaryR = GameObject.Find ("TrailerReglamentaryR");
			if (colorTrailerReglamentaryInicial == new Color32(0,0,0,0)) colorTrailerReglamentaryInicial = trailerReglamentaryL.renderer.material.GetColor("_TintColor");
			trailerReglamentaryL.renderer.material.SetColor( "_TintColor", new Color32(91,0,0,255));
			trailerReglamentaryR.renderer.material.SetColor( "_TintColor", new Color32(91,0,0,255));
		}
		
		if(intensidadTableroInicial == 0) intensidadTableroInicial = luzTablero.intensity;
		luzTablero.intensity = luzTablero.intensity*0.4f;
		
		yield return new WaitForSeconds(delayStartEngine+0.4f);
		// Restore checks object references rather than the set names. The rear-light locals are
		// non-null only if found at the start of this call.
		if(luzTablero) luzTablero.intensity = intensidadTableroInicial;
		if(GameObject.Find ("FrontLightSet")) luzBaja.intensity = intensidadBajaInicial;
		if(GameObject.Find ("LongLightSet")) luzAlta.intensity = intensidadAltaInicial;
		if(luzReglamentary) luzReglamentary.renderer.material.SetColor("_TintColor", colorReglamentaryInicial);
		if(littleLights) littleLights.renderer.material.SetColor("_TintColor", c_haloLittleLights[0]);
		if(cabinLights) cabinLights.renderer.material.SetColor("_TintColor", c_haloCabinLights[0]);
		if(frontLightsHalo) frontLightsHalo.renderer.material.SetColor("_TintColor", c_haloFrontLights[0]);
		if(longLightsHalo) longLightsHalo.renderer.material.SetColor("_TintColor", c_haloFrontLights[0]);
		
		if(trailerReglamentaryR){
			trailerReglamentaryR.renderer.material.SetColor("_TintColor", colorTrailerReglamentaryInicial);
			trailerReglamentaryL.renderer.material.SetColor("_TintColor", colorTrailerReglamentaryInicial);
		}
	}
	
	/// <summary>
	/// Waits for the end of the frame, then reads each saved full colour for the current truck. The
	/// dimmed copy keeps 60% of each channel with alpha 0, for example r=255 gives (byte)153 and
	/// r=200 gives 120.
	/// </summary>
	public virtual IEnumerator SetLightsColor ()
	{
		yield return new WaitForEndOfFrame();
		if (littleLights){
			c_haloLittleLights[0] = PlayerPrefsX.GetColor("truck" + statusManager.currentTruck + "LitLigFull");
			c_haloLittleLights[1] = new Color32((byte)(c_haloLittleLights[0].r*0.6f),(byte)(c_haloLittleLights[0].g*0.6f),(byte)(c_haloLittleLights[0].b*0.6f),0);
			littleLights.renderer.material.SetColor( "_TintColor", c_haloLittleLights[0]);
		}
		if (cabinLights){
			c_haloCabinLights[0] = PlayerPrefsX.GetColor("truck" + statusManager.currentTruck + "CabLigFull");
			c_haloCabinLights[1] = new Color32((byte)(c_haloCabinLights[0].r*0.6f),(byte)(c_haloCabinLights[0].g*0.6f),(byte)(c_haloCabinLights[0].b*0.6f),0);
			cabinLights.renderer.material.SetColor("_TintColor", c_haloCabinLights[0]);
		}
		if (frontLightsHalo){
			c_haloFrontLights[0] = PlayerPrefsX.GetColor("truck" + statusManager.currentTruck + "FrontLigFull");
			c_haloFrontLights[1] = new Color32((byte)(c_haloFrontLights[0].r*0.6f),(byte)(c_haloFrontLights[0].g*0.6f),(byte)(c_haloFrontLights[0].b*0.6f),0);
			frontLightsHalo.renderer.material.SetColor( "_TintColor", c_haloFrontLights[0]);
			// The front halo colour is also applied to the low-beam Light itself, so the beam
			// matches its halo.
			luzBaja.color = c_haloFrontLights[0];
		}
		if (longLightsHalo){
			c_haloLongLights[0] = PlayerPrefsX.GetColor("truck" + statusManager.currentTruck + "FrontLigFull");
			c_haloLongLights[1] = new Color32((byte)(c_haloLongLights[0].r*0.6f),(byte)(c_haloLongLights[0].g*0.6f),(byte)(c_haloLongLights[0].b*0.6f),0);
			longLightsHalo.renderer.material.SetColor( "_TintColor", c_haloLongLights[0]);
			luzAlta.color = c_haloFrontLights[0];
		}
	}
	
	/// <summary>
	/// Plays the start clip, then stops and replays it one frame later, so it restarts from the
	/// beginning.
	/// </summary>
	public virtual IEnumerator StartSound ()
	{
		startEngine.Play();
		yield return new WaitForEndOfFrame();
		startEngine.Stop();
		startEngine.Play();
		
	}
	
	public virtual IEnumerator StopSound ()
	{
		stopEngine.Play();
		yield return new WaitForEndOfFrame();
		stopEngine.Stop();
		stopEngine.Play();
	}
	
	/// <summary>
	/// Resolves all references by fixed scene object names. Most come from the "LevelManager"
	/// object; CabinLights is optional and left unset if absent.
	/// </summary>
	public virtual void Main ()
	{
		statusManager = (StatusManager) GameObject.Find("LevelManager").GetComponent(typeof(StatusManager));
		saveManager = (SaveManager) GameObject.Find("LevelManager").GetComponent(typeof(SaveManager));
		levelManager = (LevelManager) GameObject.Find("LevelManager").GetComponent(typeof(LevelManager));
		jobManager = (JobManager) GameObject.Find("LevelManager").GetComponent(typeof(JobManager));
		timeManager = (TimeManager) GameObject.Find("LevelManager").GetComponent(typeof(TimeManager));
		carSound = (CarSound) GetComponent(typeof(CarSound));
		encendido = (UISprite) GameObject.Find("Encendido").GetComponentInChildren(typeof(UISprite));
		automaticLOD = (AutomaticLOD) GameObject.Find("LevelManager").GetComponent(typeof(AutomaticLOD));
		panelsManagerInGame = (PanelsManagerInGame) GameObject.Find("LevelManager").GetComponent(typeof(PanelsManagerInGame));
		botonPalancaCambio = (BotonPalancaCambio) GameObject.Find("shiftGear").GetComponent(typeof(BotonPalancaCambio));
		// gearChange is whatever jy component sits on "Player". PrenderMotor starts its GearChange
		// coroutine once the engine is on.
		gearChange = (jy) GameObject.Find("Player").GetComponent(typeof(jy));
		luzTablero = (Light) GameObject.Find("TableroLight").GetComponent(typeof(Light));
		luzBaja = (Light) GameObject.Find("FrontLightPlayer").GetComponent(typeof(Light));
		luzAlta = (Light) GameObject.Find("LongLightPlayer").GetComponent(typeof(Light));
		littleLights = GameObject.Find("LittleLights");
		if(GameObject.Find ("CabinLights")) cabinLights = GameObject.Find("CabinLights");
		frontLightsHalo = GameObject.Find("FrontLightsHalo");
		longLightsHalo = GameObject.Find("LongLightsHalo");
		fuelReserveSound = (AudioSource) GameObject.Find("FuelReserveSound").GetComponent(typeof(AudioSource));
		player = GameObject.Find("Player");
		agujaRealTach = GameObject.Find("AgujaRealTach");
		agujaRealSpeed = GameObject.Find("AgujaRealSpeed");
		agujaRealFuel = GameObject.Find("AgujaRealFuel");
		testigoFuelPeterbilt = GameObject.Find("TestigoFuelPeterbilt");
		stopEngine = (AudioSource) GameObject.Find("StopMotor").GetComponent(typeof(AudioSource));
		startEngine = (AudioSource) GameObject.Find("StartEngine").GetComponent(typeof(AudioSource));
		testigos = GameObject.Find("Testigos");
		stereoLights = GameObject.Find("StereoLights");
		arranqueForce = (ConstantForce) GetComponent(typeof(ConstantForce));
		labelLoadCargo = (LabelTraductorInGame) GameObject.Find("LabelLoadCargo").GetComponent(typeof(LabelTraductorInGame));
	}
}
