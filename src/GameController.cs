using UnityEngine;

/// <summary>
/// Runs the race through the GameState values. It sits on one object with HUDController, so the
/// OnGameStart, OnGamePause, OnGameResume and OnGameEnd messages reach both.
/// </summary>
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Seconds the cinematic view shows before the countdown.
	/// </summary>
	public float cinematicTime = 2.0f;

	public GameState GameCurrentState = GameState.GameInactive;

	private static GameController instance = null;

	private carController m_player;
	private carController m_ai;
	private int m_score = 0;
	private bool m_resumeRequested = false;

	public static GameController GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		GameCurrentState = GameState.GameIntro;
	}

	void OnEnable()
	{
		GameNotification.scoreUpdate += OnScoreUpdate;
	}

	void OnDisable()
	{
		GameNotification.scoreUpdate -= OnScoreUpdate;
	}

	void Start()
	{
		foreach (Object obj in FindObjectsOfType(typeof(carController)))
		{
			carController car = (carController)obj;
			if (car.driver == eCarDriver.player)
				m_player = car;
			else if (car.driver == eCarDriver.ai)
				m_ai = car;
		}
	}

	void Update()
	{
		// The race starts once the HUD has loaded, after the cinematic.
		if (GameCurrentState == GameState.GameIntro && HUDController.GetInstance() && HUDController.GetInstance().isInit)
		{
			GameCurrentState = GameState.GameWaiting;
			Invoke("StartCountDown", cinematicTime);
		}

		// A resume takes effect on the next frame, after every back handler has seen the paused
		// state.
		if (m_resumeRequested)
		{
			m_resumeRequested = false;
			if (GameCurrentState == GameState.GamePaused)
				GameCurrentState = GameState.GameRunning;
		}
	}

	private void StartCountDown()
	{
		GameCurrentState = GameState.GameCountDown;
		HUDController.GetInstance().ShowHUD();
		HUDController.GetInstance().StartCountDown();
	}

	public carController GetPlayer()
	{
		return m_player;
	}

	public carController GetAI()
	{
		return m_ai;
	}

	private void OnGameStart(DMEvent evt)
	{
		GameCurrentState = GameState.GameRunning;
		HUDController.GetInstance().Timer.setupTimer();
	}

	private void OnGamePause(DMEvent evt)
	{
		GameCurrentState = GameState.GamePaused;
		Time.timeScale = 0.0f;
	}

	private void OnGameResume(DMEvent evt)
	{
		Time.timeScale = 1.0f;
		m_resumeRequested = true;
	}

	private void OnGameEnd(DMEvent evt)
	{
		GameCurrentState = GameState.GameFinished;
		HUDController.GetInstance().Timer.stopTime();

		if (evt.type == GameEvent.GAME_TIME_UP)
			HUDController.GetInstance().OnTimeUp();
		else
			HUDController.GetInstance().OnGameFinished();
	}

	public void SendPauseRequest()
	{
		ConnectionManager.INSTANCE.SendPauseRequest();
	}

	public void SendResumeRequest()
	{
		ConnectionManager.INSTANCE.SendResumeRequest();
	}

	/// <summary>
	/// Stops what the race has pending before its level is left.
	/// </summary>
	public void CleanUpLevel()
	{
		CancelInvoke();
		if (HUDController.GetInstance() && HUDController.GetInstance().Timer)
		{
			HUDController.GetInstance().Timer.stopTime();
			HUDController.GetInstance().Timer.cleanupTimer();
		}
	}

	private void OnScoreUpdate(int score)
	{
		m_score += score;
	}

	/// <summary>
	/// Records the race result: the score and the race time.
	/// </summary>
	public void UpdateScore(string reason)
	{
		float raceTime = HUDController.GetInstance().Timer.raceTime();
		PlayerPrefs.SetInt(CONST.KEY_LAST_SCORE, m_score);
		PlayerPrefs.SetFloat(CONST.KEY_LAST_RACE_TIME, raceTime);
		Debug.Log("UpdateScore " + reason + ": score " + m_score + ", time " + raceTime);
	}

	/// <summary>
	/// Ends the tutorial and goes back to the level that loaded it.
	/// </summary>
	public void CloseTutorial()
	{
		GameCurrentState = GameState.GameEnding;
		CleanUpLevel();
		StartCoroutine(LevelLoading.INSTANCE.LoadLevelByName(CONST.TUTORIAL_LOADED_BY));
	}
}
