using UnityEngine;
using Xunit;

public class SplashTests : GameTest
{
	[Fact]
	public void FirstBootWritesDefaultsAndTheRefusedLicenceShowsThePiracyPanel()
	{
		Start("SplashScreen");
		Assert.Equal(52000, PlayerPrefs.GetInt("money"));
		Wait(30);
		Assert.True(Get<TweenAlpha>("PanelPiracy").shown);
		Assert.Equal("SplashScreen", Application.loadedLevelName);
	}
}
