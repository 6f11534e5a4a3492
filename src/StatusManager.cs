/*
 * Keeps the player truck's running state for a driving session: fuel, health, money, distance,
 * speed, mission flags, toll rate and paid extras. Awake finds the scene objects it needs by name,
 * and Start loads the saved values from PlayerPrefs under per-truck keys, then starts the polling
 * coroutines. Refuelling, crashes, tolls, missions and rewarded ads change these fields, update
 * the toolbar, panels and sounds, and write the results back to PlayerPrefs. Crashes go through
 * Impacts, Choque and ApplyDamage to Die. Every money deduction starts Anticheat first, in the
 * same frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class StatusManager : MonoBehaviour
{

	private CarControl carControl;
	private CarSound carSound;
	private DashboardManager dashboardManager;
	private TruckSetup truckSetup;

	private PanelsManagerInGame panelsManagerInGame;
	
	private CamaraManager camaraManager;
	private LevelManager levelManager;
	private ResultsManager resultsManager;
	private TimeManager timeManager;
	private PauseManager pauseManager;
	private SaveManager saveManager;
	private mc mapManager;
	private LightsControl lightsControl;

	
	[HideInInspector]
	public ToolbarControl toolbarControl;
	private UILabel labelCostNumber;
	private UILabel labelFuelNumber;
	private LabelTraductorInGame labelLoadCargo;

	private AudioSource surtidorSound;
	private AudioSource soundTypewriter;
	private AudioSource registerSound;
	private GameObject agujaFuel;

	private BotonAcelerador botonAcelerador;

	private AudioSource glassSound;
	private AudioSource scratchSound;
	private SwitchCrashSound crashSoundSwitch;
	private DetectJoint detectJoint;
	
	private GameObject player;
	[HideInInspector]
	public GameObject cabinObjects;
	[HideInInspector]
	public GameObject lights;
	[HideInInspector]
	public GameObject parabrisasCrash;
	
	/// <summary>
	/// First impact reported in the current crash window; zero means the window is empty, so the
	/// next Impacts call fills this field instead of impact2.
	/// </summary>
	[HideInInspector]
	public float impact1;
	/// <summary>
	/// Later impact in the same window; a newer one overwrites it, and Choque uses the larger of
	/// the two.
	/// </summary>
	[HideInInspector]
	public float impact2;

	public bool isTimeOut;
	/// <summary>
	/// False while the truck is out of fuel or health; refuelling with health above zero, or a
	/// purchase, sets it back to true.
	/// </summary>
	public bool isAlive;

	//DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES///
	public int currentTruck;
	/// <summary>
	/// Tank capacity in litres, copied from TruckSetup in Start; used as the full-scale value of
	/// the fuel bar.
	/// </summary>
	public int fuelTank;
	public float fuel;
	public int health;
	public int money;
	public string license;
	public int points;
	public float km;
	public int precioLitroNafta;
	[HideInInspector]
	public int precioLitroNaftaInicial;
	/// <summary>
	/// True while the pump is running; CargaNafta loops only while this holds.
	/// </summary>
	public bool cargando;
	public int costoCargaNafta;
	/// <summary>
	/// Litres pumped so far in the current session, not yet added to fuel; ConcretarCarga adds them
	/// and resets this field to zero.
	/// </summary>
	public float litrosCargaNafta;
	/// <summary>
	/// Preview of the balance after paying the current refuel cost.
	/// </summary>
	public int moneyRestante;

	public bool inFuelArea;
	public bool inRepairArea;
	/// <summary>
	/// Litres still needed to fill the tank, counting litres pumped but not yet paid for.
	/// </summary>
	public float naftaFaltanteParaLlenar;
	public bool canceledJob;

	public bool isBitren;

	public bool onlyChasisJob;
	
	//MISIONES////MISIONES////MISIONES////MISIONES////MISIONES////MISIONES////MISIONES///



	public bool truckLoaded;
	public bool parked;
	public bool parkedBig;

	public bool winned;

	public float velocity;
	
	public string playerLocation;
	
	//PENALIDADES////PENALIDADES////PENALIDADES////PENALIDADES////PENALIDADES////PENALIDADES////
	[HideInInspector]
	public bool choque;
	/// <summary>
	/// Set once the cab joint is found missing, which ends the CheckCabinJoint loop.
	/// </summary>
	[HideInInspector]
	public bool cabinFall;
	/// <summary>
	/// Scale from the fuel bar value in the 0 to 1 range to the fuel needle's z angle.
	/// </summary>
	[HideInInspector]
	public float naftaMult;
	/// <summary>
	/// Angle offset subtracted after scaling, so needle angle = bar value * naftaMult - naftaCal.
	/// </summary>
	[HideInInspector]
	public float naftaCal;
	/// <summary>
	/// Axle count of the tractor alone; TotalAxles and OnlyTractorAxles read it after a short
	/// delay.
	/// </summary>
	[HideInInspector]
	public int truckAxles;
	[HideInInspector]
	public int trailerAxles;
	public int totalAxles;
	/// <summary>
	/// Toll price, 40 per counted axle, charged by PayToll.
	/// </summary>
	public int tollRate;

    /// <summary>
    /// Toll booth object whose AutoTollTrigger raises the barrier once the toll is paid.
    /// </summary>
    public GameObject tollGO;

    public bool rewardedAdsReady;

    /// <summary>
    /// Counts rewarded ads watched; both the fuel ad and the time ad handlers increase it.
    /// </summary>
    public int specialOfferFuel;
	//PEAJE////PEAJE////PEAJE////PEAJE////PEAJE////PEAJE////PEAJE////
	private UILabel labelToll;
	private LabelTraductorInGame labelTollTrad;
	
	//LOW FUEL ADS////LOW FUEL ADS////LOW FUEL ADS////LOW FUEL ADS////LOW FUEL ADS////
	private UILabel labelFuelEarned;
	private LabelTraductorInGame labelFuelEarnedTrad;
	//LOW TIME ADS////LOW TIME ADS////LOW TIME ADS////LOW TIME ADS////LOW TIME ADS////
	private UILabel labelTimeEarned;
	private LabelTraductorInGame labelTimeEarnedTrad;

	//LABEL FUEL PRICE X LTS////LABEL FUEL PRICE X LTS////LABEL FUEL PRICE X LTS////
	private UILabel labelFuelPriceXLts;

	/// <summary>
	/// Main must run before the truck number is read, and both before Start, which uses the cached
	/// references and currentTruck.
	/// </summary>
	public void  Awake (){

		Main ();

		currentTruck = PlayerPrefs.GetInt ("truck");

	}

	/// <summary>
	/// Caches every collaborator by scene object name. A renamed or missing object makes the
	/// matching GetComponent call fail here, not later.
	/// </summary>
	public void  Main (){

		carControl = GameObject.Find ("Player").GetComponent<CarControl> ();
		carSound = GameObject.Find ("Player").GetComponent<CarSound> ();
		dashboardManager = GameObject.Find ("Player").GetComponent<DashboardManager> ();
		truckSetup = GameObject.Find ("Player").GetComponent<TruckSetup> ();
		panelsManagerInGame = GetComponent<PanelsManagerInGame> ();
		camaraManager = GetComponent<CamaraManager> ();
		levelManager = GetComponent<LevelManager> ();
		resultsManager = GetComponent<ResultsManager> ();
		timeManager = GetComponent<TimeManager> ();
		pauseManager = GetComponent<PauseManager> ();
		saveManager = GetComponent<SaveManager> ();
		mapManager = GameObject.Find ("MapSystem").GetComponent<mc> ();
		lightsControl = GameObject.Find ("Player").GetComponent<LightsControl> ();
		toolbarControl = GameObject.Find ("ButtonToolBar").GetComponent<ToolbarControl> ();
		labelCostNumber = GameObject.Find ("LabelCostNumber").GetComponent<UILabel> ();
		labelFuelNumber = GameObject.Find ("LabelFuelNumber").GetComponent<UILabel> ();
		labelLoadCargo = GameObject.Find ("LabelLoadCargo").GetComponent<LabelTraductorInGame> ();
		surtidorSound = GameObject.Find ("SurtidorSound").GetComponent<AudioSource> ();
		soundTypewriter = GameObject.Find ("soundTypewriter").GetComponent<AudioSource> ();
		registerSound = GameObject.Find ("RegisterCash").GetComponent<AudioSource> ();
		agujaFuel = GameObject.Find ("AgujaFuelContainer");
		botonAcelerador = GameObject.Find ("acelerador").GetComponent<BotonAcelerador> ();
		glassSound = GameObject.Find ("GlassSound").GetComponent<AudioSource> ();
		scratchSound = GameObject.Find ("BodyDrag").GetComponent<AudioSource> ();
		crashSoundSwitch = GameObject.Find ("CrashSound").GetComponent<SwitchCrashSound> ();
		detectJoint = GameObject.Find ("EngancheTrigger").GetComponent<DetectJoint> ();
		player = GameObject.Find ("Player");
		cabinObjects = GameObject.Find ("CabinObjects");
		lights = GameObject.Find ("Lights");
		parabrisasCrash = GameObject.Find ("ParabrisasCrash");
		labelToll = GameObject.Find ("LabelToll").GetComponent<UILabel> ();
		labelTollTrad = GameObject.Find ("LabelToll").GetComponent<LabelTraductorInGame> ();
		labelFuelEarned = GameObject.Find ("LabelFuelEarned").GetComponent<UILabel> ();
		labelFuelEarnedTrad = GameObject.Find ("LabelFuelEarned").GetComponent<LabelTraductorInGame> ();
		labelTimeEarned = GameObject.Find ("LabelTimeEarned").GetComponent<UILabel> ();
		labelTimeEarnedTrad = GameObject.Find ("LabelTimeEarned").GetComponent<LabelTraductorInGame> ();
		labelFuelPriceXLts = GameObject.Find ("LabelFuelPricexLts").GetComponent<UILabel> ();
	}

	/// <summary>
	/// Loads the saved values for the current truck, sets the alive flag and starts the polling
	/// coroutines. It waits one second before drawing the fuel bar and needle.
	/// </summary>
	public IEnumerator  Start (){

		fuelTank = truckSetup.fuelTanks;
		money = PlayerPrefs.GetInt ("money");
		points = PlayerPrefs.GetInt ("points");
		license = PlayerPrefs.GetString ("license");
		fuel = PlayerPrefs.GetFloat ("fuel" + currentTruck);
		health = PlayerPrefs.GetInt ("health" + currentTruck);
		// Distance is stored per truck under a key such as truck3km.
		km = PlayerPrefs.GetFloat ("truck" + currentTruck + "km");

		precioLitroNafta = PlayerPrefs.GetInt ("fuelCost" );

		// Captured before any ad discount changes the price.
		precioLitroNaftaInicial = precioLitroNafta;

		// A stored 1 means the truck still carries cargo from a mission in progress.
		if (PlayerPrefs.GetInt ("truck" + currentTruck + "loaded") == 1)
			truckLoaded = true;

		isTimeOut = false;

		// The preview balance starts equal to the real balance, since nothing has been pumped yet.
		moneyRestante = money;

		// Example: tank 600 and fuel 150 leave 450 litres to fill.
		naftaFaltanteParaLlenar = fuelTank - fuel;

		parabrisasCrash.SetActive (false);

		// A truck loaded with no fuel or no health starts disabled.
		if (fuel <= 0 || health <= 0)
			isAlive = false;
		else
			isAlive = true;

		if (GameObject.Find ("Bitren0"))
			isBitren = true;

		// The cab watcher only runs on trucks that start with a ConfigurableJoint on the Player
		// object.
		if (GameObject.Find ("Player").GetComponent (typeof(ConfigurableJoint))) {
			StartCoroutine (CheckCabinJoint ());
		}

		StartCoroutine (Speed ());
		StartCoroutine (Km ());
		// Toll is priced on tractor axles alone until TotalAxles is started elsewhere.
		StartCoroutine (OnlyTractorAxles ());

		// The one-second wait comes before the fuel bar is drawn.
		yield return new WaitForSeconds (1);

		// InverseLerp maps fuel onto 0 to 1; for example fuel 150 in a 600 tank gives 0.25.
		toolbarControl.fuelBar.value = Mathf.InverseLerp(0, fuelTank, fuel);

		labelFuelPriceXLts.text = "$" + precioLitroNafta.ToString();

		RefreshAguja();
	}

	/// <summary>
	/// Samples speed ten times per second for the km counter and other readers. The loop flag is
	/// never cleared, so it runs for the object's lifetime.
	/// </summary>
	public IEnumerator  Speed (){

		bool speedOn = true;
			
		while (speedOn) {
			// Rigidbody speed in m/s times 3.6 gives km/h, then scaled by 1.3; for example 10 m/s
			// gives 46.8.
			velocity = (player.rigidbody.velocity.magnitude * 3.6f) * 1.3f;
			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Adds distance every 0.1 seconds from the last sampled speed. Speeds of 1 or less add
	/// nothing, so idling does not count.
	/// </summary>
	public IEnumerator  Km (){

		bool kmOn = true;

		while (kmOn) {
			if (velocity <= 1) {

			} else {
				// At a velocity of 46.8 this adds about 0.103 per tick.
				km += velocity * 0.0022f;
			}

			yield return new WaitForSeconds (0.1f);
		}
	}

	/// <summary>
	/// Burns fuel every physics step while the engine is on and redraws the fuel bar. When fuel
	/// reaches zero it hands off to OutOfGas or OutOfGasInJob, depending on whether a mission is
	/// active.
	/// </summary>
	public IEnumerator  FuelConsume (){

		while (dashboardManager.engineOn) {

			if (fuel > 0) {
				if (botonAcelerador.estadoAcelerador != 0) {
					// With the accelerator pressed the burn is engine RPM * deltaTime *
					// consumption / 100; for example 1000 RPM, 0.02 s and consumption 1 burn 0.2
					// litres.
					fuel -= (((carSound.engineRPM * Time.deltaTime) * truckSetup.consumoTruck) / 100) * 1;
				} else {
					// With the accelerator released the burn is a tenth of that, so the same
					// example burns 0.02 litres.
					fuel -= (((carSound.engineRPM * Time.deltaTime) * truckSetup.consumoTruck) / 100) * 0.1f;
				}
			} else {
				if (fuel <= 0 && dashboardManager.engineOn && !levelManager.isInMission) {
					OutOfGas();
				} else if (fuel <= 0 && dashboardManager.engineOn && levelManager.isInMission) {
					OutOfGasInJob();
				}
			}

			toolbarControl.fuelBar.value = Mathf.InverseLerp(0, fuelTank, fuel);

			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Runs the pump animation: it adds 40 litres per second to the pending litres and updates the
	/// cost, the preview balance, the fuel bar, the needle and the labels. It stops when cargando
	/// is cleared or the tank is full. Pending litres carry over into a later call until
	/// ConcretarCarga commits them.
	/// </summary>
	public IEnumerator  CargaNafta (){

		// Money is reloaded from PlayerPrefs, so a balance written elsewhere is the one previewed.
		money = PlayerPrefs.GetInt ("money");
		moneyRestante = money;
		naftaFaltanteParaLlenar = fuelTank - fuel - litrosCargaNafta;

		while (cargando && (naftaFaltanteParaLlenar > 0)) {
			
			// The bar shows current fuel plus pending litres, so the needle moves during pumping
			// before anything is committed.
			toolbarControl.fuelBar.value = Mathf.InverseLerp(0, fuelTank, (fuel + litrosCargaNafta));
			agujaFuel.transform.rotation = Quaternion.Euler (0, 0, toolbarControl.fuelBar.value * naftaMult - naftaCal);
			litrosCargaNafta += 40 * Time.deltaTime; 
			// Cost is truncated to an int; for example price 10 and 12.5 litres cost 125.
			costoCargaNafta = (int)(precioLitroNafta * litrosCargaNafta);
			moneyRestante = money - costoCargaNafta;
			naftaFaltanteParaLlenar = fuelTank - fuel - litrosCargaNafta;

			labelCostNumber.text = "$ " + costoCargaNafta.ToString();
			labelFuelNumber.text = litrosCargaNafta.ToString("F2") + " lts";

			// Reached on the step that fills the tank; the loop condition then ends the pump.
			if (naftaFaltanteParaLlenar <= 0) {
				print("tanque lleno");
				surtidorSound.Stop();
				soundTypewriter.Play();
			}

			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Sets the needle from the current fuel bar value, using the same formula as the pump loop.
	/// </summary>
	public void  RefreshAguja (){
		agujaFuel.transform.rotation = Quaternion.Euler (0, 0, toolbarControl.fuelBar.value * naftaMult - naftaCal);
	}

	/// <summary>
	/// Commits a refuel: it revives the truck if health allows, charges the pending cost, adds the
	/// pending litres and clears the pending counters. Then it stops the fuel timer, saves and,
	/// three seconds later, blanks the pump labels unless pumping has resumed.
	/// </summary>
	public IEnumerator  ConcretarCarga (){
	
		if (!isAlive && health > 0) {
			isAlive = true;
		}


        // Anticheat fails any transaction that does not lower money. A zero cost is charged as 1
        // so the balance still drops.
        if (costoCargaNafta == 0)
        {
            // Anticheat takes its snapshot now, before the deduction below, and checks it at the
            // end of the frame.
            StartCoroutine(Anticheat());
            money = money - (costoCargaNafta + 1);
        }
        else
        {
            StartCoroutine(Anticheat());
            money = money - costoCargaNafta;
        }
		
		fuel = fuel + litrosCargaNafta;

		litrosCargaNafta = 0;
		costoCargaNafta = 0;

		moneyRestante = money;
		naftaFaltanteParaLlenar = fuelTank - fuel;

		timeManager.DeleteCronometroFuel();
		
		toolbarControl.Refresh ();

		PlayerPrefs.SetInt ("money", money);
		PlayerPrefs.SetFloat ("fuel" + currentTruck, fuel);
		
		PlayerPrefs.Save ();

		// The extra money save happens only when levelManager.parseOn is set.
		if (levelManager.parseOn)
			gameObject.SendMessage ("SaveMoney");
		
		yield return new WaitForSeconds (3);

		if(!cargando)
        {
			labelCostNumber.text = "0";
			labelFuelNumber.text = "0";
		}
		
	}
	
	/// <summary>
	/// Collects the impacts reported within 0.1 seconds, then evaluates them once through Choque.
	/// The choque flag blocks further evaluation for about 2.2 seconds; impacts arriving then are
	/// still recorded but not evaluated.
	/// </summary>
	public IEnumerator  Impacts (float impact, bool glass){
		
		if (impact1 == 0) {
			impact1 = impact;
			}else{
			impact2 = impact;
		}
		
		yield return new WaitForSeconds (0.1f);
		
		if (!choque) {
			choque = true;
			Choque (glass);
			yield return new WaitForSeconds (0.1f);
			impact1 = 0;
			impact2 = 0;
			yield return new WaitForSeconds (2);
			choque = false;
		}
		
	}
	
	/// <summary>
	/// Picks the stronger of the two recorded impacts and maps it to a damage step. Only the
	/// strongest band can break the windshield, and only when glass is true.
	/// </summary>
	public void  Choque (bool glass){
		print ("Choque");
		
		float collisionForce;
		
		if (impact2 == 0) {
			collisionForce = impact1;
			}else{
			if (impact1 > impact2)
				collisionForce = impact1;
			else
				collisionForce = impact2;
			
		}
		
		// Bands are checked from highest down; for example a force of 0.18 fails the 0.19 test and
		// takes 70 damage. Forces of 0.05 or less do no damage and only play the scrape sound.
		if (collisionForce > 0.22f) {
			ApplyDamage (100);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
			if (glass)
				StartCoroutine (BrokeGlass ());
		} else if (collisionForce > 0.19f) {
			ApplyDamage (80);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
		} else if (collisionForce > 0.17f) {
			ApplyDamage (70);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
		} else if (collisionForce > 0.16f) {
			ApplyDamage (60);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
		} else if (collisionForce > 0.11f) {
			ApplyDamage (40);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
		} else if (collisionForce > 0.1f) {
			ApplyDamage (20);
			StartCoroutine (crashSoundSwitch.PlaySoundCrash ());
		} else if (collisionForce > 0.05f) {
			ApplyDamage (10);
			if (!scratchSound.isPlaying)
				scratchSound.Play ();
		} else {
			if (!scratchSound.isPlaying)
				scratchSound.Play ();
		}
		
		print ("impact1 = " + impact1 + " impact2 = " + impact2 + " CollisionForce = " + collisionForce);
		
	}
	
	/// <summary>
	/// Damage applies only while health is above zero, so a dead truck takes no further damage and
	/// Die runs once. Example: health 50 and damage 70 clamp to 0 and call Die.
	/// </summary>
	public void  ApplyDamage (int damage){

		if (health > 0) {

		health -= damage;
		if (health < 0)
			health = 0;
		toolbarControl.HealthTruckColor ();
			
			if (health <= 0)
				Die ();
			PlayerPrefs.SetInt ("health" + currentTruck, health);
			PlayerPrefs.Save ();
		}
	}
	
	/// <summary>
	/// Disables the truck: it saves the position, stops the engine, cuts the throttle and stores
	/// zero health. The health timer starts only outside a mission.
	/// </summary>
	public void  Die (){

		isAlive = false;

		saveManager.SavePosition ();

		if (!levelManager.isInMission)
			timeManager.ArrancaCronometroHealth ();
		StartCoroutine (dashboardManager.ApagarMotor ());
		
		carControl.motorInput = 0;
		
		PlayerPrefs.SetInt ("health" + currentTruck, 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Waits for the end of the frame, then brakes the truck, saves the position and shows the
	/// out-of-time panel while the game is paused.
	/// </summary>
	public IEnumerator  OutOfTime (){

		yield return new WaitForEndOfFrame ();

		carControl.motorInput = 0;
		carControl.brakeInput = 1;

		saveManager.SavePosition ();

		panelsManagerInGame.CloseAll ();
		panelsManagerInGame.OpenPanel ("PanelOutOfTime", 0, 0);
		pauseManager.PauseOnly ();
	}
	
	/// <summary>
	/// Outside a mission, running dry starts the fuel timer; OutOfGasInJob is the same without that
	/// timer.
	/// </summary>
	public void  OutOfGas (){
		isAlive = false;
		timeManager.ArrancaCronometroFuel ();
		
		saveManager.SavePosition ();
		
		StartCoroutine (dashboardManager.ApagarMotor ());
		
		PlayerPrefs.SetFloat ("fuel" + currentTruck, 0);
		
		PlayerPrefs.Save ();
	}
	
	public void  OutOfGasInJob (){
		isAlive = false;
		StartCoroutine (dashboardManager.ApagarMotor ());
		
		saveManager.SavePosition ();
		
		PlayerPrefs.SetFloat ("fuel" + currentTruck, 0);
		
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Finishes a delivered job: it clears the mission flags, switches the map to free ride and
	/// shows results after about 3.5 seconds. It then deletes the saved mission keys before asking
	/// LevelManager for a new mission.
	/// </summary>
	public IEnumerator  Win (){

		winned = true;
		parked = false;
		truckLoaded = false;
        onlyChasisJob = false;

       mapManager.freeRide = true;
        
		truckSetup.GearsHi();

		saveManager.SavePosition ();

		resultsManager.Finish ();

		panelsManagerInGame.panelResultsStatus = true;
		
		levelManager.isInMission = false;
		levelManager.timePlayerStart = false;
		
		detectJoint.workCompleted = true;
		detectJoint.TriggerExit ();
		
		panelsManagerInGame.CloseAll ();
		panelsManagerInGame.CloseParkingBar();
        yield return new WaitForSeconds (0.5f);
		panelsManagerInGame.CloseTime ();

		yield return new WaitForSeconds (3);

		panelsManagerInGame.OpenPanel ("PanelResults", 0, 0);


			PlayerPrefs.SetInt ("IsInMission", 0);
			PlayerPrefs.SetInt ("travel", -1);
			
			PlayerPrefs.DeleteKey("SpawnPointTrailer");
			PlayerPrefs.DeleteKey ("truck" + currentTruck + "loaded");
			PlayerPrefs.Save ();


		levelManager.SetMission ();
		
	}
	
	/// <summary>
	/// Cancels the job with the breach flag set. Earnings and late charges are zeroed before the
	/// results are computed, and after the results panel opens the saved mission state is cleared.
	/// </summary>
	public IEnumerator CancelJob (){

		print ("cancelJob");

		saveManager.SavePosition ();

		PlayerPrefs.SetInt ("multaIncumplimiento", 1);

		PlayerPrefs.SetInt("lateDeliveryCharges", 0);
		PlayerPrefs.SetInt("earnings", 0); //POR VIAJES CORTOS QUE SON DESDE LA OFICINA
		
		PlayerPrefs.Save ();

		canceledJob = true;

		resultsManager.Finish ();
		
		
		levelManager.isInMission = false;
		levelManager.timePlayerStart = false;
		
		detectJoint.workCompleted = true;
		detectJoint.TriggerExit ();
		
		panelsManagerInGame.CloseAll ();
		yield return new WaitForSeconds (0.5f);
		panelsManagerInGame.CloseTime ();
		
		yield return new WaitForSeconds (3);
		
		panelsManagerInGame.OpenPanel ("PanelResults", 0, 0);
		
		PlayerPrefs.SetInt ("IsInMission", 0);
		
		truckLoaded = false;
		PlayerPrefs.DeleteKey ("truck" + currentTruck + "loaded");
		PlayerPrefs.SetInt ("travel", -1);
		PlayerPrefs.DeleteKey("SpawnPointTrailer");
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Same sequence as CancelJob, but it leaves the breach flag unset.
	/// </summary>
	public IEnumerator  CancelJobNoPenalty (){

		print ("cancelJobNoPenalty");
		
		saveManager.SavePosition ();
		
		PlayerPrefs.SetInt("lateDeliveryCharges", 0);
		PlayerPrefs.SetInt("earnings", 0); //POR VIAJES CORTOS QUE SON DESDE LA OFICINA
		
		PlayerPrefs.Save ();
		
		canceledJob = true;
		
		resultsManager.Finish ();
		
		levelManager.isInMission = false;
		levelManager.timePlayerStart = false;
		
		detectJoint.workCompleted = true;
		detectJoint.TriggerExit ();
		
		panelsManagerInGame.CloseAll ();
		yield return new WaitForSeconds (0.5f);
		panelsManagerInGame.CloseTime ();
		
		yield return new WaitForSeconds (3);
		
		panelsManagerInGame.OpenPanel ("PanelResults", 0, 0);
		
		PlayerPrefs.SetInt ("IsInMission", 0);
		
		truckLoaded = false;
		PlayerPrefs.DeleteKey ("truck" + currentTruck + "loaded");
		PlayerPrefs.SetInt ("travel", -1);
		PlayerPrefs.DeleteKey("SpawnPointTrailer");
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Cancellation used when the truck falls into water. It sets the breach flag, starts the
	/// health timer, does not save the current position, and sets the truck's spawn point to home.
	/// </summary>
	public IEnumerator  CancelJobWaterFall (){

		print ("cancelJobWaterFall");
		
		timeManager.ArrancaCronometroHealth ();
		
		PlayerPrefs.SetInt ("multaIncumplimiento", 1);
		
		PlayerPrefs.SetInt("lateDeliveryCharges", 0);
		PlayerPrefs.SetInt("earnings", 0); //POR VIAJES CORTOS QUE SON DESDE LA OFICINA
		
		PlayerPrefs.Save ();
		
		canceledJob = true;
		
		resultsManager.Finish ();
		
		levelManager.isInMission = false;
		levelManager.timePlayerStart = false;
		
		detectJoint.workCompleted = true;
		detectJoint.TriggerExit ();
		
		yield return new WaitForSeconds (0.5f);
		panelsManagerInGame.CloseTime ();
		
		yield return new WaitForSeconds (3);
		
		panelsManagerInGame.OpenPanel ("PanelResults", 0, 0);
		
		PlayerPrefs.SetInt ("IsInMission", 0);
		
		truckLoaded = false;
		PlayerPrefs.DeleteKey ("truck" + currentTruck + "loaded");
		PlayerPrefs.SetInt ("travel", -1);
		PlayerPrefs.DeleteKey("SpawnPointTrailer");

		PlayerPrefs.SetString("SpawnPointTruck" + currentTruck, "home");
		
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Outside a mission a fall only resets the spawn point to home, then returns to the Menu scene
	/// after a 4-second wait and a 1-second loading panel.
	/// </summary>
	public IEnumerator  WaterFallNoJob (){

		PlayerPrefs.SetString("SpawnPointTruck" + currentTruck, "home");
		
		PlayerPrefs.Save ();
		
		yield return new WaitForSeconds (4);
		
		panelsManagerInGame.OpenPanelLoading ();
		yield return new WaitForSeconds (1);
		
		Application.LoadLevel ("Menu");
	}

	/// <summary>
	/// Shattered-windshield sequence: it brakes, starts the health timer, hides the cab interior
	/// and lights, and shows the broken glass. During a mission it hides the driving UI and cancels
	/// the job 4 seconds later.
	/// </summary>
	public IEnumerator  BrokeGlass (){

		glassSound.Play ();
		
		carControl.brakeInput = 1;
		
		timeManager.ArrancaCronometroHealth ();
		
		cabinObjects.SetActive (false);
		
		lights.SetActive (false);
		if (GameObject.Find ("CabinLights"))
			GameObject.Find ("CabinLights").SetActive (false);
		
		parabrisasCrash.SetActive (true);

		if(levelManager.isInMission){
        
        	panelsManagerInGame.ClosePanel("Toolbar");
        	panelsManagerInGame.ClosePanel("PanelControls");
        	panelsManagerInGame.ClosePanel("PanelHud");
        
        	yield return new WaitForSeconds(4);

       		 StartCoroutine(CancelJob());
		}
	}

	/// <summary>
	/// Checks once per second whether the Player's ConfigurableJoint still exists. When it is gone,
	/// the cab counts as fallen: 100 damage, brakes after 2 seconds, power cut, and job
	/// cancellation 3 seconds later if a mission is active.
	/// </summary>
	public IEnumerator  CheckCabinJoint (){

		while (!cabinFall) {

			if (!GameObject.Find ("Player").GetComponent (typeof(ConfigurableJoint))) {

				ApplyDamage (100);
				cabinFall = true;
				timeManager.ArrancaCronometroHealth ();

				if(levelManager.isInMission){
					panelsManagerInGame.ClosePanel ("Toolbar");
					panelsManagerInGame.ClosePanel ("PanelControls");
					panelsManagerInGame.ClosePanel ("PanelHud");
				}

				print ("CabinFall");

				yield return new WaitForSeconds(2);

				carControl.brakeInput = 1;

				lightsControl.PowerCut();

				yield return new WaitForSeconds (3);
				
				if(levelManager.isInMission)
					StartCoroutine(CancelJob ());
			}

			yield return new WaitForSeconds (1);
		}
	}
	
	//FUNCIONES MISIONES//FUNCIONES MISIONES///FUNCIONES MISIONES///FUNCIONES MISIONES///FUNCIONES MISIONES///
	
	public IEnumerator  LoadTruckCargo (){

		// Hides the cargo zones and marks the truck loaded at once, but writes the loaded flag to
		// PlayerPrefs only after the loading panel sequence. That sequence shows text indices 0,
		// 4, 1, 4, 2 over 26 seconds.
		foreach (GameObject cargoPz in levelManager.cargoZone)
			cargoPz.SetActive (false);

		truckLoaded = true;

		StartCoroutine(mapManager.SetMap(levelManager.travel));

		panelsManagerInGame.CloseAll ();

		labelLoadCargo.SelectText (0);

		panelsManagerInGame.OpenPanelLoadCargo ();

		panelsManagerInGame.CloseParkingBar ();
		yield return new WaitForSeconds(15);
		labelLoadCargo.SelectText (4);
		yield return new WaitForSeconds(1);
		
		labelLoadCargo.SelectText (1);
		yield return new WaitForSeconds(5);
		labelLoadCargo.SelectText (4);
		yield return new WaitForSeconds(1);
		labelLoadCargo.SelectText (2);
		yield return new WaitForSeconds(4);
	
		panelsManagerInGame.OpenPanel ("PanelHud", 0, 0);
		panelsManagerInGame.OpenPanel ("PanelControls", 0, 0);
		panelsManagerInGame.ClosePanelLoadCargo ();

		PlayerPrefs.SetInt ("truck" + currentTruck + "loaded" , 1);
		PlayerPrefs.Save ();
	}
	
	public IEnumerator TotalAxles(){

		// The short wait gives the axle counts time to be set before pricing. Example: 3 tractor
		// axles plus 2 trailer axles give 5 axles and a $200 toll.
		yield return new WaitForSeconds (.1f);

		totalAxles = truckAxles + trailerAxles;
		
		tollRate = 40 * totalAxles;

		labelToll.text = totalAxles.ToString () + " " + labelTollTrad.traducedText + ": $" + tollRate.ToString ();
	}

	public IEnumerator OnlyTractorAxles(){

		yield return new WaitForSeconds (.1f);

		// Prices the toll on the tractor alone, for runs without a trailer.
		totalAxles = truckAxles;
		
		tollRate = 40 * totalAxles;
		
		labelToll.text = totalAxles.ToString () + " " + labelTollTrad.traducedText + ": $" + tollRate.ToString ();

	}

	/// <summary>
	/// Reloads money, raises the booth barrier and charges tollRate. Anticheat is started before
	/// the deduction, so a tollRate of zero leaves money unchanged and triggers PanelCheat.
	/// </summary>
	public void  PayToll (){
		money = PlayerPrefs.GetInt ("money");
		toolbarControl.Refresh();

		panelsManagerInGame.ClosePanel ("PanelToll");

        StartCoroutine(tollGO.GetComponent<AutoTollTrigger>().TollUpPlayer());

        StartCoroutine(Anticheat());

        money = money - tollRate;
		
		toolbarControl.Refresh ();
		
		PlayerPrefs.SetInt ("money", money);
		
		PlayerPrefs.Save ();
	}

	public IEnumerator  Anticheat (){
		// Snapshot of the balance at the start of the call; the caller must deduct within the same
		// frame.
		int initMoney = money;
		
		yield return new WaitForEndOfFrame();
		
		// A balance that did not drop counts as tampering.
		if (money >= initMoney)
			StartCoroutine(PanelCheat ());
		else
			print("Transaction OK");
	}
	
	public IEnumerator  PanelCheat (){

		// Wipes every saved key, shows a notice after 7 seconds and quits 5 seconds later.
		PlayerPrefs.DeleteAll ();
		
		yield return new WaitForSeconds(7);
		
		panelsManagerInGame.OpenPanel("PanelGenericText", 7, 5);
		
		yield return new WaitForSeconds(5);
		
		Application.Quit();
	}

	/// <summary>
	/// Picks up a balance written to PlayerPrefs elsewhere and plays the cash register sound,
	/// restarting it on the next frame.
	/// </summary>
	public IEnumerator  MoneyBuyed (){
		//DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES///
		money = PlayerPrefs.GetInt ("money");
		
		toolbarControl.Refresh ();
		
		registerSound.Play ();
		
		yield return new WaitForEndOfFrame();
		
		registerSound.Stop ();
		registerSound.Play ();

	}

	/// <summary>
	/// Adds 40 health, revives the truck, resumes the mission clock and stores the tow fee flag.
	/// </summary>
	public IEnumerator  MoreHealthBuyed (){

		carControl.brakeInput = 0;

		panelsManagerInGame.OpenControls ();
		panelsManagerInGame.OpenPanelHud ();
		
		health = health + 40;
		isAlive = true;
		
		levelManager.timePlayerStart = true;
		
		toolbarControl.Refresh ();

		//DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES///
		
		PlayerPrefs.SetInt ("health" + currentTruck, health);

		PlayerPrefs.SetInt ("multaGrua", 1);	
		
		PlayerPrefs.Save ();
		
		yield return new WaitForSeconds (.2f);
		
		panelsManagerInGame.ClosePanelInJobHealth ();
	}

	/// <summary>
	/// Unpauses, adds 300 litres, revives the truck and stores the tow fee flag before closing the
	/// purchase panel.
	/// </summary>
	public IEnumerator  MoreFuelBuyed (){

		StartCoroutine (pauseManager.UnPause ());
		
		carControl.brakeInput = 0;

		panelsManagerInGame.OpenControls ();
		panelsManagerInGame.OpenPanelHud ();
		
		fuel = fuel + 300;
		isAlive = true;
		
		levelManager.timePlayerStart = true;
		
		toolbarControl.Refresh ();

		//DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES///
		
		PlayerPrefs.SetFloat ("fuel" + currentTruck, fuel);

		PlayerPrefs.SetInt ("multaGrua", 1);	
		
		PlayerPrefs.Save ();
		
		yield return new WaitForSeconds (.2f);
		
		panelsManagerInGame.ClosePanelInJobFuel ();

	}

	public IEnumerator  MoreTimeBuyed (){
		
		StartCoroutine (pauseManager.UnPause ());
		
		carControl.brakeInput = 0;

		panelsManagerInGame.OpenPanel ("PanelControls", 0, 0);
		panelsManagerInGame.OpenPanel ("PanelHud", 0, 0);

		// Adds 240 to the mission clock; RestTime is saved as timePlayer / 60, so for example 600
		// is stored as 10.
		levelManager.timePlayer = levelManager.timePlayer + 240;
		isTimeOut = false;
		
		toolbarControl.Refresh ();
		
		//DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES////DATOS PERSISTENTES///
		
		PlayerPrefs.SetFloat ("RestTime", levelManager.timePlayer / 60);
		
		// Buying time sets the late-delivery charge flag.
		PlayerPrefs.SetInt ("lateDeliveryCharges", 1);	
		
		PlayerPrefs.Save ();
		
		yield return new WaitForSeconds (.2f);
		
		panelsManagerInGame.ClosePanel ("PanelOutOfTime");
	
	}

    /// <summary>
    /// Readiness flag for rewarded ads; each ad reward handler clears it again.
    /// </summary>
    public void RewardedAdsReady()
    {
        rewardedAdsReady = true;
    }

    public void RewardedAdsNotReady()
    {
        rewardedAdsReady = false;
    }

    /// <summary>
    /// Fuel reward: the integer Range(1, 11) gives 1 to 10, so 8, 9 or 10 (3 in 10) grant 200 to
    /// 399 litres and any other roll grants 20 to 79 litres.
    /// </summary>
    public void WatchedAdLowFuel()
    {
        rewardedAdsReady = false;
        panelsManagerInGame.ClosePanel("PanelLowFuelAds");

        specialOfferFuel = specialOfferFuel + 1;

        var r = UnityEngine.Random.Range(1, 11);

        if (r >= 8)
        {
            var addedFuel = UnityEngine.Random.Range(200, 400);

            fuel = fuel + addedFuel;

            labelFuelEarned.text = addedFuel + " " + labelFuelEarnedTrad.traducedText;
        }
        else
        {
            var addedFuel = UnityEngine.Random.Range(20, 80);

            fuel = fuel + addedFuel;

            labelFuelEarned.text = addedFuel + " " + labelFuelEarnedTrad.traducedText;
        }

        PlayerPrefs.SetFloat("fuel" + currentTruck, fuel);
        PlayerPrefs.Save();

        panelsManagerInGame.OpenPanel("PanelWonFuel", 0, 5);
    }

    /// <summary>
    /// Time reward with the same 3-in-10 split: 180 to 239 added to the clock, otherwise 20 to 59.
    /// RestTime is saved as in MoreTimeBuyed.
    /// </summary>
    public void WatchedAdLowTime()
    {
        rewardedAdsReady = false;
        panelsManagerInGame.ClosePanel("PanelLowTimeAds");

        specialOfferFuel = specialOfferFuel + 1;

        var r = UnityEngine.Random.Range(1, 11);

        if (r >= 8)
        {
            var addedTime = UnityEngine.Random.Range(180, 240);

            levelManager.timePlayer = levelManager.timePlayer + addedTime;

            labelTimeEarned.text = addedTime + " " + labelTimeEarnedTrad.traducedText;
        }
        else
        {
            var addedTime = UnityEngine.Random.Range(20, 60);

            levelManager.timePlayer = levelManager.timePlayer + addedTime;

            labelTimeEarned.text = addedTime + " " + labelTimeEarnedTrad.traducedText;
        }

        PlayerPrefs.SetFloat("RestTime", levelManager.timePlayer / 60);
        PlayerPrefs.Save();

        panelsManagerInGame.OpenPanel("PanelWonTime", 0, 5);
    }

    /// <summary>
    /// Replaces the per-litre price with a fixed discounted price until ResetFuelPrice restores the
    /// value captured in Start.
    /// </summary>
    public void WatchedAdFuelPrice()
    {
        rewardedAdsReady = false;
        panelsManagerInGame.ClosePanel("PanelSpecialOfferFuel");

        precioLitroNafta = 6;

        labelFuelPriceXLts.text = "$" + precioLitroNafta.ToString();

        panelsManagerInGame.OpenPanel("PanelWonFuelDiscount", 0, 5);
    }

    public void ResetFuelPrice()
    {
        precioLitroNafta = precioLitroNaftaInicial;

        labelFuelPriceXLts.text = "$" + precioLitroNafta.ToString();
    }
}
