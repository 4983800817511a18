/*
 * Loads the intro and checks the first-run globals it sets, the device id it stores, the move to
 * the main menu and the cached result of a refused licence check.
 */
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void IntroSetsGlobalsChecksTheLicenceAndLoadsTheMainMenu()
	{
		Do("load intro", "frames 3");

		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal(UIType.UIAndroidClassic, CONST.GAME_UI);
		Assert.Equal(1, CONST.APP_RUN_COUNT);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString(CONST.KEY_UUID));
		// The licence server refuses, and the answer is cached.
		Assert.Contains("Starting License checking", TakeOutput());
		Assert.Equal(eLicenseState.LVL_NOT_LICENSED, GameUtil.CacheLicense());
	}
}
