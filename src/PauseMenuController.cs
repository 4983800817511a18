/*
 * Runs the in-race pause menu: Update and the bound input events pause and resume the game, and
 * the menu switches between four panels under one root (options, main settings, adjust controls
 * and change position). Each panel method turns one panel on and the other three off. Start must
 * run before any pause. It wires the menu buttons to methods on this component by name, builds the
 * gamepad navigation chains, fills the cycling setting buttons from GAME_SETTINGS and caches the
 * two buttons that OnPause and OnResume touch. Each setting handler that gets past its guard
 * stores the new value in GAME_SETTINGS, asks the affected controllers to rebuild and logs an
 * analytics event. Confirming main menu or exit race ends the level and starts a scene load, which
 * the lite app routes through the upgrade scene.
 */
using System;
using UnityEngine;

public class PauseMenuController : UIBase
{
	/// <summary>
	/// Root of the whole pause UI; Start overwrites any inspector value with the child named
	/// UIPauseRoot, and SetVisible toggles it.
	/// </summary>
	public GameObject m_pauseRoot;

	/// <summary>
	/// These four panels are shown one at a time by the Set...Visible methods.
	/// </summary>
	private GameObject m_adjustControlsPanel;
	private GameObject m_changePositionPanel;
	private GameObject m_gameOptionsPanel;
	private GameObject m_mainSettingsPanel;
	/// <summary>
	/// The camera named UICamera, found in Start and given to every PackedSprite under this object
	/// as its render camera.
	/// </summary>
	private Camera uiCamera;

	/// <summary>
	/// Kept so ChangeSensitivity and ChangeCameraMode can advance the shown label after a gamepad
	/// press, and used as navigation neighbours.
	/// </summary>
	private GameObject _sensitivityTypeGO;
	private GameObject _cameraTypeGO;

	/// <summary>
	/// Set in Awake; the last instance to wake owns it.
	/// </summary>
	public static PauseMenuController	INSTANCE	= null;

	/// <summary>
	/// Cached in ConfigMainPanel. OnPause, OnResume and the gamepad hooks flip touchEnable on these
	/// two, so they are null until Start has run.
	/// </summary>
	private UIButtonExtPauseMenu m_controlExtBtn;
	private UIButtonExtPauseMenu m_steeringTypeBtn;

	/// <summary>
	/// True while main settings was the last panel opened; OnControllerBack reads it to return to
	/// the options panel instead of resuming.
	/// </summary>
	private bool mainSettingsVisible = false;
	/// <summary>
	/// Set by OnPause and cleared by OnResume; the back handlers use it to decide whether a press
	/// resumes.
	/// </summary>
	private bool isPaused = false;
	/// <summary>
	/// One-shot flag set by OnConfirmChangePosition so that the next SetAdjustControlsVisible plays
	/// the selection sound instead of the toggle sound, and then clears it.
	/// </summary>
	private bool playSelectionSound = false;

	public override void Awake()
	{
		INSTANCE = this;
	}

	public override void Start()
	{
		// Every active camera is scanned for the one named UICamera. When it is found, all
		// PackedSprite children, inactive ones included, get it as their render camera and the
		// search stops. If none matches, uiCamera stays null and the sprites keep their camera.
		foreach ( Camera cam in Camera.allCameras )
		{
			if ( cam.name == "UICamera" )
			{
				uiCamera = cam;
				PackedSprite[] sprites = gameObject.GetComponentsInChildren<PackedSprite>( true );
				foreach ( var sprite in sprites )
				{
					sprite.RenderCamera = uiCamera;
				}
				break;
			}
		}

		// The panel lookups run before the root is deactivated at the end of Start, and the setup
		// calls below depend on these fields.
		m_pauseRoot = GameUtil.FindChildByName( gameObject, "UIPauseRoot" );
		m_gameOptionsPanel = GameUtil.FindChildByName( gameObject, "UIGameOptionsPanel" );
		m_adjustControlsPanel = GameUtil.FindChildByName( gameObject, "UIAdjustControlsPanel" );
		m_changePositionPanel = GameUtil.FindChildByName( gameObject, "UIChangePositionPanel" );
		m_mainSettingsPanel = GameUtil.FindChildByName( gameObject, "UIMainSettingsPanel" );

		GameObject uiBgLayer = m_pauseRoot.transform.FindChild("UIBackground").gameObject;
		// Stretches the background a hundredfold in x and y and leaves z at one.
		if (uiBgLayer) uiBgLayer.transform.localScale = new Vector3(100f, 100f, 1f);

		// Plain buttons are wired through a UIButton and panel-switching buttons through a
		// UIBtnChangePanel; both get this component and a method name to invoke. Both confirm
		// buttons return to the options panel.
		RegisterButtonMethod( "UI1MainMenuBtn", "OnMainMenu" );
		RegisterButtonMethod( "UI2ExitRaceBtn", "OnExitRace" );
		RegisterButtonMethod( "UI5ResumeGameBtn", "OnResume" );
		RegisterButtonMethod( "UI1ResetToDefaultBtn", "OnResetToDefaultPosition" );
		RegisterPanelButtonMethod( "UI1ChangePositionBtn", "OnChangePosition" );
		RegisterPanelButtonMethod( "UI2CPConfirmBtn", "OnConfirmChangePosition" );
		RegisterPanelButtonMethod( "UI5ACConfirmBtn", "SetGameOptionsVisible" );
		RegisterPanelButtonMethod( "UI5MSConfirmBtn", "SetGameOptionsVisible" );
		RegisterPanelButtonMethod( "UI3MainSettingsBtn", "SetMainSettingsVisible" );
		RegisterPanelButtonMethod( "UI4AdjustControlsBtn", "SetAdjustControlsVisible" );

		// The options buttons form a vertical gamepad chain: main menu, exit race, main settings,
		// adjust controls, resume. Each button links to its neighbours, with null at both ends,
		// and the string names the method that the OK button runs.
		GameObject UI1MainMenuBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI1MainMenuBtn");
		GameObject UI2ExitRaceBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI2ExitRaceBtn");
		GameObject UI5ResumeGameBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI5ResumeGameBtn");
		GameObject UI3MainSettingsBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI3MainSettingsBtn");
		GameObject UI4AdjustControlsBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI4AdjustControlsBtn");

		AddNavButton(UI1MainMenuBtnGO, null, null, null, new GameObject[] {UI2ExitRaceBtnGO}, "OnMainMenu", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(UI2ExitRaceBtnGO, null, null, new GameObject[] {UI1MainMenuBtnGO}, new GameObject[] {UI3MainSettingsBtnGO}, "OnExitRace", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(UI3MainSettingsBtnGO, null, null, new GameObject[] {UI2ExitRaceBtnGO}, new GameObject[] {UI4AdjustControlsBtnGO}, "SetMainSettingsVisible", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(UI4AdjustControlsBtnGO, null, null, new GameObject[] {UI3MainSettingsBtnGO}, new GameObject[] {UI5ResumeGameBtnGO}, "SetAdjustControlsVisible", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(UI5ResumeGameBtnGO, null, null, new GameObject[] {UI4AdjustControlsBtnGO}, null, "OnResume", NavigationAction.HighLightItem, NavigationAction.HighLightItem);

		// Must follow the panel lookups above; ConfigMainPanel also fills m_controlExtBtn and
		// m_steeringTypeBtn.
		ConfigMainPanel();
		ConfigAdjustPanel();

		// Everything starts hidden; OnPause shows it through SetVisible.
		m_pauseRoot.SetActiveRecursively( false );

		UIManager.instance.isMultitouchEnabled = true;

		// With a gamepad connected, an item is highlighted straight away.
		if (RRInput.AnyActiveController())
		{
			FindNextNav();
		}
	}

	private void ConfigMainPanel()
	{
		// Each cycling button gets its labels in enum order, so a state's index equals the enum
		// value, and SetCurrentIndex can take the cast setting directly.
		GameObject obj_control_type	= m_mainSettingsPanel.transform.FindChild("UIButtonLayer/UI1ControlsBtn").gameObject;
		UIButtonExtPauseMenu btn_control_type	= obj_control_type.GetComponent<UIButtonExtPauseMenu>();
		btn_control_type.AddState( eControlType.throttle.ToString().ToUpper() );
		btn_control_type.AddState( eControlType.pedal.ToString().ToUpper() );
		btn_control_type.scriptTocall	= this;
		btn_control_type.methodTocall	= "ChangeControlType";
		btn_control_type.SetCurrentIndex( ( int )GAME_SETTINGS.ControlType );

		m_controlExtBtn	= btn_control_type;

		// Camera Type
		GameObject obj_camera_type	= m_mainSettingsPanel.transform.FindChild("UIButtonLayer/UI2CameraBtn").gameObject;
		btn_control_type			= obj_camera_type.GetComponent<UIButtonExtPauseMenu>();

		// Four camera modes become states 0 to 3, matching the % 4 in ChangeCameraMode; changing
		// one count without the other puts the label and the setting out of step.
		for ( int i = 0; i < 4; i++ )
		{
			eCameraMode type	= ( eCameraMode )i;
			btn_control_type.AddState( type.ToString().ToUpper() );
		}

        btn_control_type.scriptTocall = this;
        btn_control_type.methodTocall = "OnCameraModeChange";
        btn_control_type.SetCurrentIndex((int)GAME_SETTINGS.CameraMode);

		_cameraTypeGO = obj_camera_type;

		// Steering Type
		GameObject obj_steering_type	= m_mainSettingsPanel.transform.FindChild("UIButtonLayer/UI3SteeringBtn").gameObject;
		btn_control_type				= obj_steering_type.GetComponent<UIButtonExtPauseMenu>();
		btn_control_type.AddState( eSteeringType.accelerometer.ToString().ToUpper() );
		btn_control_type.AddState( eSteeringType.virtual_wheel.ToString().ToUpper() );
		btn_control_type.scriptTocall	= this;
		btn_control_type.methodTocall	= "ChangeSteering";
		btn_control_type.SetCurrentIndex((int)GAME_SETTINGS.SteeringType);

		m_steeringTypeBtn	= btn_control_type;

		// Steering Sensitivity
		GameObject obj_steering_sens	= m_mainSettingsPanel.transform.FindChild("UIButtonLayer/UI4SteerSensitivityBtn").gameObject;
		btn_control_type				= obj_steering_sens.GetComponent<UIButtonExtPauseMenu>();

		// Five sensitivity states, 0 to 4, matching the % 5 in ChangeSensitivity.
		for ( int i = 0; i < 5; i++ )
		{
			eSensitivitySettings type	= ( eSensitivitySettings )i;
			btn_control_type.AddState( type.ToString().ToUpper() );
		}

		btn_control_type.scriptTocall	= this;
		btn_control_type.methodTocall	= "OnSensitivityChange";
		btn_control_type.SetCurrentIndex((int)GAME_SETTINGS.SensitivitySettings);
		_sensitivityTypeGO = obj_steering_sens;

		GameObject UI5MSConfirmBtnGO = GameUtil.FindChildByName(m_mainSettingsPanel, "UI5MSConfirmBtn");

		// Main settings gamepad chain: control, camera, steering, sensitivity, confirm. OK on
		// camera or sensitivity runs the Change... cyclers, which also advance the label. Control
		// and steering go through handlers that refuse while a controller is active.
		AddNavButton(obj_control_type, null, null, null, new GameObject[] {_cameraTypeGO}, "ChangeControlType", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(_cameraTypeGO, null, null, new GameObject[] {obj_control_type}, new GameObject[] {obj_steering_type}, "ChangeCameraMode", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(obj_steering_type, null, null, new GameObject[] {_cameraTypeGO}, new GameObject[] {_sensitivityTypeGO}, "ChangeSteering", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(_sensitivityTypeGO, null, null, new GameObject[] {obj_steering_type}, new GameObject[] {UI5MSConfirmBtnGO}, "ChangeSensitivity", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(UI5MSConfirmBtnGO, null, null, new GameObject[] {_sensitivityTypeGO}, null, "SetGameOptionsVisible", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
	}

	public override void Update()
	{
		// While paused, Action8 resumes and also cancels any open popup; while running, it pauses.
		// The frame check ignores the press in the frame that HUDController reports as the pause
		// frame, so a press read then does not resume.
		if (GameController.GetInstance().GameCurrentState == GameState.GamePaused)
		{
			if (HUDController.GetInstance().PausedFrameCount() != Time.frameCount &&
				RRInput.Instance.GetKeyDown(RRInput.eKey.Action8))
			{
				OnResume();

				if (PopUpController.INSTANCE.IsPopupActive())
				{
					PopUpController.INSTANCE.OnCancel();
				}
			}
		}
		else if (RRInput.Instance.GetKeyDown(RRInput.eKey.Action8) && GameController.GetInstance().GameCurrentState == GameState.GameRunning)
		{
			OnPause();
		}
	}

	private void ConfigAdjustPanel()
	{
		// add options for throttle style as well
		GameObject obj_throttle_style_type	= m_adjustControlsPanel.transform.FindChild("UIButtonLayer/UI2ThrottleStyleBtn").gameObject;
		UIButtonExtPauseMenu btn_throttle_style_type	= obj_throttle_style_type.GetComponent<UIButtonExtPauseMenu>();
		btn_throttle_style_type.AddState( eThrottleStyle.style_a.ToString().ToUpper() );
		btn_throttle_style_type.AddState( eThrottleStyle.style_b.ToString().ToUpper() );
		btn_throttle_style_type.scriptTocall	= this;
		btn_throttle_style_type.methodTocall	= "OnThrottleStyleChange";
		btn_throttle_style_type.SetCurrentIndex( ( int ) GAME_SETTINGS.ThrottleStyle );

		GameObject obj_opacity_style_type	= m_adjustControlsPanel.transform.FindChild("UIButtonLayer/UI3SetOpacityBtn").gameObject;
		btn_throttle_style_type	= obj_opacity_style_type.GetComponent<UIButtonExtPauseMenu>();
		// Five opacity states, indices 0 to 4.
		for ( int i = 0; i < 5; i++ )
		{
			eOpacitySettings type	= ( eOpacitySettings )i;
			btn_throttle_style_type.AddState( type.ToString().ToUpper() );
		}
		btn_throttle_style_type.scriptTocall	= this;
		btn_throttle_style_type.methodTocall	= "OnOpacityChange";
		btn_throttle_style_type.SetCurrentIndex( ( int ) GAME_SETTINGS.HUDOpcacity );

		GameObject hudLayoutStyle	= m_adjustControlsPanel.transform.FindChild("UIButtonLayer/UI4LayoutBtn").gameObject;
		btn_throttle_style_type	= hudLayoutStyle.GetComponent<UIButtonExtPauseMenu>();
		btn_throttle_style_type.AddState( eHUDLayout.layout_right.ToString().ToUpper() );
		btn_throttle_style_type.AddState( eHUDLayout.layout_left.ToString().ToUpper() );
		btn_throttle_style_type.scriptTocall	= this;
		btn_throttle_style_type.methodTocall	= "OnLayoutChange";
		btn_throttle_style_type.SetCurrentIndex( ( int ) GAME_SETTINGS.HUDLayout );
	}

	private void RegisterButtonMethod( string btnName, string methodName )
	{
		// The name is searched across the whole menu, so button names must be unique under this
		// object; a missing object or component throws a NullReferenceException on the assignments
		// below.
		GameObject buttonObject	= GameUtil.FindChildByName( gameObject, btnName );

		UIButton button	= buttonObject.GetComponent<UIButton>();

		button.scriptWithMethodToInvoke	= this;
		button.methodToInvoke	= methodName;
	}

	private void RegisterPanelButtonMethod( string btnName, string methodName )
	{
		GameObject buttonObject	= GameUtil.FindChildByName( gameObject, btnName );

		// UIBtnChangePanel is assigned to a UIButton variable, so it shares the
		// scriptWithMethodToInvoke and methodToInvoke fields.
		UIButton button	= buttonObject.GetComponent<UIBtnChangePanel>();

		button.scriptWithMethodToInvoke	= this;
		button.methodToInvoke	= methodName;
	}

	private void SetGameOptionsVisible()
	{
		// Cleared so that a later controller back press resumes the game instead of coming back
		// here.
		mainSettingsVisible = false;

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.SELECTION_SOUND );
		}

		m_adjustControlsPanel.SetActiveRecursively( false );
		m_changePositionPanel.SetActiveRecursively( false );
		m_gameOptionsPanel.SetActiveRecursively( true );
		m_mainSettingsPanel.SetActiveRecursively( false );

		// With a controller, an item in the newly shown panel is highlighted.
		if (RRInput.AnyActiveController())
		{
			FindNextNav();
		}
	}

	/// <summary>
	/// Reached only through OnChangePosition, which also puts the HUD into edit mode.
	/// </summary>
	private void SetChangePositionVisible()
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		m_adjustControlsPanel.SetActiveRecursively( false );
		m_changePositionPanel.SetActiveRecursively( true );
		m_gameOptionsPanel.SetActiveRecursively( false );
		m_mainSettingsPanel.SetActiveRecursively( false );
	}

	private void SetMainSettingsVisible()
	{
		// Marks this panel so that a controller back press returns to the options panel.
		mainSettingsVisible = true;

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		m_adjustControlsPanel.SetActiveRecursively( false );
		m_changePositionPanel.SetActiveRecursively( false );
		m_gameOptionsPanel.SetActiveRecursively( false );
		m_mainSettingsPanel.SetActiveRecursively( true );

		if (RRInput.AnyActiveController())
		{
			FindNextNav();
		}
	}

	private void SetAdjustControlsVisible()
	{
		// With a controller active the panel is not opened; the locked sound plays instead.
		if (RRInput.AnyActiveController())
		{
			PlaySoundById(UISound.LOCKED_UPGRADE);
			return;
		}

		// Right after OnConfirmChangePosition the selection sound plays once; otherwise the toggle
		// sound plays.
		if( playSelectionSound )
		{
			playSelectionSound = false;

			if( UISoundController.GetInstance() )
			{
				UISoundController.GetInstance().PlaySoundById( UISound.SELECTION_SOUND );
			}
		}
		else if( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		m_adjustControlsPanel.SetActiveRecursively( true );
		m_changePositionPanel.SetActiveRecursively( false );
		m_gameOptionsPanel.SetActiveRecursively( false );
		m_mainSettingsPanel.SetActiveRecursively( false );
	}

	public void SetVisible( bool isVisible )
	{
		// Showing activates the whole tree and then narrows it to the options panel, so the menu
		// reopens there; hiding deactivates the root and everything under it.
		m_pauseRoot.SetActiveRecursively( isVisible );

		if ( isVisible == true )
		{
			m_adjustControlsPanel.SetActiveRecursively( false );
			m_changePositionPanel.SetActiveRecursively( false );
			m_gameOptionsPanel.SetActiveRecursively( true );
			m_mainSettingsPanel.SetActiveRecursively( false );
		}
	}

	public void ChangeControlType()
	{
		int typeInt	= ( int ) GAME_SETTINGS.ControlType;
		// Toggles between the two control types: 0 gives (0 + 1) % 2 = 1, and 1 gives 0.
		int nextType	= ( typeInt + 1 ) % 2;

		OnControlTypeChange( nextType );
	}

	public void ChangeSteering()
	{
		int typeInt	= ( int ) GAME_SETTINGS.SteeringType;
		// The same two-way toggle for steering, for example (1 + 1) % 2 = 0.
		int nextType	= ( typeInt + 1 ) % 2;

		OnSteeringChange( nextType );
	}

	public void ChangeSensitivity()
	{
		int typeInt	= ( int ) GAME_SETTINGS.SensitivitySettings;
		// Cycles through five levels; from 4, (4 + 1) % 5 = 0 wraps to the first. NextItem then
		// moves the button label along to match.
		int nextType	= ( typeInt + 1 ) % 5;

		OnSensitivityChange( nextType );
		_sensitivityTypeGO.GetComponent<UIButtonExtPauseMenu>().NextItem();

	}

	private void OnControlTypeChange( int index )
	{
		// Refuses with the locked sound while a controller is active. Otherwise it stores the
		// type, rebuilds the pedal and throttle, returns the HUD hands to default, refreshes the
		// HUD controls and logs the new value.
		if (RRInput.AnyActiveController())
		{
			PlaySoundById(UISound.LOCKED_UPGRADE);
			return;
		}

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		GAME_SETTINGS.ControlType	= ( eControlType ) index;
		PedalController.INSTANCE.InitPedal();
		ThrottleController.INSTANCE.InitThrottleBar();
		UIEditModeHandler.INSTANCE.ResetToDefaultHandPosition();
		HUDController.GetInstance().UpdateUIControllers();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.VehicleControlType.ToString(), GAME_SETTINGS.ControlType.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameMainSettings.ToString(), _dicParams );
	}

	private void OnCameraModeChange( int index )
	{
		// Unlike control and steering, camera changes are allowed with a controller. The stored
		// mode feeds CONST.InitCameraProperty before CameraFollow reinitialises, so the camera
		// starts from the new properties.
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		Debug.Log( index );
		GAME_SETTINGS.CameraMode	= ( eCameraMode ) index;
		CONST.InitCameraProperty( ( eCameraMode )index );
		CameraFollow.INSTANCE.InitializeCamera();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.CameraMode.ToString(), GAME_SETTINGS.CameraMode.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameMainSettings.ToString(), _dicParams );
	}

	public void ChangeCameraMode()
	{
		int typeInt	= ( int ) GAME_SETTINGS.CameraMode;
		// Wraps over four modes: mode 3 gives (3 + 1) % 4 = 0.
		int nextType	= ( typeInt + 1 ) % 4;

		OnCameraModeChange( nextType );
		_cameraTypeGO.GetComponent<UIButtonExtPauseMenu>().NextItem();

	}

	private void OnSteeringChange( int index )
	{
		// Same controller guard as OnControlTypeChange. The player's steering is updated before
		// the wheel and camera are rebuilt and the hands are reset.
		if (RRInput.AnyActiveController())
		{
			PlaySoundById(UISound.LOCKED_UPGRADE);
			return;
		}

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		GAME_SETTINGS.SteeringType	= ( eSteeringType ) index;
		GameController.GetInstance().GetPlayer().UpdateSteering();
		SteeringWheelController.INSTANCE.InitSteering();
		CameraFollow.INSTANCE.InitializeCamera();
		UIEditModeHandler.INSTANCE.ResetToDefaultHandPosition();
		HUDController.GetInstance().UpdateUIControllers();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.SteeringType.ToString(), GAME_SETTINGS.SteeringType.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameMainSettings.ToString(), _dicParams );
	}

	private void OnSensitivityChange( int index )
	{
		Debug.Log( "CHANGING SENSITIVITY" );

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// Stores the level and has the player reapply its steering sensitivity.
		GAME_SETTINGS.SensitivitySettings = ( eSensitivitySettings ) index;
		GameController.GetInstance().GetPlayer().SetSteerSensitivity();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.SteeringSensitivity.ToString(), GAME_SETTINGS.SensitivitySettings.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameMainSettings.ToString(), _dicParams );
	}

	private void OnThrottleStyleChange( int index )
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// Throttle style, opacity and layout are logged under the adjust-controls tag rather than
		// main settings. The edit-mode UI is rebuilt before the throttle bar.
		GAME_SETTINGS.ThrottleStyle	= ( eThrottleStyle )index;
		UIEditModeHandler.INSTANCE.InitializeUI();
		ThrottleController.INSTANCE.InitThrottleBar();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.ThrottleStyleChange.ToString(), GAME_SETTINGS.ThrottleStyle.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameAdjustControl.ToString(), _dicParams );
	}

	private void OnOpacityChange( int index )
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		GAME_SETTINGS.HUDOpcacity	= ( eOpacitySettings )index;
		// Opacity is applied straight from the stored setting.
		UIEditModeHandler.INSTANCE.SetOpacity( GAME_SETTINGS.HUDOpcacity );

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.OppacityChange.ToString(), GAME_SETTINGS.HUDOpcacity.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameAdjustControl.ToString(), _dicParams );
	}

	private void OnLayoutChange( int index )
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		GAME_SETTINGS.HUDLayout	= ( eHUDLayout ) index;
		// Moves the hands to match the new layout and then refreshes the HUD controls.
		UIEditModeHandler.INSTANCE.ChangeHandPosition();
		HUDController.GetInstance().UpdateUIControllers();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.LayoutChange.ToString(), GAME_SETTINGS.HUDLayout.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameAdjustControl.ToString(), _dicParams );
	}

	private void OnMainMenu()
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// A yes/no popup calls back OnGoToMainMenu or OnGoToMainMenuNo by name on this component.
		PopUpController.INSTANCE.ShowYesNoPopup( Language.Get( "pause_confirm" ),
			Language.Get( "text_do_you_want_exit" ).ToUpper(), this, "OnGoToMainMenu",
			"OnGoToMainMenuNo", 0, false );
	}

	private void OnGoToMainMenu()
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.SELECTION_SOUND );
		}

		// The level is marked as ending and cleaned up before any load starts; time scale is then
		// set to 2 and the _stop_music preference to 1.
		GameController.GetInstance().GameCurrentState	= GameState.GameEnding;
		GameController.GetInstance().CleanUpLevel();
		Time.timeScale	= 2f;
		PlayerPrefsExt.SetInt( "_stop_music", 1 );

		// The lite app goes to the upgrade scene first, with the main menu level name stored in
		// CONST.NEXT_LOADING as the scene to follow; otherwise the main menu loads directly.
		if ( CONST.APP_TYPE == eAppType.lite )
		{
			if ( RRAdSystem.INSTANCE != null )
			{
				RRAdSystem.INSTANCE.ShowBannerAd( true );
			}

			CONST.NEXT_LOADING	= GameManager.GetLevelName( eGameState.gamestate_main_menu );
			StartCoroutine( LoadLevelByName( eGameState.gamestate_upgrade ) );
		}
		else
		{
			StartCoroutine( LoadLevelByName( eGameState.gamestate_main_menu ) );
		}
	}

	private void OnGoToMainMenuNo()
	{
		// Declining only restores the gamepad highlight.
		if (RRInput.AnyActiveController())
		{
			FindNextNav();
		}
	}

	private void OnExitRace()
	{
		Debug.Log( "OnExitRace->" );

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// Same popup text as the main menu exit, with its own yes and no callbacks.
		PopUpController.INSTANCE.ShowYesNoPopup( Language.Get( "pause_confirm" ),
			Language.Get( "text_do_you_want_exit" ).ToUpper(), this, "OnExitRaceYes",
			"OnExitRaceNo", 0, false );
	}

	private void OnExitRaceYes()
	{
		// The exit is logged with the current play mode before the level is torn down.
		System.Collections.Generic.Dictionary<string,string> _dicParams = new System.Collections.Generic.Dictionary<string,string>();
		_dicParams.Add( eLocalyticsKey.ExitRaceMode.ToString(), GameManager.Instance.PlayMode.ToString() );
		FlurryAndroid.logEvent( eLocalyticsEventTag.ExitRaceEvent.ToString(), _dicParams );

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.SELECTION_SOUND );
		}

		GameController.GetInstance().GameCurrentState	= GameState.GameEnding;
		GameController.GetInstance().CleanUpLevel();
		Time.timeScale	= 2f;

		// gamestate_none is only a starting value; each branch except tutorial assigns a
		// destination. For example, a practice run goes to race results after its score is closed
		// with PRACTICE_END.
		eGameState nextGameState	= eGameState.gamestate_none;

		if ( GameManager.Instance.PlayMode == ePlayMode.playmode_practice )
		{
			nextGameState	= eGameState.gamestate_race_results;
			GameController.GetInstance().UpdateScore( GameEvent.PRACTICE_END );
		}
		else if ( GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer )
		{
			nextGameState	= eGameState.gamestate_multiplayer;
		}
		else if ( GameManager.Instance.PlayMode == ePlayMode.playmode_tournament )
		{
			nextGameState	= eGameState.gamestate_drift_battle;
		}
		else if ( GameManager.Instance.PlayMode == ePlayMode.playmode_tutorial )
		{
			// The tutorial loads the level named by CONST.TUTORIAL_LOADED_BY and returns, skipping
			// the lite-app upgrade detour below.
			StartCoroutine( LevelLoading.INSTANCE.LoadLevelByName( CONST.TUTORIAL_LOADED_BY ) );
			return;
		}
		else
		{
			nextGameState	= eGameState.gamestate_select_course;
		}

		// As with the main menu exit, the lite app routes through the upgrade scene with the real
		// destination in CONST.NEXT_LOADING.
		if ( CONST.APP_TYPE == eAppType.lite )
		{
			if ( RRAdSystem.INSTANCE != null )
				RRAdSystem.INSTANCE.ShowBannerAd( true );

			CONST.NEXT_LOADING	= GameManager.GetLevelName( nextGameState );
			StartCoroutine( LoadLevelByName( eGameState.gamestate_upgrade ) );
		}
		else
		{
			StartCoroutine( LoadLevelByName( nextGameState ) );
		}
	}

	private void OnExitRaceNo()
	{
		if (RRInput.AnyActiveController())
		{
			// Puts the gamepad highlight back on the exit race button that opened the popup.
			GameObject UI2ExitRaceBtnGO = GameUtil.FindChildByName(m_gameOptionsPanel, "UI2ExitRaceBtn");
			SetNavBy(UI2ExitRaceBtnGO);
		}
	}

	private void OnDeviceBack( ref eInputEvent evt )
	{
		// Back toggles pause: it resumes when paused and pauses when the game is running.
		if ( isPaused )
		{
			OnResume();
		}
		else if ( GameController.GetInstance().GameCurrentState == GameState.GameRunning && isPaused == false )
		{
			OnPause();
		}
	}

	protected override void OnControllerBack(ref eInputEvent evt)
	{
		// Bound to both cancel and device back in OnEnable. From main settings it returns to the
		// options panel, elsewhere while paused it resumes, and when not paused it does nothing.
		if (isPaused)
		{
			if (mainSettingsVisible)
			{
				SetGameOptionsVisible();
			}
			else
			{
				OnResume();
			}
		}
	}

	public void OnPause()
	{
		isPaused	= true;
		// The control and steering buttons are blocked from touch while a gamepad is in use, and
		// OnResume turns touch back on.
		m_controlExtBtn.touchEnable	= !RRInput.AnyActiveController();
		m_steeringTypeBtn.touchEnable	= !RRInput.AnyActiveController();
		PlaySoundById( UISound.EXTRA_SOUND );

		// In multiplayer the pause is also requested through GameController.
		if ( GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer )
		{
			GameController.GetInstance().SendPauseRequest();
		}

		// SendMessage reaches OnGamePause on the components of GameController's object; the menu
		// is shown after that.
		GameController.GetInstance().SendMessage( "OnGamePause", new GameEvent( GameEvent.PAUSE_GAME ) );
		SetVisible( true );

		if (RRInput.AnyActiveController())
		{
			FindNextNav();
		}
	}

	public void OnResume()
	{
		isPaused	= false;
		// Touch is turned back on whatever the controller state, undoing OnPause and
		// OnGamePadOpen.
		m_controlExtBtn.touchEnable	= true;
		m_steeringTypeBtn.touchEnable	= true;

		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		if ( GameManager.Instance.PlayMode == ePlayMode.playmode_multiplayer )
		{
			GameController.GetInstance().SendResumeRequest();
		}

		// Resume is signalled to GameController's object the same way as the pause.
		GameController.GetInstance().SendMessage( "OnGameResume", new GameEvent( GameEvent.RESUME_GAME ) );
	}

	private void OnChangePosition()
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// Swaps to the change-position panel, switches the edit-mode handler on and brings the HUD
		// to the front.
		SetChangePositionVisible();
		UIEditModeHandler.INSTANCE.uiEditState	= true;
		UIEditModeHandler.INSTANCE.SetFrontUI();

		System.Collections.Generic.Dictionary<string, string> _dicParams = new System.Collections.Generic.Dictionary<string, string>();
		_dicParams.Add( eLocalyticsKey.HUDPositionChange.ToString(), "ChangePosition" );
		FlurryAndroid.logEvent( eLocalyticsEventTag.InGameAdjustControl.ToString(), _dicParams );
	}

	private void OnConfirmChangePosition()
	{
		// The flag is set first so that SetAdjustControlsVisible at the end plays the selection
		// sound. Edit mode is closed, input unlocked and the HUD controllers refreshed before the
		// HUD is sent back.
		playSelectionSound = true;
		UIEditModeHandler.INSTANCE.uiEditState	= false;
		UIManager.instance.UnlockInput();
		HUDController.GetInstance().UpdateUIControllers();
		UIEditModeHandler.INSTANCE.SetBackUI();
		SetAdjustControlsVisible();
	}

	private void OnResetToDefaultPosition()
	{
		if ( UISoundController.GetInstance() )
		{
			UISoundController.GetInstance().PlaySoundById( UISound.TOGGLE_SOUND );
		}

		// Unlocks input and puts the HUD hands back at their default positions.
		UIManager.instance.UnlockInput();
		UIEditModeHandler.INSTANCE.ResetToDefaultHandPosition();
	}

	private void OnEnable()
	{
		// Handlers are bound only if the input singleton exists; OnDisable unbinds the same method
		// groups so a disabled menu gets no callbacks.
		if (RRInput.Instance)
		{
			RRInput.Instance.BindNavigateEvent( OnChangeNavigation );
			RRInput.Instance.BindOkEvent( OnItemSelect );
			RRInput.Instance.BindCancelEvent( OnControllerBack );
			RRInput.Instance.BindDeviceBackEvent( OnControllerBack );
			RRInput.Instance.BindListenToActivity( OnActivity );
			RRInput.Instance.BindListenToTouch( OnTouch );
		}

		// The popup events are static, so OnDisable removes them to stop them holding a reference
		// to this component.
		PopUpController.onPopupDone += OnPopupDone;
		PopUpController.onPopupOpen += OnPopupOpen;
	}

	private void OnDisable()
	{
		if (RRInput.Instance)
		{
			RRInput.Instance.UnbindNavigateEvent( OnChangeNavigation );
			RRInput.Instance.UnbindOkEvent( OnItemSelect );
			RRInput.Instance.UnbindCancelEvent( OnControllerBack );
			RRInput.Instance.UnbindDeviceBackEvent( OnControllerBack );
			RRInput.Instance.UnbindListenToActivity( OnActivity );
			RRInput.Instance.UnbindListenToTouch( OnTouch );
		}

		PopUpController.onPopupDone -= OnPopupDone;
		PopUpController.onPopupOpen -= OnPopupOpen;
	}

	protected override void OnGamePadOpen()
	{
		base.OnGamePadOpen();

		// Skipped until Start has cached the buttons; while a gamepad is open, these two buttons
		// ignore touch.
		if( m_controlExtBtn &&
			m_steeringTypeBtn )
		{
			m_controlExtBtn.touchEnable	= false;
			m_steeringTypeBtn.touchEnable	= false;
		}
	}

	protected override void OnGamePadClose()
	{
		base.OnGamePadClose();

		// Restores touch on the same two buttons.
		if( m_controlExtBtn &&
			m_steeringTypeBtn )
		{
			m_controlExtBtn.touchEnable	= true;
			m_steeringTypeBtn.touchEnable	= true;
		}
	}

	protected override bool CanBeActiveNav()
	{
		// Gamepad navigation is live only while the game is paused and no popup is open.
		return !PopUpController.INSTANCE.IsPopupActive() && GameController.GetInstance().GameCurrentState == GameState.GamePaused;
	}
}
