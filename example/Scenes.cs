// The host's part of the scenes: what the engine's editor would hold. It builds the named objects
// that the scripts find, with their components and the values an inspector would set, and
// registers each scene for Application.LoadLevel (SplashScreen 0, Menu 1, Level 2).
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name is tied to the method that builds that scene, and Engine.Load finds the scene by
	/// this name.
	/// </summary>
	public static void Register()
	{
		Engine.Register("SplashScreen", SplashScreen);
		Engine.Register("Menu", Menu);
		Engine.Register("Level", Level);
	}

	/// <summary>
	/// Each listed component is added to a new object at the root of the scene.
	/// </summary>
	static GameObject Add(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name, components);
		// Objects made here sit under their parent, so searches through the parent's children
		// reach them.
		child.transform.parent = parent.transform;
		return child;
	}

	static void All(Type component, params string[] names)
	{
		foreach (string name in names)
			Add(name, component == null ? Type.EmptyTypes : new[] { component });
	}

	/// <summary>A zone light, off until its zone switches it on.</summary>
	static GameObject Dark(string name)
	{
		GameObject light = Add(name, typeof(Light));
		// The light starts inactive. Host.Object still finds it, but GameObject.Find does not,
		// because Find only returns active objects.
		light.SetActive(false);
		return light;
	}

	static void Shown(string name)
	{
		// Shown finds the panel by name, so the panel must already be added and active.
		GameObject.Find(name).GetComponent<TweenAlpha>().shown = true;
	}

	static LabelTraductorInGame Texts(GameObject label, params string[] english)
	{
		LabelTraductorInGame traductor = label.GetComponent<LabelTraductorInGame>();
		// Spanish gets the English texts too, so a text number gives the same words whatever the
		// system language is.
		traductor.english = english;
		traductor.spanish = english;
		return traductor;
	}

	static void SplashScreen()
	{
		// The splash camera carries CargaPlayerPref and c.
		Add("Main Camera", typeof(Camera), typeof(CargaPlayerPref), typeof(c));
		All(typeof(AudioSource), "PulsarSound", "PulsarSound2");
		Add("PanelPulsar", typeof(TweenScale), typeof(UIPanel));
		Add("PanelPulsarText", typeof(TweenScale));
		// Of these five panels, only PanelGTS and PanelBackground are marked shown below.
		All(typeof(TweenAlpha), "PanelGTS", "PanelBackground", "PanelDisclaimer", "PanelLowMem", "PanelPiracy");
		Shown("PanelGTS");
		Shown("PanelBackground");
		Add("ButtonRetry", typeof(BoxCollider), typeof(RetryInternet));
	}

	static void Menu()
	{
		Add("Main Camera", typeof(Camera));
		// The cockpit camera starts disabled, so the menu renders through Main Camera.
		Add("CockpitCamera", typeof(Camera)).GetComponent<Camera>().enabled = false;
		// The menu's managers share one object, and its default suspension is set to 0.5.
		Add("LevelManager", typeof(MenuManager), typeof(SuspManagerMenu), typeof(ModsManagerTrailerMenu), typeof(LevelsControl), typeof(ReseteadorLoco))
			.GetComponent<SuspManagerMenu>().defaultSuspension = 0.5f;
		Add("ButtonCamera", typeof(CamaraManagerMenu)).GetComponent<CamaraManagerMenu>().hiddenFunction = "pcVersion";
		Add("ButtonCredits", typeof(BotonCredits));
		Add("ButtonFireworks", typeof(BotonFireworks));
		Add("ButtonDefaultSusp", typeof(BotonDefaultSusp));
		Add("ButtonPaintTrailer", typeof(PaintTrailerButton));
		Add("ButtonApplyModsTrailer", typeof(UISprite), typeof(BoxCollider), typeof(ButtonApplyModsTrailer));
		Add("ButtonGames", typeof(UISprite), typeof(BlinkMoreGames));
		Add("Trailer", typeof(MeshRenderer));
	}

	static void Level()
	{
		// All level managers share one object, which scripts find by the name LevelManager.
		// ToolbarControl.Main, for example, takes StatusManager and PanelsManagerInGame from it.
		GameObject manager = Add("LevelManager", typeof(LevelManager), typeof(StatusManager), typeof(PanelsManagerInGame),
			typeof(CamaraManager), typeof(ResultsManager), typeof(TimeManager), typeof(PauseManager), typeof(SaveManager),
			typeof(ArrowMasterControl), typeof(AutomaticLOD), typeof(JobManager), typeof(SunManager));
		manager.GetComponent<ArrowMasterControl>().fastCenterSpeed = 3;
		AutomaticLOD lod = manager.GetComponent<AutomaticLOD>();
		// Distances from largest to smallest: general culling 1000, ignore raycast 500, cars 300,
		// props 200, light halos 150.
		lod.distaciaCullingGral = 1000;
		lod.distanciaCars = 300;
		lod.distanciaProps = 200;
		lod.distanciaLightHalo = 150;
		lod.distaciaIgnoreRayCast = 500;
		LevelManager levelManager = manager.GetComponent<LevelManager>();
		// Cargo and parking zones pair up by index. Zone i sits at x = 100 * i, with cargo at z =
		// 500 and parking at z = -500, so pair 2 is (200, 0, 500) and (200, 0, -500), 1000 apart.
		levelManager.cargoZone = new GameObject[3];
		levelManager.parkingZone = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			levelManager.cargoZone[i] = Add("CargoZone" + i, typeof(MeshRenderer));
			levelManager.cargoZone[i].transform.position = new Vector3(100 * i, 0, 500);
			levelManager.parkingZone[i] = Add("ParkingZone" + i, typeof(MeshRenderer));
			levelManager.parkingZone[i].transform.position = new Vector3(100 * i, 0, -500);
		}

		// The player truck carries its driving, sound, dashboard, setup and light components,
		// along with jy, on one object.
		GameObject player = Add("Player", typeof(Rigidbody), typeof(BoxCollider), typeof(SecureNafta), typeof(CheckSecureProjectors),
			typeof(CarControl), typeof(CarSound), typeof(DashboardManager), typeof(TruckSetup), typeof(LightsControl), typeof(jy),
			typeof(ConfigurableJoint), typeof(ConstantForce));
		// The truck weighs 9000, against 1200 for the traffic car below.
		player.GetComponent<Rigidbody>().mass = 9000;
		DashboardManager dashboard = player.GetComponent<DashboardManager>();
		// Each halo colour array has two entries.
		dashboard.c_haloLittleLights = new Color32[2];
		dashboard.c_haloCabinLights = new Color32[2];
		dashboard.c_haloFrontLights = new Color32[2];
		dashboard.c_haloLongLights = new Color32[2];
		dashboard.delayStartEngine = 1;
		dashboard.velocidadDescensoRPM = 500;
		TruckSetup truck = player.GetComponent<TruckSetup>();
		// The truck gets 600 for fuelTanks, 0.1 for consumoTruck, a speed limiter of 100 and 2
		// axles. The trailer gets 3 axles further down.
		truck.fuelTanks = 600;
		truck.consumoTruck = 0.1f;
		truck.speedLimiter = 100;
		truck.axles = 2;
		// Both tables have five gears, rising. Each low gear is below the high gear with the same
		// number, for example 8 against 10 for the first.
		truck.gearsHi = new float[] { 10, 20, 35, 50, 70 };
		truck.gearsLow = new float[] { 8, 15, 25, 35, 50 };
		Child(player, "ShadowGO");
		// The damage trigger is a child of the player, so it moves with the truck.
		Child(player, "DamageTrigger", typeof(BoxCollider), typeof(ApplyDamage));

		// The light sets carry their Light; TurnOffHalos switches them off after the first frame.
		All(typeof(Light), "FrontLightSet", "LongLightSet", "StopLightSet", "ReverseLightSet", "LittleLightSet",
			"BalizaLightSet", "GiroRightLightSet", "GiroLeftLightSet", "TrailerStopLightSet", "TrailerReverseLightSet",
			"TrailerBalizaLightSet", "TrailerGiroRightSet", "TrailerGiroLeftSet", "TableroLight", "FrontLightPlayer", "LongLightPlayer");
		// The rear lights are a child of their light set, and the trailer set below gets a left
		// and a right child the same way.
		Child(Add("ReglamentaryLightSet", typeof(Light)), "ReglamentaryRearLights", typeof(MeshRenderer));
		GameObject trailerSet = Add("TrailerReglamentaryLightSet", typeof(Light));
		Child(trailerSet, "TrailerReglamentaryL", typeof(MeshRenderer));
		Child(trailerSet, "TrailerReglamentaryR", typeof(MeshRenderer));
		All(typeof(MeshRenderer), "CabinLights", "LittleLights", "FrontLightsHalo", "LongLightsHalo", "LucesTablero",
			"TestigoFuelPeterbilt", "Testigos", "StereoLights");
		All(typeof(UISprite), "ButtonLongLightBeam", "ButtonLowLights", "Encendido", "HealthMark");
		Add("AxleLiftButton", typeof(UISprite), typeof(BoxCollider));
		All(typeof(TweenAlpha), "BalizaButton", "GiroRightButton", "GiroLeftButton");
		// The needles, the cabin objects and the windscreen crash object carry no added component.
		All(null, "AgujaRealTach", "AgujaRealSpeed", "AgujaRealFuel", "AgujaFuelContainer", "CabinObjects", "Lights", "ParabrisasCrash");
		All(typeof(AudioSource), "BalizaOnSound", "BalizaOffSound", "soundTypewriter", "SurtidorSound", "RegisterCash", "GlassSound",
			"BodyDrag", "FuelReserveSound", "StopMotor", "StartEngine", "MetalScratch", "AirBrakeSound1", "AirBrakeSound2",
			"AirBrakeSound3", "HornStart", "HornLoop", "HornEnd", "TruckBackSound", "TurboAccel", "TurboSlowDown", "CrashSound1", "CrashSound2");
		// CrashSound must come after CrashSound1 and CrashSound2, because it finds them by name.
		// Built earlier, GetComponent would run on null.
		Add("CrashSound", typeof(SwitchCrashSound)).GetComponent<SwitchCrashSound>().crashSounds = new AudioSource[]
			{ GameObject.Find("CrashSound1").GetComponent<AudioSource>(), GameObject.Find("CrashSound2").GetComponent<AudioSource>() };
		Add("Turbo", typeof(SwitchSoundEngine));

		// The map: the mini map follows ShadowGO; the big map opens from MapButton.
		All(typeof(Camera), "CameraMap", "CameraMapBig");
		// The map markers are plain named objects.
		All(null, "PlayerMap", "TargetMap", "FuelMap1", "FuelMap2", "RepairMap1", "RepairMap2", "RepairMap3");
		Add("Map", typeof(MeshRenderer));
		// MapSystem gets three textures of 1024 by 1024 in its mc component.
		Add("MapSystem", typeof(mc)).GetComponent<mc>().textures = new Texture[] { new Texture2D(1024, 1024), new Texture2D(1024, 1024), new Texture2D(1024, 1024) };
		// The big map's collider starts disabled.
		Add("ColliderBigMap", typeof(BoxCollider)).GetComponent<BoxCollider>().enabled = false;
		Add("MapButton", typeof(MapButton));

		// The HUD: toolbar, labels and the panels that PanelsManagerInGame shows and hides.
		Add("ButtonToolBar", typeof(ToolbarControl));
		Add("FuelBar", typeof(UIProgressBar));
		All(typeof(UILabel), "LabelMoney", "LabelHealth", "LabelCostNumber", "LabelFuelNumber", "LabelFuelPricexLts",
			"LabelCruiseControl", "LabelFPS", "LabelResults");
		// The FPS label starts disabled.
		GameObject.Find("LabelFPS").GetComponent<UILabel>().enabled = false;
		// The texts are numbers 0 to 4, so SelectText(2) shows Load secured.
		Texts(Add("LabelLoadCargo", typeof(UILabel), typeof(LabelTraductorInGame)),
			"Loading cargo", "Checking the load", "Load secured", "Unloading cargo", "...");
		Texts(Add("LabelToll", typeof(UILabel), typeof(LabelTraductorInGame)), "axles");
		Texts(Add("LabelFuelEarned", typeof(UILabel), typeof(LabelTraductorInGame)), "litres of fuel");
		Texts(Add("LabelTimeEarned", typeof(UILabel), typeof(LabelTraductorInGame)), "seconds");
		// One TweenAlpha object is made for each name in the component's own panel list, so the
		// scene always matches that list. This loop creates PanelGenericText, which the code below
		// needs.
		foreach (string panel in manager.GetComponent<PanelsManagerInGame>().panels)
			Add(panel, typeof(TweenAlpha));
		// These panels are outside CloseAll's list and are closed by their own calls.
		All(typeof(TweenAlpha), "PanelTime", "ParkingBar", "PanelLoading", "PanelLoadCargo", "PanelResults", "PanelPause");
		// Only text 7 is filled, so OpenPanel("PanelGenericText", 7, seconds) shows the cheating
		// message. Texts 0 to 6 are empty.
		Texts(Child(GameObject.Find("PanelGenericText"), "LabelGenericText", typeof(UILabel), typeof(LabelTraductorInGame)),
			"", "", "", "", "", "", "", "Cheating detected: the saved game was erased");

		// Controls.
		Add("acelerador", typeof(BotonAcelerador));
		Add("freno", typeof(BotonFreno));
		Add("shiftGear", typeof(BotonPalancaCambio));
		// The two arrows share one component and differ only in direccion, left or right.
		Add("ArrowLeft", typeof(ArrowPress)).GetComponent<ArrowPress>().direccion = "left";
		Add("ArrowRight", typeof(ArrowPress)).GetComponent<ArrowPress>().direccion = "right";
		Add("horn", typeof(BotonHorn));
		Add("EngancheButton", typeof(UISprite), typeof(BotonEnganche));
		// The home button's scene is Menu, the name registered above.
		Add("ButtonHome", typeof(BotonHome3)).GetComponent<BotonHome3>().scene = "Menu";
		Add("BrakeAssistSystem", typeof(BrakeAssist));

		// The trailer, the fifth wheel that detects it and the parking trigger that counts it.
		GameObject trailer = Add("Acoplado", typeof(Rigidbody), typeof(BoxCollider), typeof(TrailerControl), typeof(ConfigurableJoint));
		trailer.GetComponent<TrailerControl>().axles = 3;
		trailer.GetComponent<TrailerControl>().legs = Child(trailer, "TrailerLegs");
		// The @ lets the field named object be used, since object is a C# keyword. The trailer's
		// centre-of-mass child points back to the trailer.
		Child(trailer, "TrailerCOM", typeof(CenterOfMass)).GetComponent<CenterOfMass>().@object = trailer;
		// The hitch trigger is set as a trigger. enter Acoplado EngancheTrigger sends it
		// OnTriggerEnter with the trailer's collider.
		Add("EngancheTrigger", typeof(BoxCollider), typeof(DetectJoint)).GetComponent<BoxCollider>().isTrigger = true;
		// The parking trigger is set as a trigger in the same way, for enter Acoplado TriggerPZ.
		Add("TriggerPZ", typeof(BoxCollider), typeof(TriggerParking)).GetComponent<BoxCollider>().isTrigger = true;

		// Cameras.
		GameObject camera1 = Add("Camera1", typeof(Camera), typeof(CamSmoothFollow), typeof(AdaptativeCamSmoothFollow), typeof(AutoCamCorrect));
		// The follow camera aims at objects named here. It sits 12 back and 4 up without a
		// trailer, and 22 back and 6 up with one.
		AdaptativeCamSmoothFollow follow = camera1.GetComponent<AdaptativeCamSmoothFollow>();
		follow.targetNoTrailer = "Player";
		follow.targetWithTrailer = "Acoplado";
		follow.distanceNoTrailer = 12;
		follow.heightNoTrailer = 4;
		follow.distanceWithTrailer = 22;
		follow.heightWithTrailer = 6;
		AutoCamCorrect correct = camera1.GetComponent<AutoCamCorrect>();
		// The correction values grow with the screen: alejar is -3, -2 and -1, and correr is 0.5,
		// 0.3 and 0.2, for the IPAD, Iphone4 and 768 fields.
		correct.alejarIPAD = -3;
		correct.correrIPAD = 0.5f;
		correct.alejarIphone4 = -2;
		correct.correrIphone4 = 0.3f;
		correct.alejar768 = -1;
		correct.correr768 = 0.2f;
		// These names are the ones CamaraManager.Main looks up.
		All(typeof(Camera), "Camera2", "Camera3", "CameraEspejo", "CameraBack", "CameraEnganche");
		// Camera 4 carries AcelerometerCam, the camera the tilt command's gyro attitude is meant
		// for.
		Add("Camera4", typeof(Camera), typeof(AcelerometerCam));

		// The road: a toll with its barrier, the repair zone, the lit zones and what the truck can hit.
		GameObject toll = Add("Toll", typeof(BoxCollider), typeof(AutoTollTrigger));
		GameObject barrier = Child(toll, "Barrera", typeof(BarreraControl));
		// The barrier component moves its own transform, at speed 2.
		barrier.GetComponent<BarreraControl>().barrera = barrier.transform;
		barrier.GetComponent<BarreraControl>().velocidad = 2;
		Child(Add("RepairZone", typeof(MeshRenderer)), "RepairTrigger", typeof(BoxCollider), typeof(RepairTrigger));
		// The zone lights come from Dark, so they start inactive until LightsControlMap gets them.
		Add("RepairLights", typeof(BoxCollider), typeof(LightsControlMap), typeof(RepairLightsTrigger)).GetComponent<LightsControlMap>().lights =
			new GameObject[] { Dark("RepairLight1"), Dark("RepairLight2") };
		Add("MapLights", typeof(BoxCollider), typeof(LightsControlMap), typeof(MapLightsTrigger)).GetComponent<LightsControlMap>().lights =
			new GameObject[] { Dark("StreetLight1"), Dark("StreetLight2") };
		Add("Wall", typeof(BoxCollider));
		// The cone collides like the wall but also carries NoCollidable.
		Add("Cone", typeof(BoxCollider), typeof(NoCollidable));
		GameObject traffic = Add("TrafficCar", typeof(Rigidbody), typeof(AddImpulse));
		traffic.GetComponent<Rigidbody>().mass = 1200;
		// The traffic car has mass 1200 and an AddImpulse thrust of 12000.
		traffic.GetComponent<AddImpulse>().thrust = 12000;
	}
}
