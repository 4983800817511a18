/*
 * Drives an on-screen race clock shown in a SpriteText. Start picks the down time from the play
 * mode. doUpdate, called by other code, moves a counter by scaled frame time and refreshes the
 * text. When ten or fewer units remain in a running game, it spawns a warning sound, beeps ten
 * times two seconds apart, then ends the game with a time-up event. setupTimer or resetTime must
 * run before counting, to load downTime, clear an old warning and start the timer.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    private int timerUpdateFreq = 20;
    /// <summary>
    /// Counter units per real second: at 0.5, a downTime of 120 lasts 240 real seconds.
    /// </summary>
    private float timeScaleFactor = 0.5f;
    private bool isDownCounter = true;

    /// <summary>
    /// Start overwrites this in every mode but practice, so an inspector value only lasts in
    /// practice.
    /// </summary>
    public float downTime = 120.0f;

    private int currentTimerUpdate;
	private float timeCounter;
	private bool isTimerRunning;
	private float currentTime;
	private AudioSource timeOut;
    private int timeOutCount;

    private SpriteText timeText;
    private int lastSeconds = -1;

    public void Start()
    {
        timeText = gameObject.GetComponent<SpriteText>();

        if(GameManager.Instance.PlayMode == ePlayMode.playmode_practice)
        {
            timeText.Hide(true);
        }
        else
        {
            // Multiplayer sets the shared CONST.RACE_TIME, from the cheat value 100 or from the
            // connection's race time, before downTime copies it.
            if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
            {
                if (CHEATS.s_forcePlayMode == ePlayMode.playmode_multiplayer)
                {
                    CONST.RACE_TIME = 100.0f;
                }
                else
                {
                    CONST.RACE_TIME = ConnectionManager.INSTANCE.RaceTime;
                    ConnectionManager.INSTANCE.Log("Time: " + CONST.RACE_TIME);
                }
            }

            downTime = CONST.RACE_TIME;
            if (GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial)
            {
                downTime = 120.0f;
            }

            string drifttype = PlayerPrefsExt.GetString(CONST.KEY_DRIFT_TYPE, CONST.DEFAULT_DRIFT_TYPE);
            if (drifttype == CONST.DRIFT_TYPE2)
            {
                timeText.Text = "00:00";
            }
            else
            {
                currentTime = downTime;
                UpdateFormattedTime();
            }
        }
    }

	public void doUpdate()
	{
		if(!isTimerRunning) return;
		
		if(isTimerRunning)
		{
	        if (isDownCounter)
	        {
	            timeCounter -= (Time.deltaTime * timeScaleFactor);
	        }
	        else
	        {
	            timeCounter += (Time.deltaTime * timeScaleFactor);
			}
		}
		
		currentTime = timeCounter;
        ++currentTimerUpdate;
        // currentTimerUpdate is only ever incremented, so the first 19 calls skip this block and
        // every call from the 20th on runs it.
        if (currentTimerUpdate >= timerUpdateFreq)
        {
            if (currentTime >= 0)
            {
                // timeOut stays set once the warning starts, so the warning starts only once until
                // setupTimer or resetTime clears it.
                if (currentTime <= 10.0f  &&  timeOut == null  &&  GameController.GetInstance().GameCurrentState == GameState.GameRunning)
                {
                    timeOutCount = 10;

                    GameObject obj = Instantiate(Resources.Load("Prefabs/UI/RuningOutOfTime")) as GameObject;
                    timeOut = (AudioSource)obj.GetComponent("AudioSource");
                    PlayTimeOut();
                }
				
                UpdateFormattedTime();
            }
        }
	}
	
	/// <summary>
	/// Takes the counter from an outside value instead of frame time, and runs the warning check
	/// and text update with no call-count gate, even while stopped.
	/// </summary>
	public void doUpdate(float value)
	{
		timeCounter = value;
		currentTime = timeCounter;
		if(currentTime >= 0)
		{
			if(currentTime <= 10.0f && timeOut == null && GameController.GetInstance().GameCurrentState == GameState.GameRunning)
			{
				timeOutCount = 10;

                GameObject obj = Instantiate( Resources.Load("Prefabs/UI/RuningOutOfTime")) as GameObject;
				timeOut = (AudioSource) obj.GetComponent( "AudioSource" );
				PlayTimeOut();
			}
				
			UpdateFormattedTime();
		}
	}

    /// <summary>
    /// The first call sees timeOutCount 10. Calls at 10 down to 1 each beep and reschedule two
    /// seconds later, so after 10 beeps, about 20 seconds, the call at 0 shows the tutorial popup
    /// and sends a time-up end if the game still runs.
    /// </summary>
    private void PlayTimeOut()
    {   
		if(timeOutCount == 0)
        {
            if (GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial)
            {
                PopUpController.INSTANCE.ShowInfoPopup(Language.Get("training_title"),
                                                        Language.Get("training_message"),
                                                        this, "OnLoadScene", false);
            }
            
            if (GameController.GetInstance().GameCurrentState == GameState.GameRunning)
            {
                GameController.GetInstance().SendMessage("OnGameEnd", new GameEvent(GameEvent.GAME_TIME_UP));
            }
        }
        else
        {
            timeOutCount--;
            timeOut.Play();
            Invoke("PlayTimeOut", 2.0f);
        }
    }

    /// <summary>
    /// Named by string in the popup call, so renaming it breaks closing the tutorial.
    /// </summary>
    private void OnLoadScene()
    {
        GameController.GetInstance().CloseTutorial();
    }

	/// <summary>
	/// A down counter starts at downTime, and any other counter starts at zero. Either way the
	/// timer then runs, and the low-time warning can start again with the old one's beeps stopped.
	/// </summary>
	public void setupTimer()
	{
		timeCounter = 0.0f;
		currentTime = 0.0f;
		cleanupTimer();
		timeOut = null;
		if(isDownCounter)
		{
			timeCounter = downTime;
		}
			
		isTimerRunning = true;
	}
	
	public void startTime()
	{
		isTimerRunning = true;
	}
	
	public void stopTime()
	{
		isTimerRunning = false;
	}
	
	public void cleanupTimer()
	{
	    CancelInvoke("PlayTimeOut");
	}

	public void resetTime()
	{
		timeCounter = 0.0f;
		currentTime = 0.0f;
		cleanupTimer();
		timeOut = null;
		if(isDownCounter)
		{
			timeCounter = downTime;
		}
			
		isTimerRunning = true;
	}
	
	public void extendTime()
	{
		// Gives the down counter 3 more seconds.
		timeCounter = timeCounter + 3.0f;
	}

	public float getTime()
	{
		return timeCounter;
	}
	
	/// <summary>
	/// Counter units used so far, e.g. downTime 120 with a counter of 95 gives 25.
	/// </summary>
	public float raceTime()
	{
		return downTime - timeCounter;
	}
	
    public void UpdateFormattedTime()
    {
        // The cast binds before the division: 125.7 gives 125, so minute is 2, second is 5 and the
        // text reads 02:05.
        int minute = (int)currentTime / 60;
        int second = (int)currentTime % 60;

        if (lastSeconds != second)
        {
            string formattedTime = string.Format("{0:00}:{1:00}", minute, second);
            timeText.Text = formattedTime;
        }
        lastSeconds = second;
    }
}
