/*
 * Loads race scenes through scripted commands and checks, at set times after the load, what the
 * HUD shows, which game state is current and how many low-time beeps were logged. Shown returns a
 * text only while its object is active and the text is not hidden, so Assert.Null means nothing is
 * on screen. Exists searches the scene objects by name. Beeps counts log lines, and each call
 * takes the output gathered since the previous take.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// The text a player sees on that object, or null when it is not on screen.
	/// </summary>
	private static string Shown(string name)
	{
		GameObject go = Host.Find(name);
		SpriteText text = go.GetComponent<SpriteText>();
		// Either an inactive object or a hidden text gives null rather than the stale text.
		return go.activeInHierarchy && !text.IsHidden() ? text.Text : null;
	}

	private static bool Exists(string name)
	{
		return PlayerLoop.SceneObjects().Exists(go => go.name == name);
	}

	private int Beeps()
	{
		// TakeOutput empties the log, so this is a count per interval and not a running total. In
		// the clock test the counts 0, 1, 8 and 1 add up to the ten warning beeps.
		return Regex.Matches(TakeOutput(), "AudioSource plays: RuningOutOfTime").Count;
	}

	[Fact]
	public void RaceLoadsTheHudShowsTheCinematicCountsDownAndRuns()
	{
		// At 1 s the cinematic is still up and the game waits. At 3.5 s it is gone and the
		// countdown shows 3.
		Do("load race race", "wait 1");

		Assert.True(HUDController.GetInstance().isInit);
		Assert.False(Host.Find("UI5ResumeGameBtn").activeInHierarchy);
		Assert.True(Exists("UIPopupPanel"));
		Assert.True(Host.Find("HUD_CINEMATIC").activeInHierarchy);
		Assert.Equal(GameState.GameWaiting, GameController.GetInstance().GameCurrentState);

		Do("wait 2.5");
		Assert.False(Exists("HUD_CINEMATIC"));
		Assert.Equal("3", Shown("HUD_TEXT_DRIFT"));
		Assert.True(Exists("countDownPrefab(Clone)"));
		Assert.Equal("02:00", Shown("TEXT_TIMER"));
		// The countdown steps every 2 s: 2 at 5.5 s, 1 at 7.5 s and GO! at 9.5 s. By 11.5 s the
		// race runs.
		Do("wait 2");
		Assert.Equal("2", Shown("HUD_TEXT_DRIFT"));
		Do("wait 2");
		Assert.Equal("1", Shown("HUD_TEXT_DRIFT"));
		Do("wait 2");
		Assert.Equal("GO!", Shown("HUD_TEXT_DRIFT"));
		Assert.True(Exists("goPrefab(Clone)"));
		Assert.Equal(GameState.GameCountDown, GameController.GetInstance().GameCurrentState);

		Do("wait 2");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Assert.Null(Shown("HUD_TEXT_DRIFT"));
		Assert.Equal("01:59", Shown("TEXT_TIMER"));
		Assert.Equal("LAP 1/3", Shown("TEXT_LAP_COUNT"));
		Assert.Equal("OPPONENT", Shown("TEXT_OPPONENT"));
		Assert.Equal("kph", Get<UIStateToggleBtn>("HUD_MPH_KPH").StateName);

		// The message to the timer object lengthens the clock, and the HUD shows the new time one
		// frame later.
		Do("send TEXT_TIMER extendTime", "frames 1");
		Assert.Equal("02:02", Shown("TEXT_TIMER"));
	}

	[Fact]
	public void ClockStartsFromThePlayModesRaceTime()
	{
		// The modes differ. Tutorial still starts at 02:00 although RACE_TIME is 60, multiplayer
		// starts at 01:30, and race with DRIFT_TYPE2 shows 00:00. The unit chosen before the load
		// appears on the toggle.
		CONST.RACE_TIME = 60.0f;
		GAME_SETTINGS.UnitType = eSpeedUnit.mph;
		Do("load race tutorial", "wait 3");
		Assert.Equal("02:00", Shown("TEXT_TIMER"));
		Assert.Null(Shown("TEXT_LAP_COUNT"));
		Assert.Equal("mph", Get<UIStateToggleBtn>("HUD_MPH_KPH").StateName);

		Do("load race multiplayer", "wait 3");
		Assert.Equal("01:30", Shown("TEXT_TIMER"));

		PlayerPrefs.SetString(CONST.KEY_DRIFT_TYPE, CONST.DRIFT_TYPE2);
		Do("load race race", "wait 3");
		Assert.Equal("00:00", Shown("TEXT_TIMER"));

		// Practice has no clock: nothing shows and the race never times out.
		StartRace("practice");
		Assert.Null(Shown("TEXT_TIMER"));
		Assert.Null(Shown("TEXT_LAP_COUNT"));
		Do("wait 300");
		Assert.Equal(0, Beeps());
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
	}

	[Fact]
	public void OpponentTextsNeedAnAiCarExceptInMultiplayerAndTournament()
	{
		foreach (string mode in new string[] { "race", "tournament", "multiplayer" })
		{
			Do("load race " + mode);
			// The opponent becomes remote before the HUD settles, so no AI car is driving. Race
			// then hides both opponent texts, while tournament and multiplayer show them with a
			// score of 0.
			Get<carController>("OpponentCar").driver = eCarDriver.remote;
			Do("wait 3");
			Assert.Equal(mode == "race" ? null : "OPPONENT", Shown("TEXT_OPPONENT"));
			Assert.Equal(mode == "race" ? null : "0", Shown("TEXT_TOTAL_SCORE_OPPONENT"));
		}
	}

	[Fact]
	public void ClockRunsAtHalfSpeedThenTenBeepsThenTimeIsUp()
	{
		// The race runs from about 10.6 s after the load.
		StartRace("race");
		Do("wait 20");
		Assert.Equal("01:49", Shown("TEXT_TIMER"));

		// 10 s are left 220 s into the race (230.7 s after the load); a beep every 2 s, time up after
		// the tenth. The checks fall between the beeps.
		Do("wait 198");
		// At 00:10 no beep has sounded yet. The next 1.7 s holds the first beep.
		Assert.Equal("00:10", Shown("TEXT_TIMER"));
		Assert.Equal(0, Beeps());
		Do("wait 1.7");
		Assert.Equal(1, Beeps());
		Do("wait 16");
		Assert.Equal(8, Beeps());
		// After ten beeps in all, the race is still running until the following wait.
		Do("wait 2");
		Assert.Equal(1, Beeps());
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
		Do("wait 2");
		Assert.Equal(0, Beeps());
		Assert.Equal(GameState.GameFinished, GameController.GetInstance().GameCurrentState);
		Assert.Equal("TIME'S UP!", Shown("HUD_TEXT_DRIFT"));
		Assert.Equal("00:00", Shown("TEXT_TIMER"));

		// A race started again on the same clock warns and times up again; started again during
		// the warning, the old beeps stop.
		GameController.GetInstance().SendMessage("OnGameStart", new GameEvent(GameEvent.START_GAME));
		Do("wait 225");
		Assert.Equal(3, Beeps());
		GameController.GetInstance().SendMessage("OnGameStart", new GameEvent(GameEvent.START_GAME));
		// A restart during the warning stops the pending beeps, and 30 s pass with no beep and no
		// error. The full 240 s after that restart (30 + 210) gives ten beeps again and then time
		// up.
		Do("wait 30");
		string output = TakeOutput();
		Assert.DoesNotContain("RuningOutOfTime", output);
		Assert.DoesNotContain("Error", output);
		Do("wait 210");
		Assert.Equal(10, Beeps());
		Assert.Equal(GameState.GameFinished, GameController.GetInstance().GameCurrentState);
	}

	[Fact]
	public void TutorialTimeUpShowsTheTrainingPopupThenGoesBack()
	{
		// The popup's close button goes back to the scene named here.
		CONST.TUTORIAL_LOADED_BY = "select_course";
		StartRace("tutorial");
		Do("wait 240");

		Assert.Equal(GameState.GameFinished, GameController.GetInstance().GameCurrentState);
		Assert.True(PopUpController.INSTANCE.IsPopupActive());
		Assert.Equal("TRAINING OVER", Shown("UITextTitle"));
		Assert.Equal("track_1", Application.loadedLevelName);

		// Closing the training popup leaves track_1 for the scene stored in TUTORIAL_LOADED_BY.
		Do("frames 20", "tap UICloseBtn", "frames 2");
		Assert.Equal("select_course", Application.loadedLevelName);
	}
}
