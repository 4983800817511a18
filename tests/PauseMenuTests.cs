/*
 * Drives the in-race pause menu through touches on HUD areas, keys, gamepad buttons and named
 * taps. The tests check the game state, time scale, panels, popups, stored settings, HUD positions
 * and the scene that each exit loads. AssertPaused ties four signs together, so a pause counts
 * only when the game state is paused, Time.timeScale is 0 and both pause panels are active. Many
 * steps wait "frames 20" after a popup opens, which outlasts the input block that PopupTests
 * measure. Dragged HUD positions are read back through PlayerPrefsExtX under the CONST keys.
 */
using UnityEngine;
using Xunit;

public class PauseMenuTests : GameTest
{
	private static string TouchAt(Vector3 point)
	{
		// Coordinates are cut to whole pixels, and the command always uses finger 0.
		return "touch 0 " + (int)point.x + " " + (int)point.y;
	}

	private static void AssertPaused(bool paused)
	{
		// Running pairs with timeScale 1 and paused with 0; both panels must be active in the
		// hierarchy only while paused.
		Assert.Equal(paused ? GameState.GamePaused : GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused, Host.Find("UIPauseRoot").activeInHierarchy);
		Assert.Equal(paused, Host.Find("UIGameOptionsPanel").activeInHierarchy);
	}

	private static UIButton.CONTROL_STATE State(string button)
	{
		// OVER marks the button that keys or the gamepad have highlighted, and NORMAL marks one
		// that is not highlighted.
		return Get<UIButton>(button).controlState;
	}

	[Fact]
	public void PauseAreaPauseKeyAndBackStopTheRaceAndResumeIt()
	{
		StartRace("race");
		// The left background area pauses on touch and release, with one frame after each.
		Do(TouchAt(ScreenPoint("HUD_LEFT_BG")), "frames 1", "release 0", "frames 1");
		AssertPaused(true);
		Do("tap UI5ResumeGameBtn", "frames 1");
		AssertPaused(false);
		// P and Escape each toggle between paused and running.
		Do("press P");
		AssertPaused(true);
		Do("press P");
		AssertPaused(false);
		Do("press Escape");
		AssertPaused(true);
		Do("press Escape");
		AssertPaused(false);
	}

	[Fact]
	public void UnderAPopupBackClosesOnlyThePopupWhileThePauseKeyResumesAndClosesIt()
	{
		StartRace("race");
		// The exit button opens a confirmation popup; after its 20-frame block, Escape closes only
		// the popup and the race stays paused.
		Do("press P", "tap UI2ExitRaceBtn", "frames 20", "press Escape");
		Assert.False(PopUpController.INSTANCE.IsPopupActive());
		AssertPaused(true);

		// P with the popup open closes it and resumes the race in one step.
		Do("tap UI2ExitRaceBtn", "frames 20", "press P");
		Assert.False(PopUpController.INSTANCE.IsPopupActive());
		AssertPaused(false);
	}

	[Fact]
	public void OnlineMultiplayerHasNoPauseAreaAndLocalAsksTheConnection()
	{
		// Online multiplayer hides HUD_PAUSE_BG, and a touch on the left area neither pauses nor
		// sends a pause request.
		StartRace("multiplayer");
		Do(TouchAt(ScreenPoint("HUD_LEFT_BG")), "frames 2", "release 0", "frames 1");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Assert.True(Get<UIButton>("HUD_PAUSE_BG").IsHidden());
		Assert.Equal(0, ConnectionManager.INSTANCE.PauseRequests);

		// The host's set command switches the matchmaking type, and the next StartRace loads a new
		// race under it.
		Do("set CONST.MM_TYPE local");
		StartRace("multiplayer");
		Do(TouchAt(ScreenPoint("HUD_LEFT_BG")), "frames 1", "release 0", "frames 1");
		AssertPaused(true);
		// In local multiplayer, a pause also goes to ConnectionManager, which must have counted at
		// least one request.
		Assert.True(ConnectionManager.INSTANCE.PauseRequests > 0);
	}

	[Fact]
	public void SettingsAreStoredAndAppliedToHudCarAndCamera()
	{
		StartRace("race");
		// One tap steps the camera from the default to High, and one tap steps sensitivity to
		// high, which puts the car's steerSensitivity at 1.2.
		Do("press P", "tap UI3MainSettingsBtn", "frames 1", "tap UI2CameraBtn", "tap UI4SteerSensitivityBtn");
		Assert.Equal(eCameraMode.High, GAME_SETTINGS.CameraMode);
		Assert.Equal(8f, Get<CameraFollow>("RaceCamera").distance);
		Assert.Equal(eSensitivitySettings.high, GAME_SETTINGS.SensitivitySettings);
		Assert.Equal(1.2f, Get<carController>("PlayerCar").steerSensitivity, 3);
		// The output must hold the logged event that names the new camera mode.
		Assert.Contains("Flurry logEvent: InGameMainSettings {CameraMode=High}", TakeOutput());

		// Each adjust-controls button steps its setting once: throttle style A to B, opacity to
		// 0.2 alpha and layout to left.
		Do("tap UI5MSConfirmBtn", "tap UI4AdjustControlsBtn", "frames 1", "tap UI2ThrottleStyleBtn", "tap UI3SetOpacityBtn", "tap UI4LayoutBtn");
		Assert.Equal(eThrottleStyle.style_b, GAME_SETTINGS.ThrottleStyle);
		Assert.False(Get<UIProgressBar>("THROTTLEBAR_B").IsHidden());
		Assert.True(Get<UIProgressBar>("THROTTLEBAR_A").IsHidden());
		Assert.Equal(0.2f, Get<UIStateToggleBtn>("EBRAKE").color.a, 3);
		Assert.Equal(eHUDLayout.layout_left, GAME_SETTINGS.HUDLayout);
		// The left layout mirrors the handbrake: localScale.x becomes -1 and its x goes from
		// -15.26 (the default restored in the drag test) to 15.26.
		Assert.Equal(-1f, Host.Find("HUD_EBRAKE").transform.localScale.x);
		Assert.Equal(15.26f, Host.Find("HUD_EBRAKE").transform.position.x, 2);

		// Without a gamepad, control type and steering change by touch too.
		Do("tap UI5ACConfirmBtn", "tap UI3MainSettingsBtn", "frames 1", "tap UI1ControlsBtn", "tap UI3SteeringBtn");
		// The controls button steps throttle to pedal, so GASPEDAL shows and bar B hides; the
		// steering button steps accelerometer to virtual_wheel, which turns accelerometerSteering
		// off.
		Assert.Equal(eControlType.pedal, GAME_SETTINGS.ControlType);
		Assert.False(Get<UIStateToggleBtn>("GASPEDAL").IsHidden());
		Assert.True(Get<UIProgressBar>("THROTTLEBAR_B").IsHidden());
		Assert.Equal(eSteeringType.virtual_wheel, GAME_SETTINGS.SteeringType);
		Assert.False(Get<carController>("PlayerCar").accelerometerSteering);

		// Paused by key, the buttons take a click that reaches them before the game sees a touch.
		Do("tap UI5MSConfirmBtn", "tap UI5ResumeGameBtn", "frames 1", "press P");
		// PRESS then TAP go straight to each button: main settings opens, and the controls button
		// steps pedal back to throttle, which shows that both clicks got through.
		foreach (string button in new string[] { "UI3MainSettingsBtn", "UI1ControlsBtn" })
		{
			Get<UIButton>(button).OnInput(POINTER_INFO.INPUT_EVENT.PRESS);
			Get<UIButton>(button).OnInput(POINTER_INFO.INPUT_EVENT.TAP);
		}
		Assert.Equal(eControlType.throttle, GAME_SETTINGS.ControlType);
	}

	[Fact]
	public void WithAGamepadControlTypeAndSteeringAreLockedButCameraModeSteps()
	{
		StartRace("race");
		// Button 7 opens the menu, two DownArrows move from UI1MainMenuBtn to the third button,
		// and button 0 opens main settings with UI1ControlsBtn highlighted.
		Do("gamepad on", "press JoystickButton7", "press DownArrow", "press DownArrow", "press JoystickButton0");
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UI1ControlsBtn"));
		// Clears the output, so only the sounds from the presses below are counted.
		TakeOutput();

		// Button 0 is pressed on controls, then on steering, then on camera: the first two stay
		// locked and the third steps to High.
		Do("press JoystickButton0", "press DownArrow", "press JoystickButton0", "press DownArrow", "press JoystickButton0");
		string output = TakeOutput();
		Assert.Equal(eControlType.throttle, GAME_SETTINGS.ControlType);
		Assert.Equal(eSteeringType.accelerometer, GAME_SETTINGS.SteeringType);
		Assert.Equal(eCameraMode.High, GAME_SETTINGS.CameraMode);
		// Split gives one part more than the number of matches, so 3 parts means exactly two
		// locked sounds, one for each locked button.
		Assert.Equal(3, output.Split("UISound: LOCKED_UPGRADE").Length);

		// Back leaves the settings first, then resumes.
		Do("press JoystickButton1");
		AssertPaused(true);
		Do("press JoystickButton1");
		AssertPaused(false);
	}

	[Fact]
	public void ADraggedControlIsSavedAndAnswersAtItsNewPlaceUntilReset()
	{
		StartRace("race");
		// Read before the pause, while the handbrake is at its default place.
		Vector3 brake = ScreenPoint("HUD_EBRAKE");
		Do("press P", "tap UI4AdjustControlsBtn", "frames 1", "tap UI1ChangePositionBtn");
		Assert.True(UIEditModeHandler.INSTANCE.uiEditState);
		// Dragging from the handbrake's centre to pixel (200, 96) stores (-8.33, -6) as its new
		// position.
		Do(TouchAt(brake), "frames 1", "touch 0 200 96", "frames 1", "release 0", "frames 1");
		Vector3 saved = PlayerPrefsExtX.GetVector3(CONST.KEY_EBREAK_BUTTON);
		Assert.Equal(-8.33f, saved.x, 2);
		Assert.Equal(-6f, saved.y, 2);

		// Confirming the position panel ends edit mode.
		Do("tap UI2CPConfirmBtn");
		Assert.False(UIEditModeHandler.INSTANCE.uiEditState);
		// After resuming, a touch at (200, 96) brakes, so the control answers where it was
		// dropped.
		Do("tap UI5ACConfirmBtn", "tap UI5ResumeGameBtn", "frames 1", "touch 0 200 96", "frames 2");
		Assert.True(Get<carController>("PlayerCar").brakeInput);

		// Reset to default puts x back to -15.26, both in storage and on screen.
		Do("release 0", "frames 2", "press P", "tap UI4AdjustControlsBtn", "frames 1", "tap UI1ChangePositionBtn", "tap UI1ResetToDefaultBtn");
		Assert.Equal(-15.26f, PlayerPrefsExtX.GetVector3(CONST.KEY_EBREAK_BUTTON).x, 2);
		Assert.Equal(-15.26f, Host.Find("HUD_EBRAKE").transform.position.x, 2);
	}

	[Fact]
	public void LeftHandedTheRightCornerPausesAndResetAndDragFollowTheSettings()
	{
		GAME_SETTINGS.SteeringType = eSteeringType.virtual_wheel;
		GAME_SETTINGS.HUDLayout = eHUDLayout.layout_left;
		StartRace("race");
		// With the left layout, the left area no longer pauses and the right corner does.
		Do(TouchAt(ScreenPoint("HUD_LEFT_BG")), "frames 2", "release 0", "frames 1");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Do(TouchAt(ScreenPoint("HUD_RIGHT_BG")), "frames 1", "release 0", "frames 1");
		AssertPaused(true);

		// Reset under these settings puts each control at its left-layout default in local x:
		// handbrake -8.5, wheel 11, bar A -15.17.
		Do("tap UI4AdjustControlsBtn", "frames 1", "tap UI1ChangePositionBtn", "tap UI1ResetToDefaultBtn");
		Assert.Equal(-8.5f, Host.Find("HUD_EBRAKE").transform.localPosition.x, 2);
		Assert.Equal(11f, Host.Find("HUD_STEERING").transform.localPosition.x, 2);
		Assert.Equal(-15.17f, Host.Find("HUD_THROTTLEBAR_A").transform.localPosition.x, 2);

		// The throttle bar takes the other style's bar with it.
		Do(TouchAt(ScreenPoint("HUD_THROTTLEBAR_A")), "frames 1", "touch 0 300 240", "frames 1", "release 0", "frames 1");
		// Dragging bar A to (300, 240) stores -4.17 under both bars' keys.
		Assert.Equal(-4.17f, PlayerPrefsExtX.GetVector3(CONST.KEY_THROTTLEA_BUTTON).x, 2);
		Assert.Equal(-4.17f, PlayerPrefsExtX.GetVector3(CONST.KEY_THROTTLEB_BUTTON).x, 2);
	}

	[Fact]
	public void ExitingPracticeRecordsTheScoreAndShowsTheResults()
	{
		StartRace("practice");
		Do("press P", "tap UI2ExitRaceBtn", "frames 20");
		Assert.Contains("UITextBody: DO YOU WANT TO EXIT THE RACE?", ShowScreen());
		// UIRightBtn confirms the exit; the practice score is sent, the results scene loads and
		// the time scale is back to 1.
		Do("tap UIRightBtn", "frames 2");
		Assert.Contains("UpdateScore practice_end", TakeOutput());
		Assert.Equal("race_results", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	private string Exit(string playMode, string button)
	{
		// Each call loads a new race of that mode, confirms with UIRightBtn after the popup's
		// input block and returns the scene that then loaded.
		StartRace(playMode);
		Do("press P", "tap " + button, "frames 20", "tap UIRightBtn", "frames 2");
		Assert.Equal(1f, Time.timeScale);
		return Application.loadedLevelName;
	}

	[Fact]
	public void ExitAndMainMenuGoWhereThePlayModeAndTheBuildSay()
	{
		// Lite build, with the tutorial marked as opened from the garage.
		CONST.APP_TYPE = eAppType.lite;
		CONST.TUTORIAL_LOADED_BY = "garage";
		// In the lite build both exits go through "upgrade", and NEXT_LOADING holds the scene
		// after it: select_course after exit, main_menu after the main menu button.
		Assert.Equal("upgrade", Exit("race", "UI2ExitRaceBtn"));
		Assert.Equal("select_course", CONST.NEXT_LOADING);
		// Read after a lite exit; the null check makes a missing ad system fail the final assert
		// instead of throwing here.
		bool bannerShown = RRAdSystem.INSTANCE != null && RRAdSystem.INSTANCE.IsBannerShown;
		Assert.Equal("upgrade", Exit("race", "UI1MainMenuBtn"));
		Assert.Equal("main_menu", CONST.NEXT_LOADING);
		// Leaving the tutorial goes to TUTORIAL_LOADED_BY.
		Assert.Equal("garage", Exit("tutorial", "UI2ExitRaceBtn"));

		CONST.APP_TYPE = eAppType.full;
		// In the full build the main menu button loads main_menu, and exit loads the scene that
		// matches the play mode.
		Assert.Equal("main_menu", Exit("tournament", "UI1MainMenuBtn"));
		Assert.Equal("select_course", Exit("race", "UI2ExitRaceBtn"));
		Assert.Equal("multiplayer", Exit("multiplayer", "UI2ExitRaceBtn"));
		Assert.Equal("drift_battle", Exit("tournament", "UI2ExitRaceBtn"));
		Assert.True(bannerShown);
	}

	[Fact]
	public void AGamepadMovesSelectsAndGoesBackInThePauseMenuAndItsPopup()
	{
		StartRace("race");
		Do("gamepad on", "press JoystickButton7");
		// Opening the menu by gamepad highlights the first button.
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UI1MainMenuBtn"));
		Do("press DownArrow");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("UI1MainMenuBtn"));
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UI2ExitRaceBtn"));

		// Button 0 selects the exit button; the popup opens with UILeftBtn highlighted.
		Do("press JoystickButton0");
		Assert.True(PopUpController.INSTANCE.IsPopupActive());
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UILeftBtn"));
		Do("press RightArrow");
		Assert.Equal(UIButton.CONTROL_STATE.NORMAL, State("UILeftBtn"));
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UIRightBtn"));
		Do("press LeftArrow");
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UILeftBtn"));

		// Back closes only the popup, and the highlight returns to the exit button.
		Do("press JoystickButton1");
		Assert.False(PopUpController.INSTANCE.IsPopupActive());
		AssertPaused(true);
		Assert.Equal(UIButton.CONTROL_STATE.OVER, State("UI2ExitRaceBtn"));
		// Down to settings, open it, back out; exactly one screen line may end in " OVER", so only
		// one button stays highlighted.
		Do("press DownArrow", "press JoystickButton0", "press JoystickButton1");
		Assert.Single(ShowScreen().Split('\n'), line => line.TrimEnd().EndsWith(" OVER"));
		// A second back from the menu resumes.
		Do("press JoystickButton1");
		AssertPaused(false);
	}

	[Fact]
	public void RaceMessagesAngleMeterAndDamageShowOnTheHud()
	{
		StartRace("race");
		SpriteText text = Get<SpriteText>("HUD_TEXT_DRIFT");
		// Each message sent to _Race replaces the drift text.
		Do("send _Race OnCollision");
		Assert.Equal("POINTS LOST", text.Text);
		Do("send _Race OnWrongWay true");
		Assert.Equal("WRONG WAY!", text.Text);
		Assert.False(text.IsHidden());
		// WrongWay false hides the text; OffTrack shows it again.
		Do("send _Race OnWrongWay false");
		Assert.True(text.IsHidden());
		Do("send _Race OnOffTrack");
		Assert.Equal("OFF TRACK!", text.Text);
		Assert.False(text.IsHidden());
		Do("send _Race OnTimeUp");
		Assert.Equal("TIME'S UP!", text.Text);
		Do("send _Race OnGameFinished");
		Assert.Equal("RACE FINISHED", text.Text);

		// The indicator turns by the given angle, and the needle's collider must be off.
		Do("send _Race UpdateAngleMeter 30.0");
		Assert.Equal(30f, Host.Find("HUD_CARANGLE_INDICATOR").transform.localEulerAngles.z, 3);
		Assert.False(Get<Collider>("CARANGLE_NEEDLE").enabled);

		// Damage runs 0 to 100 and the bar 0 to 1.
		HUDController.GetInstance().Damage.OnCollision(42f);
		// 42 damage gives 42 / 100 = 0.42.
		Assert.Equal(0.42f, Get<UIProgressBar>("HUD_DAMAGEBAR").Value, 3);
		HUDController.GetInstance().Damage.OnCollision(150f);
		// 150 is past 100, and the bar stops at 1.
		Assert.Equal(1f, Get<UIProgressBar>("HUD_DAMAGEBAR").Value, 3);
	}
}
