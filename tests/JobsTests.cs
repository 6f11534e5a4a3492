/*
 * Plays trailer and chassis jobs, lights, fuel, damage, tolls and cancellations on the truck
 * level, checking saved preferences and panels against worked sums. StartTruck gives the base
 * values these sums use: money 1000, fuel price 2 and job earnings 700. Hook attaches the trailer
 * the way a player would, by entering its trigger and tapping the hook button.
 */
using UnityEngine;
using Xunit;

public class JobsTests : GameTest
{
	static StatusManager Status => Get<StatusManager>("LevelManager");
	/// <summary>
	/// activeSelf ignores parents, so an object counts as on even under an inactive parent.
	/// </summary>
	static bool On(string name) => Host.Object(name).activeSelf;
	static bool Shown(string panel) => Get<TweenAlpha>(panel).shown;

	/// <summary>A truck with fuel and health, in a trailer job to zone 1 when inMission.</summary>
	void StartTruck(bool inMission, int health = 200)
	{
		Start("Level", () =>
		{
			PlayerPrefs.SetInt("truck", 0);
			PlayerPrefs.SetFloat("fuel0", 300);
			PlayerPrefs.SetInt("health0", health);
			PlayerPrefs.SetInt("money", 1000);
			PlayerPrefs.SetInt("fuelCost", 2);
			PlayerPrefs.SetInt("earnings", 700);
			if (inMission)
			{
				PlayerPrefs.SetInt("IsInMission", 1);
				PlayerPrefs.SetInt("travel", 1);
				PlayerPrefs.SetFloat("RestTime", 30);
			}
		});
		Wait(1);
	}

	static void Hook()
	{
		Run("enter Acoplado EngancheTrigger");
		Run("press EngancheButton");
		Run("release EngancheButton");
	}

	/// <summary>
	/// Hooking connects the joint to the Player, counts 5 axles and selects gearsLow. In the
	/// parking trigger the first press lowers the legs while still attached. The second press
	/// releases within 2.5 s, restores gearsHi and pays 200 points and 1000 + 700 = 1700 money.
	/// </summary>
	[Fact]
	public void TrailerHooksThenUnhooksInTheParkingZoneAndWins()
	{
		StartTruck(true);
		Hook();
		Wait(2);
		Assert.Same(Get<Rigidbody>("Player"), Get<ConfigurableJoint>("Acoplado").connectedBody);
		Assert.Equal(5, Status.totalAxles);
		Assert.Same(Get<TruckSetup>("Player").gearsLow, Get<TruckSetup>("Player").gears);
		Assert.False(Get<Camera>("CameraEnganche").enabled);
		Assert.Equal(0.3f, Host.Object("TrailerLegs").transform.localPosition.y, 3);
		Assert.True(On("ParkingZone1"));

		Run("enter Acoplado TriggerPZ");
		Run("press EngancheButton");
		Wait(1);
		Assert.True(Host.Object("TrailerLegs").transform.localPosition.y < 0.3f);
		Assert.NotNull(Get<ConfigurableJoint>("Acoplado").connectedBody);
		Run("press EngancheButton");
		Wait(2.5f);
		Assert.Null(Get<ConfigurableJoint>("Acoplado").connectedBody);
		Assert.Equal(0, Host.Object("TrailerLegs").transform.localPosition.y);
		Assert.Same(Get<TruckSetup>("Player").gearsHi, Get<TruckSetup>("Player").gears);
		Assert.Equal(200, PlayerPrefs.GetInt("points"));
		Assert.Equal(1700, PlayerPrefs.GetInt("money"));
		Wait(4);
		Assert.True(Shown("PanelResults"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsInMission"));
		Assert.Equal(200, PlayerPrefs.GetInt("points"));
	}

	/// <summary>
	/// Outside the trigger a single press unhooks; the win then depends only on parkedBig, and no
	/// points are paid either way.
	/// </summary>
	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void UnhookingOutsideTheParkingTriggerWinsOnlyWhenParkedBig(bool parkedBig, bool wins)
	{
		StartTruck(true);
		Hook();
		Status.parkedBig = parkedBig;
		Run("press EngancheButton");
		Wait(8);
		Assert.Null(Get<ConfigurableJoint>("Acoplado").connectedBody);
		Assert.Equal(wins, Status.winned);
		Assert.Equal(wins ? 0 : 1, PlayerPrefs.GetInt("IsInMission"));
		Assert.Equal(0, PlayerPrefs.GetInt("points"));
	}

	/// <summary>
	/// Destroying the joint costs 100 health (150 to 50) within 1.1 s, disables the hook button and
	/// ends the job with the penalty flag set.
	/// </summary>
	[Fact]
	public void BrokenTrailerJointDamagesTheTruckAndCancelsTheJob()
	{
		StartTruck(true, 150);
		Hook();
		Run("destroy Acoplado ConfigurableJoint");
		Wait(1.1f);
		Assert.Equal(50, Status.health);
		Assert.False(Get<BotonEnganche>("EngancheButton").enganchado);
		Assert.Equal("HookDisable", Get<UISprite>("EngancheButton").spriteName);
		Wait(8);
		Assert.True(Shown("PanelResults"));
		Assert.Equal(1, PlayerPrefs.GetInt("multaIncumplimiento"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsInMission"));
	}

	/// <summary>
	/// High beam swaps the front set for the long set. Brake-assist flashing alternates the little
	/// and long sets every 0.2 s. The turn signal cancels once steering is released. The trailer's
	/// sets follow the truck's stop and reverse lights, and PowerCut turns them all off.
	/// </summary>
	[Fact]
	public void LightsSwitchFlashBlinkFollowTheTrailerAndCutOut()
	{
		StartTruck(false);
		LightsControl lights = Get<LightsControl>("Player");
		Run("call Player LightsControl PrenderReglamentaria");
		Run("call Player LightsControl PrenderBaja");
		Assert.True(On("LittleLightSet") && On("ReglamentaryLightSet") && On("FrontLightSet"));
		Run("call Player LightsControl PrenderAlta");
		Assert.True(On("LongLightSet") && !On("FrontLightSet"));

		Run("call Player LightsControl PrenderBalizaBrakeAssist");
		Assert.True(On("LittleLightSet") && !On("LongLightSet"));
		Wait(0.2f);
		Assert.True(!On("LittleLightSet") && On("LongLightSet"));
		Run("call Player LightsControl ApagarBalizaBrakeAssist");
		Wait(0.6f);
		Assert.True(On("LittleLightSet") && On("LongLightSet"));

		Run("call Player LightsControl PrenderBaliza");
		Assert.True(On("BalizaLightSet"));
		Wait(0.6f);
		Assert.False(On("BalizaLightSet"));
		Run("call Player LightsControl ApagarBaliza");

		Run("call Player LightsControl PrenderGiroRight");
		Run("press ArrowRight");
		Wait(1.5f);
		Assert.True(lights.giroRightOn);
		Run("release ArrowRight");
		Wait(2.5f);
		Assert.False(lights.giroRightOn || On("GiroRightLightSet"));

		Hook();
		Assert.True(On("TrailerReglamentaryLightSet"));
		Run("press freno");
		Run("press shiftGear");
		Wait(0.3f);
		Assert.True(On("StopLightSet") && On("TrailerStopLightSet") && On("ReverseLightSet") && On("TrailerReverseLightSet"));
		Assert.False(On("ReglamentaryLightSet"));

		Run("call Player LightsControl PowerCut");
		Assert.False(On("TrailerReglamentaryLightSet") || On("TrailerStopLightSet") || On("LittleLightSet") || On("LongLightSet"));
	}

	/// <summary>
	/// Fuel 0 stalls the engine within 0.1 s and saves fuel0 as 0. One second of CargaNafta loads
	/// 39–42 litres at price 2, so cost = (int)(2 * litres); for example, 40.5 litres costs 81.
	/// ConcretarCarga charges that cost and stores the litres.
	/// </summary>
	[Fact]
	public void EngineBurnsFuelUntilEmptyThenRefuellingChargesMoney()
	{
		StartTruck(false);
		StatusManager status = Status;
		Run("call Player DashboardManager PrenderMotor");
		Wait(2);
		Assert.True(Get<DashboardManager>("Player").engineOn);
		Assert.True(status.fuel < 300);
		status.fuel = 0;
		Wait(0.1f);
		Assert.False(Get<DashboardManager>("Player").engineOn || status.isAlive);
		Assert.Equal(0, PlayerPrefs.GetFloat("fuel0", -1));
		Assert.True(PlayerPrefs.HasKey("initTimeFuel"));

		status.cargando = true;
		Run("call LevelManager StatusManager CargaNafta");
		Wait(1);
		status.cargando = false;
		float litres = status.litrosCargaNafta;
		int cost = status.costoCargaNafta;
		Assert.InRange(litres, 39, 42);
		Assert.Equal((int)(2 * litres), cost);
		Run("call LevelManager StatusManager ConcretarCarga");
		Wait(1);
		Assert.Equal(1000 - cost, PlayerPrefs.GetInt("money"));
		Assert.Equal(litres, PlayerPrefs.GetFloat("fuel0"));
		Assert.True(status.isAlive);
		Assert.False(PlayerPrefs.HasKey("initTimeFuel"));

		Run("call LevelManager StatusManager WatchedAdFuelPrice");
		Assert.Equal("$6", Get<UILabel>("LabelFuelPricexLts").text);
		Run("call LevelManager StatusManager ResetFuelPrice");
		Assert.Equal("$2", Get<UILabel>("LabelFuelPricexLts").text);
	}

	/// <summary>
	/// ConcretarCarga without loading first leaves 999 and passes. A toll at rate 0 deletes the
	/// money key within 1 s, shows the message by 8 s and requests quit by 14 s.
	/// </summary>
	[Fact]
	public void AnticheatLetsAFreeRefuelPassButAFreeTollWipesTheSaveAndQuits()
	{
		StartTruck(false);
		Run("call LevelManager StatusManager ConcretarCarga");
		Wait(1);
		Assert.Equal(999, PlayerPrefs.GetInt("money"));

		Run("enter Player Toll");
		Status.tollRate = 0;
		Run("call LevelManager StatusManager PayToll");
		Wait(1);
		Assert.False(PlayerPrefs.HasKey("money"));
		Wait(7);
		Assert.Equal("Cheating detected: the saved game was erased", Get<UILabel>("LabelGenericText").text);
		Wait(6);
		Assert.True(Engine.quitRequested);
	}

	/// <summary>
	/// The damage traced: impact 0.15 costs 40 (200 to 160), the wall 10, and the cabin fall 100,
	/// which cuts the lights. A 0.3 glass impact (band 100) against the remaining 50 leaves health
	/// at 0, not -50.
	/// </summary>
	[Fact]
	public void CrashesWallsAndCabinFallDamageTheTruckUntilItDiesWithBrokenGlass()
	{
		StartTruck(false, 200);
		StatusManager status = Status;
		Engine.Invoke(status, "Impacts", 0.15f, false);
		Wait(2.5f);
		Assert.Equal(160, status.health);
		Assert.True(Get<AudioSource>("CrashSound1").isPlaying);

		Wait(1);
		Run("enter Wall DamageTrigger");
		Assert.Equal(150, status.health);

		Run("call Player LightsControl PrenderReglamentaria");
		Run("destroy Player ConfigurableJoint");
		Wait(1.1f);
		Assert.Equal(50, status.health);
		Assert.True(status.cabinFall);
		Wait(2);
		Assert.False(On("LittleLightSet"));

		Engine.Invoke(status, "Impacts", 0.3f, true);
		Wait(0.2f);
		Assert.Equal(0, status.health);
		Assert.False(status.isAlive);
		Assert.Equal(0, PlayerPrefs.GetInt("health0", -1));
		Assert.True(On("ParabrisasCrash") && !On("CabinObjects"));
		Assert.True(Get<AudioSource>("GlassSound").isPlaying);
	}

	/// <summary>
	/// Only 0.23 with glass breaks the windscreen; 0.22 with glass costs 80 and does not. Steps of
	/// 0.01 cross bands (0.1 gives 10, 0.11 gives 20), and the crash sound plays only from 20
	/// damage up.
	/// </summary>
	[Theory]
	[InlineData(0.23f, true, 100, true)]
	[InlineData(0.22f, true, 80, false)]
	[InlineData(0.19f, false, 70, false)]
	[InlineData(0.17f, false, 60, false)]
	[InlineData(0.16f, false, 40, false)]
	[InlineData(0.11f, false, 20, false)]
	[InlineData(0.1f, false, 10, false)]
	[InlineData(0.05f, false, 0, false)]
	public void ImpactForceFallsIntoStrictDamageBands(float force, bool glass, int damage, bool broken)
	{
		StartTruck(false, 300);
		Engine.Invoke(Status, "Impacts", force, glass);
		Wait(0.2f);
		Assert.Equal(300 - damage, Status.health);
		Assert.Equal(damage >= 20, Get<AudioSource>("CrashSound1").isPlaying);
		Assert.Equal(broken, On("ParabrisasCrash"));
	}

	/// <summary>
	/// A hit right after start does nothing, a Cone never counts, and two walls in a row count
	/// once. Of later walls, one 0.4 s after the last hit is ignored and one 0.6 s after counts, so
	/// the cool-down lies between those times.
	/// </summary>
	[Fact]
	public void DamageTriggerWaitsOutItsCoolDownAndNeverCountsNoCollidable()
	{
		StartTruck(false, 100);
		Run("enter Wall DamageTrigger");
		Assert.Equal(100, Status.health);
		Wait(2.5f);
		Run("enter Cone DamageTrigger");
		Assert.Equal(100, Status.health);
		Run("enter Wall DamageTrigger");
		Run("enter Wall DamageTrigger");
		Assert.Equal(90, Status.health);
		Wait(0.4f);
		Run("enter Wall DamageTrigger");
		Assert.Equal(90, Status.health);
		Wait(0.2f);
		Run("enter Wall DamageTrigger");
		Assert.Equal(80, Status.health);
	}

	/// <summary>
	/// The toll is 40 per axle: 2 axles cost 80, and 5 with the trailer cost 200, leaving 800. The
	/// barrier is expected to reach -78 or below within 3 s and to be back at -1 or above within
	/// another 5 s.
	/// </summary>
	[Fact]
	public void TollChargesByAxlesAndRaisesThenLowersTheBarrier()
	{
		StartTruck(false);
		Assert.Equal("2 axles: $80", Get<UILabel>("LabelToll").text);
		Hook();
		Wait(0.2f);
		Assert.Equal("5 axles: $200", Get<UILabel>("LabelToll").text);

		Run("enter Player Toll");
		Assert.True(Shown("PanelToll"));
		Run("call LevelManager StatusManager PayToll");
		Assert.False(Shown("PanelToll"));
		Assert.Equal(800, PlayerPrefs.GetInt("money"));
		BarreraControl barrier = Get<BarreraControl>("Barrera");
		Wait(3);
		Assert.True(barrier.valor <= -78);
		Wait(5);
		Assert.True(barrier.valor >= -1 && !barrier.bajarBarrera);
	}

	/// <summary>
	/// LoadTruckCargo swaps cargo zone 1 for parking zone 1 once loaded. Win pays 700 within 0.1 s;
	/// settling resets travel to -1 and removes truck0loaded.
	/// </summary>
	[Fact]
	public void ChassisJobLoadsCargoThenWinsAndSettles()
	{
		StartTruck(true);
		Status.onlyChasisJob = true;
		Run("call LevelManager LevelManager SetMission");
		Assert.True(On("CargoZone1"));
		Run("call LevelManager StatusManager LoadTruckCargo");
		Assert.False(On("CargoZone1"));
		Assert.True(Shown("PanelLoadCargo"));
		Assert.Equal("Loading cargo", Get<UILabel>("LabelLoadCargo").text);
		Wait(27);
		Assert.False(Shown("PanelLoadCargo"));
		Assert.Equal(1, PlayerPrefs.GetInt("truck0loaded"));
		Assert.True(On("ParkingZone1"));

		Run("call LevelManager StatusManager Win");
		Wait(0.1f);
		Assert.Equal(1700, PlayerPrefs.GetInt("money"));
		Wait(4);
		Assert.True(Shown("PanelResults"));
		Assert.Equal(-1, PlayerPrefs.GetInt("travel"));
		Assert.False(PlayerPrefs.HasKey("truck0loaded"));
		Assert.False(On("ParkingZone1"));
	}

	/// <summary>
	/// Money is untouched in every row. The penalty flag is 1 except with CancelJobNoPenalty, and
	/// only the waterfall variant sends the spawn point home.
	/// </summary>
	[Theory]
	[InlineData("CancelJob", 1, "saved")]
	[InlineData("CancelJobNoPenalty", 0, "saved")]
	[InlineData("CancelJobWaterFall", 1, "home")]
	public void CancellingAJobEndsItWithOrWithoutPenalty(string cancel, int penalty, string spawn)
	{
		StartTruck(true);
		Run("call LevelManager StatusManager " + cancel);
		Wait(4);
		Assert.True(Shown("PanelResults"));
		Assert.True(Status.canceledJob);
		Assert.Equal(penalty, PlayerPrefs.GetInt("multaIncumplimiento"));
		Assert.Equal(spawn, PlayerPrefs.GetString("SpawnPointTruck0"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsInMission"));
		Assert.Equal(1000, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void FallingInTheWaterOutsideAJobGoesHomeToTheMenu()
	{
		StartTruck(false);
		Run("call LevelManager StatusManager WaterFallNoJob");
		Assert.Equal("home", PlayerPrefs.GetString("SpawnPointTruck0"));
		Wait(5.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	/// <summary>
	/// With RestTime 0.05, the panel is due between 2.9 and 3.1 s after start-up, with time stopped
	/// and full brake applied.
	/// </summary>
	[Fact]
	public void JobClockRunningOutStopsAndPausesTheGame()
	{
		Start("Level", () =>
		{
			PlayerPrefs.SetInt("IsInMission", 1);
			PlayerPrefs.SetFloat("RestTime", 0.05f);
		});
		Wait(2.9f);
		Assert.False(Shown("PanelOutOfTime"));
		Wait(0.2f);
		Assert.True(Shown("PanelOutOfTime"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Get<CarControl>("Player").brakeInput);
	}

	/// <summary>
	/// cargo and parking give the zone index expected on, with -1 meaning none of zones 0–2. loaded
	/// becomes truckLoaded on chassis jobs and estaEnganchado on trailer jobs. An unloaded chassis
	/// job shows both zones; a loaded chassis or a hooked trailer shows parking only.
	/// </summary>
	[Theory]
	[InlineData(false, false, false, -1, -1)]
	[InlineData(true, true, false, 1, 1)]
	[InlineData(true, true, true, -1, 1)]
	[InlineData(true, false, false, -1, -1)]
	[InlineData(true, false, true, -1, 1)]
	public void SetMissionShowsTheObjectiveZoneOfTheMissionState(bool inMission, bool chassis, bool loaded, int cargo, int parking)
	{
		StartTruck(true);
		LevelManager level = Get<LevelManager>("LevelManager");
		level.isInMission = inMission;
		Status.onlyChasisJob = chassis;
		Status.truckLoaded = chassis && loaded;
		level.estaEnganchado = !chassis && loaded;
		level.SetMission();
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(i == cargo, On("CargoZone" + i));
			Assert.Equal(i == parking, On("ParkingZone" + i));
		}
	}
}
