/*
 * Tests the Level scene's systems through the same host: rewarded ads and store purchases, the
 * repair and light trigger zones, the minimap and its target, camera placement and gyro control,
 * level of detail, physics helpers and the way home. Shown reads a panel's TweenAlpha flag.
 * Mission seeds the prefs of a running job, and some tests then override one of its values.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
	static bool Shown(string panel) => Get<TweenAlpha>(panel).shown;

	static void Mission() { PlayerPrefs.SetInt("IsInMission", 1); PlayerPrefs.SetInt("travel", 1); PlayerPrefs.SetFloat("RestTime", 10); }

	[Fact]
	public void WatchedAdsGrantFuelAndTimeInTheirRandomRangesAndTheFuelDiscount()
	{
		Start("Level");
		StatusManager status = Get<StatusManager>("LevelManager");
		LevelManager level = Get<LevelManager>("LevelManager");
		Wait(1);
		// Forty rounds sample the random rewards. Each round reopens the low fuel panel and
		// re-arms the ad flag, because a watched ad clears it.
		for (int i = 0; i < 40; i++)
		{
			float fuel = status.fuel, time = level.timePlayer;
			Get<PanelsManagerInGame>("LevelManager").OpenPanel("PanelLowFuelAds", 0, 0);
			status.RewardedAdsReady();
			Run("call LevelManager StatusManager WatchedAdLowFuel");
			Assert.False(status.rewardedAdsReady);
			Run("call LevelManager StatusManager WatchedAdLowTime");
			// Gains are truncated to whole numbers to match the labels. Fuel must fall in 20 to
			// under 80 or 200 to under 400, and time in 20 to under 60 or 180 to under 240.
			int fuelWon = (int)(status.fuel - fuel), timeWon = (int)(level.timePlayer - time);
			Assert.True(fuelWon >= 20 && fuelWon < 80 || fuelWon >= 200 && fuelWon < 400, "fuel " + fuelWon);
			Assert.True(timeWon >= 20 && timeWon < 60 || timeWon >= 180 && timeWon < 240, "time " + timeWon);
			Assert.Equal(fuelWon + " litres of fuel", Get<UILabel>("LabelFuelEarned").text);
			Assert.Equal(timeWon + " seconds", Get<UILabel>("LabelTimeEarned").text);
			Assert.False(Shown("PanelLowFuelAds"));
		}
		Assert.Equal(80, status.specialOfferFuel);
		Assert.Equal(status.fuel, PlayerPrefs.GetFloat("fuel0"));
		// RestTime is saved as timePlayer divided by 60, and fuel0 as the current fuel.
		Assert.Equal(level.timePlayer / 60, PlayerPrefs.GetFloat("RestTime"));
		status.RewardedAdsReady();
		// The price ad sets the litre price to 6 and shows "$6". The three won panels are closed
		// again by 5.1 s.
		Run("call LevelManager StatusManager WatchedAdFuelPrice");
		Assert.False(status.rewardedAdsReady);
		Assert.Equal(6, status.precioLitroNafta);
		Assert.Equal("$6", Get<UILabel>("LabelFuelPricexLts").text);
		Assert.True(Shown("PanelWonFuel") && Shown("PanelWonTime") && Shown("PanelWonFuelDiscount"));
		Wait(5.1f);
		Assert.False(Shown("PanelWonFuel") || Shown("PanelWonTime") || Shown("PanelWonFuelDiscount"));
	}

	[Fact]
	public void StorePurchasesGiveTimeBackAfterRunningOutThenFuelHealthAndMoney()
	{
		// A RestTime of 0.05 times 60 gives 3 s, so by 3.2 s the job is out of time and the time
		// scale is 0.
		Start("Level", () => { Mission(); PlayerPrefs.SetFloat("RestTime", 0.05f); });
		StatusManager status = Get<StatusManager>("LevelManager");
		Wait(3.2f);
		Assert.True(Shown("PanelOutOfTime"));
		Assert.Equal(0, Time.timeScale);
		Run("call LevelManager StatusManager MoreTimeBuyed");
		Wait(0.3f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("PanelOutOfTime") || status.isTimeOut);
		Assert.True(Shown("PanelControls") && Shown("PanelHud"));
		// The bought time starts at 240 s, so after the 0.3 s wait timePlayer lies between 239 and
		// 240.
		Assert.InRange(Get<LevelManager>("LevelManager").timePlayer, 239, 240);
		Assert.Equal(1, PlayerPrefs.GetInt("lateDeliveryCharges"));

		Get<PanelsManagerInGame>("LevelManager").OpenPanelInJobFuel();
		Get<PanelsManagerInGame>("LevelManager").OpenPanelInJobHealth();
		// Both in-job panels are opened first, so the purchases can be seen closing them. The
		// purchases also set fuel0 to 300, health0 to 40 and multaGrua to 1.
		Run("call LevelManager StatusManager MoreFuelBuyed");
		Run("call LevelManager StatusManager MoreHealthBuyed");
		Wait(0.3f);
		Assert.True(status.isAlive);
		Assert.Equal(300, PlayerPrefs.GetFloat("fuel0"));
		Assert.Equal(40, PlayerPrefs.GetInt("health0"));
		Assert.Equal(1, PlayerPrefs.GetInt("multaGrua"));
		Assert.False(Shown("PanelInJobFuel") || Shown("PanelInJobHealth"));

		PlayerPrefs.SetInt("money", 80000);
		Run("call LevelManager StatusManager MoneyBuyed");
		Assert.Equal("$80000", Get<UILabel>("LabelMoney").text);
		Assert.True(Get<AudioSource>("RegisterCash").isPlaying);
	}

	[Theory]
	[InlineData(0, "PanelRepair", "PanelRepairInJob")]
	[InlineData(1, "PanelRepairInJob", "PanelRepair")]
	public void RepairZoneHidesItsMarkerAndOpensThePanelThatFitsTheJob(int inMission, string panel, string other)
	{
		Start("Level", () => { Mission(); PlayerPrefs.SetInt("IsInMission", inMission); });
		StatusManager status = Get<StatusManager>("LevelManager");
		MeshRenderer marker = Get<MeshRenderer>("RepairZone");
		// A collider other than the player leaves the marker alone. The player hides it and opens
		// the repair panel that fits the job, with inRepairArea true outside a job and false in
		// one. Leaving undoes both.
		Run("enter Wall RepairTrigger");
		Assert.True(marker.enabled);
		Run("enter Player RepairTrigger");
		Assert.False(marker.enabled);
		Assert.True(Shown(panel));
		Assert.False(Shown(other));
		Assert.Equal(inMission == 0, status.inRepairArea);
		Run("exit Player RepairTrigger");
		Assert.True(marker.enabled);
		Assert.False(Shown(panel) || status.inRepairArea);
	}

	[Theory]
	[InlineData("RepairLights", "RepairLight")]
	[InlineData("MapLights", "StreetLight")]
	public void ZoneLightsComeOnOneByOneAtNightAndGoOffWhenTheTruckLeaves(string zone, string light)
	{
		Start("Level", () => PlayerPrefs.SetInt("lightsOn", 2));
		// lightsOn 2 with shadowOff true is the night case, in which the zone lights respond.
		Get<SunManager>("LevelManager").shadowOff = true;
		GameObject first = Host.Object(light + "1"), second = Host.Object(light + "2");
		Run("exit Player " + zone);
		Assert.False(first.activeSelf || second.activeSelf);
		Assert.Equal("onTrigger = False", Run("get " + zone + " " + zone + "Trigger onTrigger"));
		Run("enter Player " + zone);
		Assert.True(first.activeSelf);
		Assert.Equal("onTrigger = True", Run("get " + zone + " " + zone + "Trigger onTrigger"));
		Wait(0.1f);
		Assert.False(second.activeSelf);
		Wait(0.1f);
		Assert.True(second.activeSelf);
		// After a re-entry and an exit within 0.06 s, both lights are still off by 0.5 s. The
		// second light would otherwise have come on, so leaving stops the pending sequence.
		Run("exit Player " + zone);
		Run("enter Player " + zone);
		Wait(0.06f);
		Run("exit Player " + zone);
		Wait(0.5f);
		Assert.False(first.activeSelf || second.activeSelf);
	}

	[Theory]
	[InlineData(0, true, "False")]
	[InlineData(1, false, "True")]
	public void ZoneLightsStayAsTheyAreWithoutLightsOnOrByDay(int lightsOn, bool night, string onTrigger)
	{
		Start("Level", () => PlayerPrefs.SetInt("lightsOn", lightsOn));
		// In each case one condition fails. lightsOn 0 at night leaves onTrigger false, and
		// lightsOn 1 by day sets it true. In both cases the lights are left as the test set them.
		Get<SunManager>("LevelManager").shadowOff = night;
		foreach (string zone in new[] { "RepairLights", "MapLights" })
		{
			GameObject light = Get<LightsControlMap>(zone).lights[0];
			light.SetActive(false);
			Run("enter Player " + zone);
			Wait(0.5f);
			Assert.False(light.activeSelf);
			Assert.Equal("onTrigger = " + onTrigger, Run("get " + zone + " " + zone + "Trigger onTrigger"));
			light.SetActive(true);
			Run("exit Player " + zone);
			Assert.True(light.activeSelf);
		}
	}

	[Fact]
	public void MiniMapFollowsTheTruckParksTheTargetInFreeRideAndSwapsItsTexture()
	{
		Start("Level");
		Transform player = Get<Transform>("Player"), marker = Get<Transform>("PlayerMap");
		// Yaw 90 points the truck along +x. The marker copies the truck's x and z and turns so
		// that its local up axis lies along that heading.
		player.position = new Vector3(40, 2, -70);
		player.rotation = Quaternion.Euler(0, 90, 0);
		Wait(0.2f);
		Assert.Equal(40, marker.position.x);
		Assert.Equal(-70, marker.position.z);
		Assert.Equal(1, (marker.rotation * new Vector3(0, 1, 0)).x, 3);
		Assert.Equal(100000, Get<Transform>("TargetMap").position.x);
		// At 0.9 s after SetMap 2 the map has no texture; by 1.1 s it shows texture index 2.
		Run("call MapSystem mc SetMap 2");
		Wait(0.9f);
		Assert.Null(Get<MeshRenderer>("Map").material.mainTexture);
		Wait(0.2f);
		Assert.Same(Get<mc>("MapSystem").textures[2], Get<MeshRenderer>("Map").material.mainTexture);
	}

	[Fact]
	public void MapTargetPointsAtTheTrailerUntilHookedThenAtTheParkingZone()
	{
		Start("Level", Mission);
		Get<Transform>("Acoplado").position = new Vector3(30, 0, 60);
		Transform target = Get<Transform>("TargetMap");
		Wait(0.2f);
		Assert.Equal(30, target.position.x);
		Assert.Equal(60, target.position.z);
		// Entering the hitch trigger and pressing the hitch button hooks the trailer. The target
		// then moves from the trailer to the parking zone at (100, -500).
		Run("enter Acoplado EngancheTrigger");
		Run("press EngancheButton");
		Wait(0.2f);
		Assert.Equal(100, target.position.x);
		Assert.Equal(-500, target.position.z);

		// A chassis job instead: its cargo zone until the truck is loaded, then the parking zone.
		StatusManager status = Get<StatusManager>("LevelManager");
		status.onlyChasisJob = true;
		// SetMission runs again after each flag change so the target is recomputed: the cargo zone
		// at z = 500 until truckLoaded, then the parking zone.
		Run("call LevelManager LevelManager SetMission");
		Wait(0.2f);
		Assert.Equal(500, target.position.z);
		status.truckLoaded = true;
		Run("call LevelManager LevelManager SetMission");
		Wait(0.2f);
		Assert.Equal(-500, target.position.z);
	}

	[Fact]
	public void MapClicksCycleTheZoomFromCloseToWideToOffAndBack()
	{
		Start("Level");
		mc map = Get<mc>("MapSystem");
		Camera camera = Get<Camera>("CameraMap");
		Assert.Equal(1, map.mapZoom);
		Assert.Equal(110, camera.orthographicSize);
		// Starting from zoom 1 at size 110, the clicks go to zoom 2 at 600, 3 at 234, 4 at 234
		// with the map camera off, and back to 1 at 110. The player marker's scale changes with
		// each step.
		float[] sizes = { 600, 234, 234, 110 }, scales = { 2678.9f, 1059.1f, 1059.1f, 498.4f };
		for (int i = 0; i < 4; i++)
		{
			Run("call MapSystem mc Clicked");
			Assert.Equal(new[] { 2, 3, 4, 1 }[i], map.mapZoom);
			Assert.Equal(sizes[i], camera.orthographicSize);
			Assert.Equal(scales[i], Get<Transform>("PlayerMap").localScale.x);
			Assert.Equal(i != 2, camera.enabled);
		}
	}

	[Fact]
	public void MapButtonOpensTheBigMapThenPausesAndASecondPressClosesIt()
	{
		Start("Level");
		GameObject big = Host.Object("CameraMapBig");
		Assert.False(big.activeSelf);
		Get<PanelsManagerInGame>("LevelManager").OpenPanel("PanelHud", 0, 0);
		Run("press MapButton");
		// The press opens the big map, hides the HUD and sets the map camera to 234 at once. Time
		// stops one step later.
		Assert.True(big.activeSelf && Shown("PanelBigMapLabels") && Get<BoxCollider>("ColliderBigMap").enabled);
		Assert.False(Shown("PanelHud"));
		Assert.Equal(234, Get<Camera>("CameraMap").orthographicSize);
		Assert.Equal(1, Time.timeScale);
		Wait(0.02f);
		Assert.Equal(0, Time.timeScale);
		// Releasing does nothing. A second press closes the map, restores time and brings back the
		// HUD and controls.
		Run("release MapButton");
		Wait(1);
		Assert.True(big.activeSelf);
		Run("press MapButton");
		Wait(0.02f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(big.activeSelf || Shown("PanelBigMapLabels") || Get<BoxCollider>("ColliderBigMap").enabled);
		Assert.True(Shown("PanelHud") && Shown("PanelControls"));
	}

	[Fact]
	public void LodSetsCullingOnEveryCameraAndWithoutFpsRemovesItselfAfterTwoSeconds()
	{
		Start("Level");
		foreach (string camera in new[] { "Camera1", "Camera2", "Camera3", "Camera4", "CameraEspejo", "CameraBack", "CameraEnganche" })
		{
			float[] d = Get<Camera>(camera).layerCullDistances;
			// Layers 2, 15, 21, 22 and 25 must get 500, 1000, 300, 150 and 200 on all seven
			// cameras.
			Assert.Equal(new float[] { 500, 1000, 300, 150, 200 }, new[] { d[2], d[15], d[21], d[22], d[25] });
		}
		// Without showFPS the component is still present at 1.9 s, gone by 2.1 s, and leaves the
		// label empty.
		Wait(1.9f);
		Assert.NotNull(Get<AutomaticLOD>("LevelManager"));
		Wait(0.2f);
		Assert.Null(Get<AutomaticLOD>("LevelManager"));
		Assert.Empty(Get<UILabel>("LabelFPS").text);

		// The same component with showFPS ticked in the inspector.
		Get<UILabel>("LabelFPS").enabled = false;
		Host.Object("LevelManager").AddComponent<AutomaticLOD>().showFPS = true;
		Wait(3);
		Assert.NotNull(Get<AutomaticLOD>("LevelManager"));
		Assert.True(Get<UILabel>("LabelFPS").enabled);
		Assert.Equal("0 / 50 FPS", Get<UILabel>("LabelFPS").text);
	}

	[Theory]
	[InlineData(1024, 768, "IPAD", 0.5f, -3)]
	[InlineData(1400, 1000, "Iphone4", 0.3f, -2)]
	[InlineData(1550, 1000, "1280x768", 0.2f, -1)]
	[InlineData(1700, 1000, "HD", 0, 0)]
	public void FollowCameraIsMovedByTheScreensAspectRatioBand(int width, int height, string device, float right, float back)
	{
		// Aspect ratios of 1.33, 1.4, 1.55 and 1.7 fall in four bands. The narrower the screen,
		// the further Camera1 moves right and back, from (0.5, -3) at 1024 x 768 down to no offset
		// at 1.7.
		Start("Level", () => { Screen.width = width; Screen.height = height; });
		Assert.Equal(device, Get<AutoCamCorrect>("Camera1").HardDetectado);
		Assert.Equal(right, Get<Transform>("Camera1").position.x, 3);
		Assert.Equal(back, Get<Transform>("Camera1").position.z, 3);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void GyroCameraTurnsWithTheDeviceFromItsCalibratedPoseAndCentresAgain(bool gyro)
	{
		Quaternion pose = Quaternion.Euler(0, 30, 0);
		Start("Level", () => { SystemInfo.supportsGyroscope = gyro; Input.gyro.enabled = false; Input.gyro.attitude = pose; });
		Assert.Equal(gyro, Input.gyro.enabled);
		Transform camera = Get<Transform>("Camera4");
		Wait(0.3f);
		Assert.Equal(1, (camera.localRotation * Vector3.forward).z, 3);
		// The starting 30-degree yaw pose counts as zero, since the camera begins facing ahead.
		// Pitching 20 degrees from it gives a forward z of cos 20 = 0.9397, and CenterCam makes
		// the new pose zero. Both theory cases expect this; they differ only in whether gyro input
		// is enabled.
		Input.gyro.attitude = pose * Quaternion.Euler(20, 0, 0);
		Wait(0.02f);
		Assert.Equal(0.9397, (camera.localRotation * Vector3.forward).z, 3);
		Run("call Camera4 AcelerometerCam CenterCam");
		Wait(0.02f);
		Assert.Equal(1, (camera.localRotation * Vector3.forward).z, 3);
		// Input.gyro is static state, so its pose and flag are put back for later tests.
		Input.gyro.attitude = Quaternion.identity;
		Input.gyro.enabled = false;
	}

	[Fact]
	public void FollowCameraBacksOffBehindTheTrailerAndComesBackToTheTruck()
	{
		Start("Level");
		// With the trailer at z = -20 the camera goes to (0, 6, -42), 22 behind the trailer;
		// without the trailer it goes to (0, 4, -12).
		Get<Transform>("Acoplado").position = new Vector3(0, 0, -20);
		Transform camera = Get<Transform>("Camera1");
		Run("call Camera1 AdaptativeCamSmoothFollow SwitchWithTrailer");
		Wait(0.02f);
		Assert.Equal(new Vector3(0, 6, -42), camera.position);
		Run("call Camera1 AdaptativeCamSmoothFollow SwitchNoTrailer");
		Wait(0.02f);
		Assert.Equal(new Vector3(0, 4, -12), camera.position);
	}

	[Fact]
	public void TrafficCarSetsOffWithOneImpulseAndTheTrailerCentreOfMassFollowsEachPhysicsStep()
	{
		Start("Level");
		Wait(1);
		Assert.Equal(new Vector3(0, 0, 10), Get<Rigidbody>("TrafficCar").velocity);
		Transform com = Get<Transform>("TrailerCOM");
		// Each physics step copies TrailerCOM's local position into the trailer's centre of mass.
		// While paused the copy stays at -2, and within 0.04 s of unpausing it follows to -3.
		com.localPosition = new Vector3(0, 1, -2);
		Wait(0.02f);
		Assert.Equal(com.localPosition, Get<Rigidbody>("Acoplado").centerOfMass);
		Run("call LevelManager PauseManager PauseOnly");
		com.localPosition = new Vector3(0, 1, -3);
		Wait(0.1f);
		Assert.Equal(-2, Get<Rigidbody>("Acoplado").centerOfMass.z);
		Run("call LevelManager PauseManager UnPauseOnly");
		Wait(0.04f);
		Assert.Equal(-3, Get<Rigidbody>("Acoplado").centerOfMass.z);
	}

	[Fact]
	public void HomeButtonShowsLoadingMarksTheChallengeAndLoadsItsScene()
	{
		Start("Level");
		// The press shows the loading panel and writes SelectChallenge at once, while the Menu
		// loads only on the next step.
		Run("press ButtonHome");
		Assert.True(Shown("PanelLoading"));
		Assert.Equal("yes", PlayerPrefs.GetString("SelectChallenge"));
		Assert.Equal("Level", Application.loadedLevelName);
		Wait(0.02f);
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
