/*
 * Runs the in-race HUD as one shared instance. Awake loads the pause menu prefab by one of three
 * loading routes, and Initialize wires text fields, child objects and helper controller components
 * under uiRoot before hiding everything. StartCountDown runs a timed countdown that ends by
 * sending OnGameStart to GameController, and ShowHUD restores visibility by play mode and game
 * state. Each Update turns keyboard or controller keys into motor, brake and reverse calls on the
 * player car, advances the race timer and pauses on a press inside the pause area, while the
 * device back event pauses or resumes.
 */
using UnityEngine;
using System.Collections;

public class HUDController : UIBase 
{
	private GameObject cinematicGO;

	/// <summary>
	/// Countdown step still to show, from 3 down to 0. A value of -1 means the next CountDownGame
	/// call starts the race, and Initialize sets -1 when the skip-countdown cheat is on.
	/// </summary>
	private int countDownIndex = 3;
	
	private GameObject pauseMenu;
	
	public ComboController m_comboContoller;
	
	private DamageController damageController;
	
	private eTurnType turnType = eTurnType.turntype_steering;
	
	private GameObject carAngleIndicator;
	/// <summary>
	/// Becomes true once the indicator button's collider has been disabled, so UpdateAngleMeter
	/// stops searching for it on later calls.
	/// </summary>
	private bool angleIsDestroyed = false;
	
	private static HUDController instance = null;
	
	//					spritetexts
	//=========================================================================
	private Camera uiCamera = null;	
	private SpriteText speedText;
	private SpriteText timerText;
	private SpriteText lapText;
	private SpriteText opponentText;
	private SpriteText opponentTotalScoreText;	
	
	private GameObject hudTextsGO;
	private GameObject replayGO;
	
	private GameObject steeringWheelGO;
	
	private UIEditModeHandler editModeHandler;
	private PauseMenuController pauseMenuController;
	private carController playerRef;
	
	private Timer timerRef;
	
	private string currentMsgKey;
	
	private bool hudIsVisible = false;
	
	/// <summary>
	/// Input latches: -1 means the key was never pressed, 1 held, 0 released (the throttle's goes
	/// back to -1). They make the stop call fire once on release and not every idle frame.
	/// </summary>
	private int ThrottleHandled = -1;
	private int ReverseHandled = -1;
	private int BrakeHandled = -1;
	
	private bool pauseTouchAreaInit = false;
	
	private eControlType gasType;
	
	private UIButton pauseBG;
	private UIButton leftBG;
	private UIButton rightBG;
	private UIStateToggleBtn mpkpTB;
	
	/// <summary>
	/// Screen-space area that counts as a pause press. In online multiplayer it is set to a
	/// zero-size Rect that contains no point, so the pause check never fires there.
	/// </summary>
	private Rect m_pauseRect;
	
	private WWW www;
	
	/// <summary>
	/// Time.frameCount captured when PauseGame opens the menu, read back through PausedFrameCount.
	/// </summary>
	private int m_frameNum;
	
	/// <summary>
	/// A duplicate HUD returns before loading anything or calling base.Awake. With the streaming
	/// loader the pause menu arrives later in a coroutine, so pauseMenu stays null until the
	/// download finishes, while Initialize reads a component from it.
	/// </summary>
	public override void Awake()
	{
		loadingDelay = 0.5f;
		prefabName = "INGAMEHUD";
		
		if (instance == null)
			instance = this;
		else {
			Destroy(gameObject);
			return;
		}
		
		switch(CONST.UI_LOADER_TYPE)
		{
		case eUIResourceLoader.ResourcesDirectory:
			CreatePauseMenuFromResources();
			break;
		case eUIResourceLoader.StreamingDirectory:
			StartCoroutine(CreatePauseMenuFromStreaming());
			break;
		case eUIResourceLoader.LocalAssetBundleDirectory:
			CreatePauseMenuFromLocalAssetBundle();
			break;
		}
		
		base.Awake();
	}
	
	private void CreatePauseMenuFromResources()
	{
		// The prefab name joins the base path, the resolution text and the language suffix. The
		// other two loaders build the same name and differ only in base path and the .unity3d
		// bundle extension.
		string prefabPath = CONST.UI_PREFAB_BASE_RESOURCES_PATH + "HUD_PAUSE_MENU_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		pauseMenu = Instantiate(Resources.Load(prefabPath)) as GameObject;
		pauseMenu.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1.0f);
	}
	
	private void CreatePauseMenuFromLocalAssetBundle()
	{
		string prefabPath = CONST.UI_PREFAB_BASE_LOCAL_PATH + "HUD_PAUSE_MENU_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		
		string file = prefabPath + ".unity3d";
		AssetBundle bundle = AssetBundle.CreateFromFile(file);
		
		pauseMenu = Instantiate(bundle.mainAsset) as GameObject;
		
		// Unload(false) frees the bundle but keeps the instantiated pause menu alive.
		bundle.Unload(false);
		
		pauseMenu.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1.0f);
	}
	
	private IEnumerator CreatePauseMenuFromStreaming()
	{
		string assetPath = CONST.UI_PREFAB_BASE_STREAMING_PATH + "HUD_PAUSE_MENU_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		string file = assetPath + ".unity3d";
		
		www = new WWW(file);
		
		yield return www;
		
		pauseMenu = Instantiate(www.assetBundle.mainAsset) as GameObject;
		
		www.assetBundle.Unload(false);
		www.Dispose();
		www = null;
		
		pauseMenu.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1.0f);
	}
	
	public static HUDController GetInstance()
	{
		return instance;
	}
	
	public ComboController ComboController
	{
		get { return m_comboContoller; }
	}
	
	public override void Start()
	{
		base.Start();
		// Several touches must be tracked at once, because IsPauseMenuPressed and
		// HandbrakeController loop over all current touches.
		UIManager.instance.isMultitouchEnabled = true;
	}

	protected override void Initialize ()
	{
		Debug.Log("override -> Initialize");
		base.Initialize();
		
		// The first camera named UICamera becomes the render camera of every PackedSprite under
		// uiRoot, inactive ones included. Without such a camera, uiCamera stays null and the
		// sprites are left unchanged.
		Camera[] cams = Camera.allCameras; 
		
		foreach (Camera cam in cams)
		{
			if (cam.name == "UICamera")
			{
				uiCamera = cam;

				PackedSprite[] spriteControls = uiRoot.GetComponentsInChildren<PackedSprite>(true);
				foreach(PackedSprite sprite in spriteControls)
				{
					sprite.RenderCamera = uiCamera;
				}

				break;
			}
		}
		
		m_comboContoller = new ComboController(uiRoot);
		replayGO = GameUtil.FindChildByName(uiRoot, "HUD_HIGHLIGHTS_TOPBAR");		
		hudTextsGO = GameUtil.FindChildByName(uiRoot, "HUD_TEXTS");		
		steeringWheelGO = GameUtil.FindChildByName(uiRoot, "STEERING");
		cinematicGO = GameUtil.FindChildByName(uiRoot, "HUD_CINEMATIC");
		
		pauseBG = GameUtil.FindChildByName(uiRoot, "HUD_PAUSE_BG").GetComponent<UIButton>();
		leftBG = GameUtil.FindChildByName(uiRoot, "HUD_LEFT_BG").GetComponent<UIButton>();
		rightBG = GameUtil.FindChildByName(uiRoot, "HUD_RIGHT_BG").GetComponent<UIButton>();
		mpkpTB = GameUtil.FindChildByName(uiRoot, "HUD_MPH_KPH").GetComponent<UIStateToggleBtn>();
		
		// Detaching the replay bar and cinematic overlay takes them out of uiRoot's hierarchy.
		// HideAll and ShowHUD toggle uiRoot recursively, so they do not switch these two, which
		// are set explicitly instead.
		replayGO.transform.parent = null;
		cinematicGO.transform.parent = null;		

		replayGO.SetActive(false);
		cinematicGO.SetActive(false);
		
		if (GAME_SETTINGS.UnitType == eSpeedUnit.kph)
		{
			mpkpTB.SetToggleState("kph");
		}
		else
		{
			mpkpTB.SetToggleState("mph");
		}
		
		mpkpTB.controlIsEnabled = false;

		speedText = (SpriteText)GameUtil.FindChildByName(hudTextsGO, "TEXT_SPEED").GetComponent("SpriteText");
		timerText = (SpriteText)GameUtil.FindChildByName(hudTextsGO, "TEXT_TIMER").GetComponent("SpriteText");
		lapText = (SpriteText)GameUtil.FindChildByName(hudTextsGO, "TEXT_LAP_COUNT").GetComponent("SpriteText");
		opponentText = (SpriteText)GameUtil.FindChildByName(hudTextsGO, "TEXT_OPPONENT").GetComponent("SpriteText");
		opponentTotalScoreText = (SpriteText)GameUtil.FindChildByName(hudTextsGO, "TEXT_TOTAL_SCORE_OPPONENT").GetComponent("SpriteText");
		
		opponentTotalScoreText.Text = "0";
		
		pauseMenuController = (PauseMenuController)pauseMenu.GetComponent("PauseMenuController");
		
		// The race timer lives on the timer text object and advances only when Update calls
		// doUpdate.
		timerRef = (Timer)timerText.gameObject.AddComponent(typeof(Timer));
		
		damageController = (DamageController)uiRoot.AddComponent(typeof(DamageController));
		editModeHandler = (UIEditModeHandler)uiRoot.AddComponent(typeof(UIEditModeHandler));
		
		editModeHandler.InitializeEditMode();
		
		if (GAME_SETTINGS.ResetUILayout == 1)
		{
			UIEditModeHandler.INSTANCE.ResetToDefaultHandPosition();
			GAME_SETTINGS.ResetUILayout = 0;
		}
		
		gasType = GAME_SETTINGS.ControlType;
		
		uiRoot.AddComponent(typeof(minimapController));
		uiRoot.AddComponent(typeof(HandbrakeController));
		uiRoot.AddComponent(typeof(SteeringWheelController));
		uiRoot.AddComponent(typeof(ThrottleController));
		uiRoot.AddComponent(typeof(PedalController));
		
		carAngleIndicator = GameUtil.FindChildByName(uiRoot, "HUD_CARANGLE_INDICATOR");
		
		// Everything under uiRoot stays hidden until ShowHUD. The detached cinematic overlay is
		// then shown on its own.
		HideAll();
		
		CinematicGO.SetActiveRecursively(true);
		
		if (CHEATS.s_skipCountDown)
			countDownIndex = -1;
		else
			countDownIndex = 3;
		
		if (GameManager.Instance.PlayMode == ePlayMode.playmode_practice || GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial)
		{
			lapText.Hide(true);
		}
		
		if (RREtcetera.IsAmazonFireTV() == true)
		{
			pauseBG.Hide(true);
		}
	}
	
	public DamageController Damage
	{
		get { return damageController; }
	}
	
	public Timer Timer
	{
		get { return timerRef; }
	}
	
	public SpriteText SpeedoText
	{
		get { return speedText; }
	}
	
	public SpriteText TimerText
	{
		get { return timerText; }
	}
	
	public SpriteText LapCountText
	{
		get { return lapText; }
	}
	
	public SpriteText OpponentScoreText
	{
		get { return opponentTotalScoreText; }
	}
	
	public GameObject ReplayUI
	{
		get { return replayGO; }
	}
	
	public Camera UICamera
	{
		get { return uiCamera; }
	}
	
	public GameObject CinematicGO
	{
		get { return cinematicGO; }
	}
	
	public void OnCollision()
	{
		m_comboContoller.OnCollision();
	}
	
	public void OnWrongWay(bool isActive)
	{
		m_comboContoller.OnWrongWay(isActive);
	}
	
	public void OnOffTrack()
	{
		m_comboContoller.OnOffTrack();
	}
	
	public void OnTimeUp()
	{
		m_comboContoller.OnTimeUp();
	}
	
	public void OnGameFinished()
	{
		m_comboContoller.OnGameFinished();
	}
	
	private void ChangeChildVisibility(GameObject parent, string childName, bool isVisible)
	{
	}
	
	private void SetChildActive(GameObject parent, string childName, bool isActive)
	{
	}
	
	public void ChangeCinematicView(bool isCinematic)
	{
	}
	
	public void ChangeReplayView(bool isReplay)
	{
	}
		
	public void HideAll()
	{
		hudIsVisible = false;
		uiRoot.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// After this, CinematicGO refers to a destroyed object.
	/// </summary>
	public void StartCountDown()
	{
		Destroy(cinematicGO);				
		CountDownGame();
	}
	
	// in case we are restoring this specific HUD after exiting the pause menu
	//
	public void ShowHUD()
	{
		// Reactivating uiRoot turns on every child, so the tire-mark image is switched off again
		// right after.
		uiRoot.SetActiveRecursively(true);
		
		m_comboContoller.ImgTireMark.active = false;

		// fixed the replay shown after pause menu appears
		replayGO.SetActiveRecursively(GameController.GetInstance().GameCurrentState == GameState.GameReplay);
		
		if (pauseMenuController && pauseMenuController.m_pauseRoot)
		{
			pauseMenuController.SetVisible(GameController.GetInstance().GameCurrentState == GameState.GamePaused);
		}
		
		// Opponent texts are hidden when there is no AI, then forced visible in multiplayer and
		// tournament, so the later check wins in those modes.
		opponentText.Hide((GameController.GetInstance().GetAI() == null));
		opponentTotalScoreText.Hide(GameController.GetInstance().GetAI() == null);
		
		if (GameManager.Instance != null)
		{
			if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer || GameManager.Instance.PlayMode == ePlayMode.playmode_tournament)
			{
				opponentText.Hide(false);
				opponentTotalScoreText.Hide(false);
			}
		}
		
		UpdateAngleMeter(0.0f);
		
		hudIsVisible = true;
		
		// Practice hides both the lap and time icons, and tutorial hides only the lap icon. Hide
		// is sent as a message, so an icon without a receiver is skipped silently.
		if (GameManager.Instance.PlayMode == ePlayMode.playmode_practice)
		{
			uiRoot.transform.FindChild("HUD_BG/HUD_LAP_ICON").gameObject.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
			uiRoot.transform.FindChild("HUD_BG/HUD_TIME_ICON").gameObject.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}

		if (GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial)
		{
			uiRoot.transform.FindChild("HUD_BG/HUD_LAP_ICON").gameObject.SendMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Each call shows one step and reschedules itself 2 seconds later. Starting from index 3, the
	/// calls show count_down3, 2 and 1 with the countdown prefab, then count_down0 with the go
	/// prefab, leaving the index at -1. The fifth call, about 8 seconds after the first, hides the
	/// text and sends OnGameStart. If the index starts at -1, the first call starts the game at
	/// once.
	/// </summary>
	private void CountDownGame ()
	{
		if (countDownIndex < 0)
		{
			m_comboContoller.TxtDrift.Text = Language.Get("current_combo");
			m_comboContoller.TxtDrift.Hide(true);
			
			GameController.GetInstance().SendMessage("OnGameStart", new GameEvent(GameEvent.START_GAME));
		}
		else
		{
			if(countDownIndex ==0)
			{
				Instantiate(Resources.Load("Prefabs/InGame/goPrefab"));
				
			}
			else
			{
				Instantiate(Resources.Load("Prefabs/InGame/countDownPrefab"));				
			}
			
			
			m_comboContoller.TxtDrift.Hide(false);
			
			string countDownMessage = "count_down"+countDownIndex;
			m_comboContoller.TxtDrift.Text = Language.Get(countDownMessage);
			countDownIndex--;
			Invoke("CountDownGame", 2f);		
		}		
	}
	
	private void OnGameStart(DMEvent evt)
	{
		playerRef =	GameController.GetInstance().GetPlayer();
		m_comboContoller.Car = playerRef;
	}
	
	private void OnGameEnd(DMEvent evt)
	{
	}
	
	private void OnGameResume(DMEvent evt)
	{
		pauseMenuController.SetVisible(false);
	}
	
	/// <summary>
	/// Nothing runs before initialization. While no player car exists, the frame only retries
	/// fetching it and returns, so input and the timer wait for the car.
	/// </summary>
	public override void Update()
	{
		if(!isInit)
			return;
		
		base.Update();
		
		if(GameController.GetInstance() == null)
			return;
		
		if(playerRef == null)
		{
			playerRef =	GameController.GetInstance().GetPlayer();			
			m_comboContoller.Car = playerRef;

			return;
		}
		
		GameState state = GameController.GetInstance().GameCurrentState;
		
		// Keys are read while running, counting down or finished, but not while waiting or paused.
		// The timer advances while running outside practice, and during countdown or finish only
		// in multiplayer.
		switch(state)
		{
		case GameState.GameWaiting:
			break;
		case GameState.GameRunning:
			CheckKeyBoardInput();
			
			if (GameManager.Instance.PlayMode != ePlayMode.playmode_practice)
				timerRef.doUpdate();
			break;
		case GameState.GameCountDown:
		case GameState.GameFinished:
			CheckKeyBoardInput();
			if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
				timerRef.doUpdate();
			break;
		}
		
		// do this to ensure the UIControllers are updated, because they initialized before the HUD
		if (pauseTouchAreaInit == false)
		{
			UpdatePauseRect();
		}
		
		// A pause press counts only while the game is running. Online multiplayer never pauses,
		// and other multiplayer sends a pause request and also pauses locally.
		if(GameController.GetInstance() && GameController.GetInstance().GameCurrentState == GameState.GameRunning && IsPauseMenuPressed())
		{
			bool pauseGame = true;
			
			if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer)
			{
				if (CONST.MM_TYPE == eMMType.online)
				{
					pauseGame = false;
				}
				else
				{
					GameController.GetInstance().SendPauseRequest();
				}
			}
			
			if (pauseGame)
			{
				PauseGame();
			}
		}
	}
	
	/// <summary>
	/// Only a running game pauses: it records the frame, plays the sound, shows the menu and
	/// notifies GameController. A game that is already paused is left as is.
	/// </summary>
	private void PauseGame()
	{
		if(GameController.GetInstance().GameCurrentState == GameState.GameRunning)
		{
			m_frameNum = Time.frameCount;
			PlaySoundById(UISound.EXTRA_SOUND);
			
			pauseMenuController.SendMessage("SetVisible", true);
			pauseMenuController.OnPause();
			
			GameController.GetInstance().SendMessage("OnGamePause", new GameEvent(GameEvent.PAUSE_GAME));
		}
		else if(GameController.GetInstance().GameCurrentState == GameState.GamePaused)
		{
		}
	}
	
	/// <summary>
	/// Resume does nothing unless the game is paused, and it is refused with a locked sound while
	/// any popup is open.
	/// </summary>
	private void ResumeGame()
	{
		if(GameController.GetInstance().GameCurrentState == GameState.GamePaused)
		{
			// fixes bug where you were able to resume the game, when a popup was open
			if (PopUpController.INSTANCE.IsPopupActive() == true)
			{
				PlaySoundById(UISound.LOCKED_UPGRADE);
			}
			else
			{
				pauseMenuController.OnResume();			
			}
		}
	}
	
	/// <summary>
	/// Sets the indicator's z rotation to angle in degrees. On the first call that finds a child
	/// button with a collider, that collider is disabled so the indicator takes no touches, and the
	/// flag stops further lookups.
	/// </summary>
	public void UpdateAngleMeter(float angle)
	{
		carAngleIndicator.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		
		if(!angleIsDestroyed)
		{
			UIButton angleIndicator = carAngleIndicator.GetComponentInChildren<UIButton>();
			
			if(angleIndicator)
			{
				if(angleIndicator.collider)
				{
					angleIndicator.collider.enabled = false;
					angleIsDestroyed = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Action7 brakes, Action4 throttles and Action5 reverses. Each release sends one stop call
	/// through its latch: the throttle latch drops back to -1 and the others to 0, and either value
	/// keeps the stop call from repeating.
	/// </summary>
	private void CheckKeyBoardInput()
	{
		if(RRInput.Instance.GetKey(RRInput.eKey.Action7)) 
		{
			BrakeHandled = 1;
			
			HandleBrake();
		}
		else if(BrakeHandled == 1)
		{
			HandleStopBrake();
			BrakeHandled = 0;
		}
		
		if(RRInput.Instance.GetKey(RRInput.eKey.Action4)) 
		{		
			HandleThrottleAccelaration();
			
			ThrottleHandled = 1;
		}
		else if(ThrottleHandled != -1)
		{				
			HandleThrottleDecelaration();
			ThrottleHandled = -1;
		}
		
		if(RRInput.Instance.GetKey(RRInput.eKey.Action5)) 
		{
			ReverseHandled = 1;
			HandleReverse();
		}
		else if(ReverseHandled == 1)
		{
			HandleStopReverse();
			ReverseHandled = 0;
		}
		
		// Camera mode changes on release of Action6, and only while the game is running.
		if(RRInput.Instance.GetKeyUp(RRInput.eKey.Action6))
		{
			if(GameController.GetInstance().GameCurrentState == GameState.GameRunning)
				pauseMenuController.ChangeCameraMode();
		}
	}
	
	/// <summary>
	/// Full throttle is an input of 1.0, and releasing sends 0.0 with the second argument true.
	/// </summary>
	private void HandleThrottleAccelaration()
	{
		playerRef.updateMotor(1.0f, false);
	}
	
	private void HandleThrottleDecelaration()
	{
		playerRef.updateMotor(0.0f, true);
	}
	
	public void HandleReverse()
	{
		// Reverse uses an input of -0.5, half the magnitude of full throttle, and stopping sends
		// 0.0 with true.
		playerRef.updateReverseMotor(-0.5f, false);
	}
	
	public void HandleStopReverse()
	{
		playerRef.updateReverseMotor(0.0f, true);	
	}
	
	private void HandleBrake()
	{
		GameController controller = GameController.GetInstance();
		controller.GetPlayer().updateBrake(true);
	}
	
	private void HandleStopBrake()
	{
		GameController controller = GameController.GetInstance();
		controller.GetPlayer().updateBrake(false);
	}

	private void HandleSteerInput(float value)
	{
		GameController controller = GameController.GetInstance();
		controller.GetPlayer().SteerInput(value);
	}

	private void ClearTouch(Touch touch)
	{
	}
	
	/// <summary>
	/// Recomputes touch rects only for controllers in use: pedal or throttle depending on control
	/// type, and the steering wheel only for the virtual wheel. The pause area is recomputed last.
	/// </summary>
	public void UpdateUIControllers()
	{
		HandbrakeController.INSTANCE.updateRect();
		
		if (GAME_SETTINGS.ControlType == eControlType.pedal)
		{
			PedalController.INSTANCE.updateRect();
		}
		else
		{
			ThrottleController.INSTANCE.updateRect();
		}
		
		if (GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel)
		{
			SteeringWheelController.INSTANCE.updateRect();
		}
		
		UpdatePauseRect();
	}
	
	/// <summary>
	/// Online multiplayer hides the pause button and zeroes the area. Otherwise the area surrounds
	/// the background button on the side opposite the HUD layout: rightBG for layout_left and
	/// leftBG for any other layout. Its center and size are scaled by the same width and height
	/// ratios applied to the pause menu.
	/// </summary>
	public void UpdatePauseRect()
	{
		// no pause menu in MP
		if (GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer && CONST.MM_TYPE == eMMType.online)
		{
			pauseBG.Hide(true);
			m_pauseRect = new Rect(0f, 0f, 0f, 0f);
		}
		else
		{
			if (GAME_SETTINGS.HUDLayout == eHUDLayout.layout_left)
			{
				Vector3 pauseCenterPoint = new Vector3(rightBG.GetCenterPoint().x*CONST.WIDTH_RATIO, rightBG.GetCenterPoint().y*CONST.HEIGHT_RATIO, rightBG.GetCenterPoint().z);
				m_pauseRect = GameUtil.CreateRectAroundUIShape(pauseCenterPoint, rightBG.width*CONST.WIDTH_RATIO, rightBG.height*CONST.HEIGHT_RATIO, 1.0f, 1.0f);
			}
			else
			{
				Vector3 pauseCenterPoint = new Vector3(leftBG.GetCenterPoint().x*CONST.WIDTH_RATIO, leftBG.GetCenterPoint().y*CONST.HEIGHT_RATIO, leftBG.GetCenterPoint().z);
				m_pauseRect = GameUtil.CreateRectAroundUIShape(pauseCenterPoint, leftBG.width*CONST.WIDTH_RATIO, leftBG.height*CONST.HEIGHT_RATIO, 1.0f, 1.0f);
			}
		}
		
		// Marks the area ready so Update stops recomputing it each frame.
		pauseTouchAreaInit = true;
	}
	
	public int PausedFrameCount()
	{
		return m_frameNum;
	}
	
	/// <summary>
	/// Fire TV never reports a pause press. On other devices, mouse button 0 or any current touch
	/// inside the pause area counts, measured in screen pixels.
	/// </summary>
	private bool IsPauseMenuPressed()
	{
		if (RREtcetera.IsAmazonFireTV() == true)
		{
			return false;
		}
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			if(Input.GetMouseButton(0))
			{
				if(m_pauseRect.Contains(Input.mousePosition))
				{
					return true;
				}
			}
		}

		if(Input.GetMouseButton(0))
		{
			if(m_pauseRect.Contains(Input.mousePosition))
			{
				return true;
			}
		}
		
		// check for multi touching!!
		for(int i = 0; i < Input.touchCount; ++i)
		{
			if(m_pauseRect.Contains(Input.touches[i].position))
			{
				return true;
			}
		}
		
		return false;
	}
	
	#region Controller handling

	/// <summary>
	/// Binding here and unbinding in OnDisable keeps the back handler attached only while the HUD
	/// is enabled.
	/// </summary>
	void OnEnable()
	{
		Debug.Log("OnEnable-->");
		RRInput.Instance.BindDeviceBackEvent(OnControllerBack);
	}

	void OnDisable()
	{
		RRInput.Instance.UnbindDeviceBackEvent(OnControllerBack);
	}
	
	/// <summary>
	/// An event already marked dirty is ignored; otherwise it is marked so it is handled only once.
	/// A running game then pauses, and any other state tries to resume, which ResumeGame ignores
	/// unless the game is paused.
	/// </summary>
	protected override void OnControllerBack(ref eInputEvent evt)
	{
        Debug.Log("OnControllerBack->>>");
        
		if( evt.isDirty == false)
		{
			evt.isDirty = true;
			
			if (GameController.GetInstance().GameCurrentState == GameState.GameRunning)
			{
				PauseGame();
			}
			else
			{
				ResumeGame();
			}
		}
	}

    #endregion
}
