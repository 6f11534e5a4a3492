/*
 * Tests the Menu scene through the shared GameTest host. Each test starts the scene with a setup
 * action that seeds PlayerPrefs. It then sends button events and component calls as text commands
 * through Run, advances game time with Wait, and checks prefs, scene names and component state.
 * Each delay is checked with a pair of waits, one before it and one after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// Without a "license" key the Menu sends the player back to the splash, so most tests set it.
	void StartMenu(Action prepare = null)
	{
		// prepare runs after the key is written, so a test can still overwrite or delete it.
		Start("Menu", () => { PlayerPrefs.SetString("license", "a"); prepare?.Invoke(); });
	}

	[Fact]
	public void LicensedMenuWritesOnlyTheMissingDefaults()
	{
		// Only textures is seeded, so house0 and trafficOn must come back as the default 1 while
		// the existing "Lo" is kept. The one-second wait shows that a licensed Menu stays loaded.
		StartMenu(() => PlayerPrefs.SetString("textures", "Lo"));
		Assert.Equal(1, PlayerPrefs.GetInt("house0"));
		Assert.Equal(1, PlayerPrefs.GetInt("trafficOn"));
		Assert.Equal("Lo", PlayerPrefs.GetString("textures"));
		Wait(1);
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuWithoutLicenceWipesThePrefsAndLoadsTheSplash()
	{
		// With no license key the seeded money is wiped and no default such as house0 is written.
		// The two waits place the switch to the splash after 0.26 s but by 0.32 s.
		Start("Menu", () => PlayerPrefs.SetInt("money", 999));
		Assert.False(PlayerPrefs.HasKey("money"));
		Assert.False(PlayerPrefs.HasKey("house0"));
		Wait(0.26f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Wait(0.06f);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}

	[Fact]
	public void CameraButtonTogglesTheCockpitViewAndItsLight()
	{
		StartMenu();
		Run("press ButtonCamera");
		Run("release ButtonCamera");
		Assert.False(Get<Camera>("Main Camera").enabled);
		Assert.True(Get<Camera>("CockpitCamera").enabled);
		Assert.Equal((Color)new Color32(70, 70, 70, 255), RenderSettings.ambientLight);
		Wait(0.1f);
		Run("press ButtonCamera");
		Run("release ButtonCamera");
		Assert.True(Get<Camera>("Main Camera").enabled);
		Assert.False(Get<Camera>("CockpitCamera").enabled);
		Assert.Equal((Color)new Color32(0, 0, 0, 255), RenderSettings.ambientLight);
	}

	[Theory]
	[InlineData("pcVersion")]
	[InlineData("reset")]
	public void HoldingTheCameraButtonRunsItsHiddenFunction(string function)
	{
		StartMenu(() => PlayerPrefs.SetString("level1Status", "complete"));
		// The set command writes the hiddenFunction field, and a 5.2 s hold passes the five-second
		// mark. With reset the game ends on the splash, level1Status is gone and isKeyboard reads
		// 0. With pcVersion it stays on the Menu with isKeyboard 1.
		Run("set ButtonCamera CamaraManagerMenu hiddenFunction " + function);
		Run("press ButtonCamera");
		Wait(5.2f);
		bool reset = function == "reset";
		Assert.Equal(reset ? "SplashScreen" : "Menu", Application.loadedLevelName);
		Assert.Equal(!reset, PlayerPrefs.HasKey("level1Status"));
		Assert.Equal(reset ? 0 : 1, PlayerPrefs.GetInt("isKeyboard"));
	}

	[Fact]
	public void HiddenFunctionNeedsOneHoldOfOverFiveSeconds()
	{
		StartMenu();
		// Two separate 4.9 s holds fire nothing, although together they make 9.8 s, so each hold
		// counts on its own. The extra 0.2 s makes the second hold 5.1 s.
		Run("press ButtonCamera");
		Wait(4.9f);
		Run("release ButtonCamera");
		Wait(1);
		Assert.False(PlayerPrefs.HasKey("isKeyboard"));
		Run("press ButtonCamera");
		Wait(4.9f);
		Assert.False(PlayerPrefs.HasKey("isKeyboard"));
		Wait(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("isKeyboard"));
	}

	[Fact]
	public void CreditsDoubleClickResetsTheCareerAndReloads()
	{
		StartMenu(() =>
		{
			PlayerPrefs.SetInt("money", 9999);
			PlayerPrefs.SetInt("health", 20);
			PlayerPrefs.SetInt("travel", 2);
			PlayerPrefs.SetInt("earnings", 500);
			PlayerPrefs.SetFloat("degrees", 3);
		});
		// The object is kept because the scene name stays Menu after the reload, so only a new
		// ButtonCredits object shows that the scene was loaded again.
		GameObject button = Host.Object("ButtonCredits");
		Run("doubleclick ButtonCredits");
		Assert.Equal(350, PlayerPrefs.GetInt("money"));
		Assert.Equal(100, PlayerPrefs.GetInt("health"));
		Assert.Equal(100f, PlayerPrefs.GetFloat("fuel"));
		Assert.Equal("home", PlayerPrefs.GetString("SpawnPoint"));
		Assert.Equal(-1, PlayerPrefs.GetInt("travel"));
		Assert.False(PlayerPrefs.HasKey("earnings"));
		Assert.False(PlayerPrefs.HasKey("degrees"));
		Wait(0.02f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotSame(button, Host.Object("ButtonCredits"));
	}

	[Fact]
	public void FireworksButtonLoadsFireworks()
	{
		StartMenu();
		Run("press ButtonFireworks");
		Wait(0.02f);
		Assert.Equal("fireworks", Application.loadedLevelName);
	}

	[Fact]
	public void CompletedLevelsOpenAndTheUnlockPurchaseOpensAll()
	{
		StartMenu(() =>
		{
			PlayerPrefs.SetString("level3Status", "complete");
			PlayerPrefs.SetString("level5Status", "Complete");
		});
		LevelsControl levels = Get<LevelsControl>("LevelManager");
		bool[] Open() => Enumerable.Range(1, 24).Select(i => (bool)typeof(LevelsControl).GetField("level" + i + "Status").GetValue(levels)).ToArray();
		// Only level 3 opens. Level 5's "Complete" with a capital C does not count, so the status
		// match is case sensitive. Open reads level1Status to level24Status by reflection, so
		// index i - 1 holds level i.
		Assert.Equal(new[] { 3 }, Enumerable.Range(1, 24).Where(i => Open()[i - 1]));
		PlayerPrefs.SetString("unlockLevels", "buyed");
		Run("call LevelManager LevelsControl Refresh");
		Assert.All(Open(), Assert.True);
	}

	[Fact]
	public void DefaultSuspensionButtonResetsTheTrucksSuspension()
	{
		StartMenu(() =>
		{
			PlayerPrefs.SetInt("truck", 2);
			PlayerPrefs.SetFloat("truck2Susp", 0.9f);
		});
		Run("press ButtonDefaultSusp");
		// The key is built from the truck pref: truck 2 gives truck2Susp, which is reset to 0.5.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("truck2Susp"));
	}

	[Fact]
	public void DefaultSuspensionIgnoresPressesWithinPointSevenSeconds()
	{
		StartMenu(() => PlayerPrefs.SetInt("truck", 2));
		Run("press ButtonDefaultSusp");
		Run("release ButtonDefaultSusp");
		PlayerPrefs.SetFloat("truck2Susp", 0.9f);
		// The press at 0.6 s is ignored and the press at 0.8 s is accepted. The ignored press does
		// not restart the lockout, so the window of about 0.7 s runs from the last accepted press.
		Wait(0.6f);
		Run("press ButtonDefaultSusp");
		Run("release ButtonDefaultSusp");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("truck2Susp"));
		Wait(0.2f);
		Run("press ButtonDefaultSusp");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("truck2Susp"));
	}

	[Fact]
	public void PaintTrailerButtonMakesTheFolderAndPutsTheSavedPaintOn()
	{
		StartMenu(() => PlayerPrefs.SetInt("trailer", 3));
		string folder = Path.Combine(Application.persistentDataPath, "TrailerPaint");
		Material trailer = Get<MeshRenderer>("Trailer").material;
		Assert.False(Directory.Exists(folder));
		Run("press ButtonPaintTrailer");
		Assert.True(Directory.Exists(folder));
		Assert.Null(trailer.mainTexture);
		Assert.False(Get<BoxCollider>("ButtonApplyModsTrailer").enabled);
		Assert.Equal((Color)new Color32(127, 127, 127, 255), Get<UISprite>("ButtonApplyModsTrailer").color);
		// A PNG header of an 8 x 4 image.
		File.WriteAllBytes(Path.Combine(folder, "trailer3.png"), new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10,
			0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 8, 0, 0, 0, 4 });
		// The file name follows the trailer pref, so trailer 3 gives trailer3.png. Releasing the
		// button does not load it; the next press does, and the texture gets the file's 8 x 4
		// size.
		Run("release ButtonPaintTrailer");
		Assert.Null(trailer.mainTexture);
		Run("press ButtonPaintTrailer");
		Assert.Equal(8, trailer.mainTexture.width);
		Assert.Equal(4, trailer.mainTexture.height);
	}

	[Fact]
	public void MoreGamesButtonBlinksEverySecond()
	{
		StartMenu();
		UISprite sprite = Get<UISprite>("ButtonGames");
		// Each check falls 0.02 s past a whole second, between swaps: plain, then with the plus,
		// then plain again.
		Wait(1.02f);
		Assert.Equal("moreGames", sprite.spriteName);
		Wait(1);
		Assert.Equal("moreGames+", sprite.spriteName);
		Wait(1);
		Assert.Equal("moreGames", sprite.spriteName);
	}
}
