/*
 * Drives the truck level through its dashboard, pedals, steering and horn, and checks the values
 * and timings the scripts produce. Each test seeds the truck's preferences through Level, acts
 * through Run commands, direct calls and Wait, and reads components found by object name. Speeds
 * are set directly on the Player's Rigidbody, so gauge and cruise thresholds can be hit exactly.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	static DashboardManager Dash => Get<DashboardManager>("Player");
	static StatusManager Status => Get<StatusManager>("LevelManager");
	static CarControl Car => Get<CarControl>("Player");
	static bool Shown(string panel) => Get<TweenAlpha>(panel).shown;
	static bool Playing(string sound) => Get<AudioSource>(sound).isPlaying;

	/// <summary>
	/// The callback seeds truck 0 with fuel, health, the mission flag and a job clock of 30. The
	/// 1.1 s wait runs the level on before the test acts; fuel 0 or health 0 gives a truck the
	/// tests expect to be not alive.
	/// </summary>
	void Level(float fuel, int health, bool inMission = false)
	{
		Start("Level", () =>
		{
			PlayerPrefs.SetInt("truck", 0);
			PlayerPrefs.SetFloat("fuel0", fuel);
			PlayerPrefs.SetInt("health0", health);
			PlayerPrefs.SetInt("IsInMission", inMission ? 1 : 0);
			PlayerPrefs.SetFloat("RestTime", 30);
		});
		Wait(1.1f);
	}

	/// <summary>
	/// The first test shows the engine is still off 1 s after the crank and on by 1.6 s, which is
	/// why this waits 1.6 s.
	/// </summary>
	static void EngineOn()
	{
		Run("call Player DashboardManager PrenderMotor");
		Wait(1.6f);
	}

	// Speed in km/h as displayed, set through the truck's Rigidbody (m/s * 3.6 * 1.3).
	static void Drive(float kmh)
	{
		// The divisor is 3.6 * 1.3 = 4.68, so Drive(60) sets 12.82 m/s along z. The number is
		// formatted with the invariant culture so the decimal mark stays a point and cannot be
		// read as a comma between vector parts.
		Run("set Player Rigidbody velocity 0,0," + (kmh / 4.68f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Wait(0.2f);
	}

	/// <summary>
	/// Puts the difference into the range -180 to 180 before the one-degree check, so readings on
	/// both sides of 0/360 compare correctly. For 359.5 against 0.5: (359 % 360 + 540) % 360 - 180
	/// = -1. The +540 keeps C#'s signed remainder positive when the difference is negative.
	/// </summary>
	static void AssertAngle(float expected, string needle)
	{
		float delta = ((GameObject.Find(needle).transform.localEulerAngles.z - expected) % 360 + 540) % 360 - 180;
		Assert.InRange(delta, -1f, 1f);
	}

	/// <summary>
	/// While cranking, the starter sound plays and the dash light is at 0.4. The engine is off at 1
	/// s and on at 1.6 s, when the light returns to 1 and the gear reads 1; it reads 5 at 60 km/h.
	/// After the stop, fuel holds constant over another second, so fuel is burned only while the
	/// engine runs.
	/// </summary>
	[Fact]
	public void EngineStartsAfterTheCrankDimmingTheDashAndStopsAgain()
	{
		Level(300, 100);
		Run("call Player DashboardManager PrenderMotor");
		Assert.True(Playing("StartEngine"));
		Assert.Equal(0.4f, Get<Light>("TableroLight").intensity, 3);
		Wait(1f);
		Assert.False(Dash.engineOn);
		Wait(0.6f);
		Assert.True(Dash.engineOn);
		Assert.True(Get<CarSound>("Player").engineRunning);
		Assert.Equal(1f, Get<Light>("TableroLight").intensity, 3);
		Assert.Equal("BotonArranqueSpriteON", Get<UISprite>("Encendido").spriteName);
		Assert.False(Get<MeshRenderer>("Testigos").enabled);
		Assert.Equal(1, Get<jy>("Player").gear);
		Drive(60);
		Assert.Equal(5, Get<jy>("Player").gear);
		Wait(1);
		Assert.True(Status.fuel < 300);

		Run("call Player DashboardManager ApagarMotor");
		Assert.False(Dash.engineOn);
		Assert.True(Playing("StopMotor"));
		Assert.False(Get<CarSound>("Player").engineRunning);
		Wait(0.6f);
		Assert.Equal("BotonArranqueSprite", Get<UISprite>("Encendido").spriteName);
		Assert.True(Get<MeshRenderer>("Testigos").enabled);
		Assert.Equal(0, Get<jy>("Player").gear);
		float fuel = Status.fuel;
		Wait(1);
		Assert.Equal(fuel, Status.fuel);
	}

	/// <summary>
	/// Each row is one failure: no fuel or no health, outside or inside a job. Having no fuel
	/// inside the fuel area opens FondoNafta rather than a tow panel. The loop checks that the
	/// expected panel is the only one of the five that is open.
	/// </summary>
	[Theory]
	[InlineData(0, 100, false, false, "PanelPedirGruaFuel")]
	[InlineData(300, 0, false, false, "PanelPedirGruaHealth")]
	[InlineData(0, 100, true, false, "PanelInJobFuel")]
	[InlineData(300, 0, true, false, "PanelInJobHealth")]
	[InlineData(0, 100, false, true, "FondoNafta")]
	public void DeadTruckFailsToStartAndOpensTheTowRefuelOrInJobPanel(float fuel, int health, bool inMission, bool inFuelArea, string panel)
	{
		Level(fuel, health, inMission);
		Assert.False(Status.isAlive);
		Status.inFuelArea = inFuelArea;
		EngineOn();
		Assert.False(Dash.engineOn);
		Assert.True(Playing("StartEngine"));
		Assert.True(Shown(panel));
		foreach (string other in new[] { "PanelPedirGruaFuel", "PanelPedirGruaHealth", "PanelInJobFuel", "PanelInJobHealth", "FondoNafta" })
			Assert.Equal(other == panel, Shown(other));
		Assert.False(Get<LevelManager>("LevelManager").timePlayerStart);
	}

	[Fact]
	public void StoppingInTheFuelAreaOpensRefuelling()
	{
		Level(300, 100);
		EngineOn();
		Status.inFuelArea = true;
		Run("call Player DashboardManager ApagarMotor");
		Wait(0.6f);
		Assert.True(Shown("FondoNafta"));
		Assert.True(Get<PanelsManagerInGame>("LevelManager").panelNaftaStatus);
	}

	/// <summary>
	/// The scene is still Level 2 s after the stop and is Repair by 2.6 s, which places the load
	/// between those two times.
	/// </summary>
	[Fact]
	public void StoppingInTheRepairAreaLoadsRepair()
	{
		Level(300, 100);
		EngineOn();
		Run("enter Player RepairTrigger");
		Run("call Player DashboardManager ApagarMotor");
		Wait(2);
		Assert.Equal("Level", Application.loadedLevelName);
		Wait(0.6f);
		Assert.Equal("Repair", Application.loadedLevelName);
	}

	/// <summary>
	/// The first parked stop on a chassis job loads cargo and clears parked. The load takes under
	/// 27 s and is saved as truck0loaded. The second parked stop wins within 20.6 s, and the
	/// results follow 4 s later with the mission flag cleared.
	/// </summary>
	[Fact]
	public void StoppingParkedOnAChassisJobLoadsTheCargoThenWins()
	{
		Level(300, 100, true);
		EngineOn();
		Status.onlyChasisJob = true;
		Status.parked = true;
		Run("call Player DashboardManager ApagarMotor");
		Wait(0.6f);
		Assert.True(Status.truckLoaded);
		Assert.False(Status.parked);
		Assert.True(Shown("PanelLoadCargo"));
		Wait(27);
		Assert.False(Shown("PanelLoadCargo"));
		Assert.Equal(1, PlayerPrefs.GetInt("truck0loaded"));

		EngineOn();
		Status.parked = true;
		Run("call Player DashboardManager ApagarMotor");
		Wait(20.6f);
		Assert.True(Status.winned);
		Wait(4);
		Assert.True(Shown("PanelResults"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsInMission"));
	}

	/// <summary>
	/// The expected tach angle at idle is 700 / 30 + 186.56 ≈ 209.9. Fuel 300 is expected to read
	/// 50, giving 50 * 0.8 + 138.5 = 178.5. The speed needle starts at -222 and gains 10 degrees
	/// per unit of velocity, so 20 gives -22. After the stop, both needles settle at a reading of 1
	/// within 3 s.
	/// </summary>
	[Fact]
	public void GaugeNeedlesFollowRpmFuelAndSpeedAndFallWhenTheEngineStops()
	{
		Level(300, 100);
		EngineOn();
		Engine.Invoke(Dash, "Agujas");
		Wait(3);
		AssertAngle(700 / 30f + 186.56f, "AgujaRealTach");
		AssertAngle(50 * 0.8f + 138.5f, "AgujaRealFuel");
		AssertAngle(-222, "AgujaRealSpeed");
		Run("set Player Rigidbody velocity 0,0,20");
		Wait(0.1f);
		AssertAngle(20 * 10 - 222, "AgujaRealSpeed");
		Run("call Player DashboardManager ApagarMotor");
		Wait(3);
		AssertAngle(1 / 30f + 186.56f, "AgujaRealTach");
		AssertAngle(1 * 0.8f + 138.5f, "AgujaRealFuel");
	}

	/// <summary>
	/// The rows place the reserve at 80 inclusive (81 is out, 80 is in) and the ad offer below that
	/// (74 offers it, 80 does not). Ten samples 0.1 s apart must see the warning light off at least
	/// once in every case. They must see it on only when in reserve, which tells blinking from a
	/// steady light.
	/// </summary>
	[Theory]
	[InlineData(81, false, false)]
	[InlineData(80, true, false)]
	[InlineData(74, true, true)]
	public void ReserveLightBlinksAtEightyAndTheLowFuelAdIsOffered(float fuel, bool reserve, bool adOffered)
	{
		Level(fuel, 100);
		Run("call LevelManager StatusManager RewardedAdsReady");
		EngineOn();
		Assert.Equal(reserve, Dash.isReserveFuel);
		Assert.Equal(adOffered, Shown("PanelLowFuelAds"));
		bool seenOn = false, seenOff = false;
		for (int i = 0; i < 10; i++)
		{
			Wait(0.1f);
			if (Get<MeshRenderer>("TestigoFuelPeterbilt").enabled) seenOn = true;
			else seenOff = true;
		}
		Assert.Equal(reserve, seenOn);
		Assert.True(seenOff);
		Assert.Equal(reserve, Playing("FuelReserveSound"));
	}

	/// <summary>
	/// The throttle ramps to 0.3–0.5 at 0.5 s and to 1 by 2.5 s. On release it falls to 0 within
	/// about 1 s while handbrakeInput above 0 acts as engine braking. Each lever press toggles
	/// reverse; in reverse the throttle gives negative input and a velocity against world forward.
	/// </summary>
	[Fact]
	public void ThrottleRampsCoastsWithEngineBrakeAndReversesWithTheLever()
	{
		Level(300, 100);
		EngineOn();
		Run("press acelerador");
		Wait(0.5f);
		Assert.InRange(Car.motorInput, 0.3f, 0.5f);
		Assert.True(Playing("TurboAccel"));
		Wait(2);
		Assert.Equal(1, Car.motorInput);
		Assert.True(Status.velocity > 2);
		Run("release acelerador");
		Wait(0.1f);
		Assert.InRange(Car.motorInput, 0.01f, 0.9f);
		Assert.True(Car.handbrakeInput > 0);
		Assert.True(Playing("TurboSlowDown"));
		Wait(1);
		Assert.Equal(0, Car.motorInput);
		Run("press freno");
		Wait(3);
		Run("release freno");
		Assert.Equal(0, Status.velocity);

		Run("press shiftGear");
		Assert.True(Get<BotonPalancaCambio>("shiftGear").isReverse);
		Assert.True(Playing("TruckBackSound"));
		Run("press acelerador");
		Wait(1);
		Assert.True(Car.motorInput < 0);
		Assert.True(Vector3.Dot(Get<Rigidbody>("Player").velocity, Vector3.forward) < 0);
		Run("release acelerador");
		Run("press shiftGear");
		Assert.False(Get<BotonPalancaCambio>("shiftGear").isReverse);
		Assert.False(Playing("TruckBackSound"));
	}

	/// <summary>
	/// Cruise control is refused at 29 km/h and taken at 47 km/h, with a green label, and holds
	/// 44–50 km/h over 5 s. The brake or a second double click drops it; afterwards cruiseSpeed
	/// reads 100.
	/// </summary>
	[Fact]
	public void CruiseControlSetsAboveThirtyAndReleasesOnBrakeOrASecondDoubleClick()
	{
		Level(300, 100);
		EngineOn();
		BotonAcelerador pedal = Get<BotonAcelerador>("acelerador");
		UILabel label = Get<UILabel>("LabelCruiseControl");
		Drive(29);
		Run("doubleclick acelerador");
		Assert.False(pedal.cruiseControl);
		Drive(47);
		Run("doubleclick acelerador");
		Assert.True(pedal.cruiseControl);
		Assert.Equal("Cruise Control: 47 Km/h", label.text);
		Assert.Equal(Color.green, label.color);
		Wait(5);
		Assert.InRange(Status.velocity, 44, 50);
		Run("press freno");
		Assert.False(pedal.cruiseControl);
		Assert.Equal("Cruise Control: OFF", label.text);
		Run("release freno");

		Drive(60);
		Run("doubleclick acelerador");
		Assert.True(pedal.cruiseControl);
		Run("doubleclick acelerador");
		Assert.False(pedal.cruiseControl);
		Assert.Equal(100, pedal.cruiseSpeed);
	}

	/// <summary>
	/// The brake starts at 0.3 and goes to 1 once held for 1.2 s, so a 0.5 s hold stays at 0.3. On
	/// release exactly one hiss plays, chosen by hold time: 0.5 s gives the first, 2 s the second,
	/// 3.5 s the third.
	/// </summary>
	[Theory]
	[InlineData(0.5f, "AirBrakeSound1")]
	[InlineData(2f, "AirBrakeSound2")]
	[InlineData(3.5f, "AirBrakeSound3")]
	public void BrakeGoesFromAThirdToFullAndHissesByHowLongItWasHeld(float seconds, string hiss)
	{
		Level(300, 100);
		Run("press freno");
		Wait(0.1f);
		Assert.Equal(0.3f, Car.brakeInput);
		Wait(seconds - 0.1f);
		Assert.Equal(seconds >= 1.2f ? 1 : 0.3f, Car.brakeInput);
		Run("release freno");
		Wait(0.1f);
		Assert.Equal(0, Car.brakeInput);
		foreach (string sound in new[] { "AirBrakeSound1", "AirBrakeSound2", "AirBrakeSound3" })
			Assert.Equal(sound == hiss, Playing(sound));
	}

	/// <summary>
	/// With brakeAssist set, the brake is at 1 within 0.04 s. brakeAssistEnabled decides whether it
	/// stays at 1 after release.
	/// </summary>
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void BrakeAssistBrakesFullAtOnceAndHoldsWhenEnabled(bool enabled, float afterRelease)
	{
		Level(300, 100);
		Run("set freno BotonFreno brakeAssist true");
		Run("set freno BotonFreno brakeAssistEnabled " + enabled);
		Run("press freno");
		Wait(0.04f);
		Assert.Equal(1, Car.brakeInput);
		Run("release freno");
		Wait(0.1f);
		Assert.Equal(afterRelease, Car.brakeInput);
	}

	/// <summary>
	/// Moving from -0.5 to -0.2 in 0.2 s is a return rate of 1.5 per second. After release the
	/// wheel is within 0.01 of centre inside 2 s.
	/// </summary>
	[Fact]
	public void ArrowsSteerAndTheWheelReturnsToCentre()
	{
		Level(300, 100);
		Run("press ArrowLeft");
		Wait(1);
		Assert.Equal(-0.5f, Car.steerInput, 2);
		Run("release ArrowLeft");
		Run("press ArrowRight");
		Wait(0.2f);
		Assert.Equal(-0.2f, Car.steerInput, 2);
		Wait(1);
		Assert.True(Car.steerInput > 0);
		Run("release ArrowRight");
		Wait(2);
		Assert.InRange(Car.steerInput, -0.01f, 0.01f);
	}

	/// <summary>
	/// The expected input is 0.5 times the factor, so 65 km/h gives 0.25. 117 km/h is above ninety,
	/// where the factor stays at 0.222.
	/// </summary>
	[Theory]
	[InlineData(10, 1)]
	[InlineData(65, 0.5f)]
	[InlineData(117, 0.222f)]
	public void SteeringWeakensWithSpeedAndHoldsAboveNinety(float kmh, float factor)
	{
		Level(300, 100);
		Drive(kmh);
		Run("press ArrowRight");
		Wait(1);
		Assert.Equal(0.5f * factor, Car.steerInput, 2);
	}

	/// <summary>
	/// The start clip plays alone and the loop is on by 0.62 s. On release, the end clip starts
	/// while the loop still plays, and the loop stops within 0.6 s.
	/// </summary>
	[Fact]
	public void HornPlaysStartThenLoopAndEndsOnRelease()
	{
		Level(300, 100);
		Run("press horn");
		Wait(0.02f);
		Assert.True(Playing("HornStart"));
		Assert.False(Playing("HornLoop"));
		Wait(0.6f);
		Assert.True(Playing("HornLoop"));
		Run("release horn");
		Wait(0.02f);
		Assert.True(Playing("HornEnd"));
		Assert.True(Playing("HornLoop"));
		Wait(0.6f);
		Assert.False(Playing("HornLoop"));
	}
}
