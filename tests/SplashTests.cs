/*
 * Runs the SplashScreen scene from empty or seeded prefs and follows its timed sequence:
 * first-boot defaults, the intro panels and sound, capture of the native resolution, the graphics
 * memory check and the piracy panel. After these the scene never moves on.
 */
using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void FirstBootWritesDefaultsAndTheRefusedLicenceShowsThePiracyPanel()
	{
		Start("SplashScreen", () => { Screen.width = 800; Screen.height = 480; });
		Assert.Equal(52000, PlayerPrefs.GetInt("money"));
		Assert.Equal("a", PlayerPrefs.GetString("license"));
		Assert.Equal(-1, PlayerPrefs.GetInt("truck"));
		Wait(1.1f);
		Assert.True(Get<AudioSource>("PulsarSound").isPlaying);
		Assert.True(Get<TweenScale>("PanelPulsar").shown);
		Wait(18.9f);
		Assert.False(Get<TweenAlpha>("PanelGTS").shown);
		Assert.True(Get<TweenAlpha>("PanelDisclaimer").shown);
		// nativeWidth and nativeHeight are copied from the screen size between 25.9 s and 26.1 s.
		Wait(5.9f);
		Assert.False(PlayerPrefs.HasKey("nativeWidth"));
		Wait(0.2f);
		Assert.Equal(800, PlayerPrefs.GetInt("nativeWidth"));
		Assert.Equal(480, PlayerPrefs.GetInt("nativeHeight"));
		Assert.False(Get<TweenAlpha>("PanelPiracy").shown);
		Wait(4);
		Assert.True(Get<TweenAlpha>("PanelPiracy").shown);
		Assert.Equal("Hi", PlayerPrefs.GetString("textures"));
		Wait(60);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(true, 74)]
	[InlineData(true, 75)]
	[InlineData(false, 74)]
	public void LaterBootDropsKeyboardAndLowGraphicsMemoryLowersTheTextures(bool later, int memory)
	{
		Start("SplashScreen", () =>
		{
			SystemInfo.graphicsMemorySize = memory;
			if (later)
			{
				// Any notFirstBoot key, even 0, marks a later boot: isKeyboard is removed and the
				// 52000 starting money is not written.
				PlayerPrefs.SetInt("notFirstBoot", 0);
				PlayerPrefs.SetInt("isKeyboard", 1);
				PlayerPrefs.SetString("textures", "Hi");
			}
		});
		Assert.False(PlayerPrefs.HasKey("isKeyboard"));
		Assert.Equal(later ? 0 : 52000, PlayerPrefs.GetInt("money"));
		Wait(30);
		// Memory of 74 is below 75, so it gives Lo textures, quality level 0 and the low memory
		// panel; 75 keeps Hi and quality 5.
		bool low = memory < 75;
		Assert.Equal(low ? "Lo" : "Hi", PlayerPrefs.GetString("textures"));
		Assert.Equal(low ? 0 : 5, QualitySettings.GetQualityLevel());
		Assert.Equal(low, Get<TweenAlpha>("PanelLowMem").shown);
		Assert.True(Get<TweenAlpha>("PanelPiracy").shown);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}

	[Fact]
	public void RetryRunsTheRefusedCheckAgain()
	{
		Start("SplashScreen");
		Wait(30);
		TweenAlpha panel = Get<TweenAlpha>("PanelPiracy");
		panel.shown = false;
		// Releasing the button does not rerun the check; a press shows the hidden panel again
		// within 0.02 s.
		Run("release ButtonRetry");
		Wait(1);
		Assert.False(panel.shown);
		Run("press ButtonRetry");
		Wait(0.02f);
		Assert.True(panel.shown);
		Wait(10);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}
}
