/*
 * Lets the player drag the driving HUD controls to new places on screen and keeps those places in
 * player preferences. InitializeEditMode must run before anything else. It chooses per-device
 * default positions from CONST.GAME_UI and finds the HUD child objects under this GameObject. It
 * then calls InitializeUI, which places each control at its stored or default position, builds hit
 * rects and mirrors the HUD for the left-hand layout. While uiEditState is true, Update passes
 * mouse or first-touch input to SetButtonTouched, which picks the control under the pointer, and
 * to UpdateButtonPos, which moves that control, saves it and rebuilds its rect. ChangeHandPosition
 * and ResetToDefaultHandPosition rewrite the stored positions and then rerun InitializeUI to apply
 * them.
 */
using System;
using UnityEngine;

public class UIEditModeHandler : MonoBehaviour
{
	/// <summary>
	/// Stays null until InitializeEditMode runs, which assigns the most recently initialised
	/// handler.
	/// </summary>
	public static UIEditModeHandler INSTANCE = null;
	private const int EDGE_RESTRICTION = 100;

	/// <summary>
	/// Holds the string id of the control being dragged, or "none". SetButtonTouched and
	/// UpdateButtonPos must use the same ids ("ebreak", "steering", "gaspedal", "gaspedalRev",
	/// "throttleA", "throttleB").
	/// </summary>
	private string touchedButton = "none";
	/// <summary>
	/// Holds the latest pointer position in screen coordinates, from the mouse or from touch 0. It
	/// is written before each SetButtonTouched or UpdateButtonPos call, which read it rather than
	/// taking a parameter.
	/// </summary>
	private Vector3 inputPos;

    /// <summary>
    /// Serves as the root searched for every HUD child. The device-specific initialisers always set
    /// it to this component's own GameObject.
    /// </summary>
    private GameObject UI_ELEMENTS_GO;

    public bool isTouched;
	private Rect ButtonEditBlock;

    /// <summary>
    /// Each entry bundles the control's toggle element, its progress bar (throttles only), its
    /// device default local position and its hit rect. InitializeUI and UpdateButtonPos refresh the
    /// rect.
    /// </summary>
    public UIBTN_INFO ebreakBtnInfo;
    public UIBTN_INFO gaspedalBtnInfo;
    public UIBTN_INFO gaspedalRevBtnInfo;
    public UIBTN_INFO throttleABtnInfo;
    public UIBTN_INFO throttleBBtnInfo;
    public UIBTN_INFO steeringBtnInfo;

    /// <summary>
    /// These are the container objects that are moved, mirrored and pushed in depth. The elements
    /// in the info entries are found beneath them.
    /// </summary>
    private GameObject ebreakBtnObject;
    private GameObject gaspedalBtnObject;
    private GameObject gaspedalRevBtnObject;
    private GameObject throttleABtnObject;
    private GameObject throttleBBtnObject;
    private GameObject steeringBtnObject;
    /// <summary>
    /// The pause background is only mirrored, by scale and on some devices by position. It is never
    /// hit-tested or dragged.
    /// </summary>
    private GameObject pauseBtnObject;

    /// <summary>
    /// When true, Update runs the drag handling each frame and InitializeUI brings the controls to
    /// the front depth.
    /// </summary>
    public bool uiEditState = false;

	/// <summary>
	/// Order matters here: the device initialiser fills the object fields, and InitializeUI and
	/// SetOpacity then dereference them. Calling either one first would throw on the null objects.
	/// </summary>
	public void InitializeEditMode(){
		INSTANCE = this;

		// Every UI type not listed falls through to the iPhone layout. Retina shares the iPhone
		// defaults, and iPad Retina shares the iPad ones.
		if(CONST.GAME_UI == UIType.UIIphone || CONST.GAME_UI == UIType.UIRetina)
			InitializeUIIphone();
		else if (CONST.GAME_UI == UIType.UIIphone5)
			InitializeUIIphone5();
		else if(CONST.GAME_UI == UIType.UIIpad || CONST.GAME_UI == UIType.UIIpadRetina)
			InitializeUIIpad();
		else if(CONST.GAME_UI == UIType.UIAndroidTablet || CONST.GAME_UI == UIType.UIAndroidClassic || CONST.GAME_UI == UIType.UIMetro || CONST.GAME_UI == UIType.UIPSVita)
			InitializeUIAndroid();
		else
			InitializeUIIphone();

		Debug.Log(CONST.GAME_UI);
        
		ButtonEditBlock = new Rect(0,0,Screen.width,Screen.height);

		// Applies stored or default positions, hit rects and mirroring, then tints every control
		// with the saved HUD opacity.
		InitializeUI();
		SetOpacity(GAME_SETTINGS.HUDOpcacity);
    }

	/// <summary>
	/// Looks up the HUD containers and their inner controls, and records default local positions
	/// for the iPhone and Retina screen layout.
	/// </summary>
	private void InitializeUIIphone(){

        UI_ELEMENTS_GO = this.gameObject;

		ebreakBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_EBRAKE");
        ebreakBtnInfo = default(UIBTN_INFO);
        ebreakBtnInfo.element = ebreakBtnObject.transform.FindChild("EBRAKE").GetComponent<UIStateToggleBtn>();
        // Default positions are local positions for the right-hand layout. The left-hand layout
        // uses the same values with X negated (see DefaultTiltLayout).
        ebreakBtnInfo.defaultPos = new Vector3(-13.02958f, -7.951964f, 0f);

        gaspedalBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL");
        gaspedalBtnInfo = default(UIBTN_INFO);
        gaspedalBtnInfo.element = gaspedalBtnObject.transform.FindChild("GASPEDAL").GetComponent<UIStateToggleBtn>();
        gaspedalBtnInfo.defaultPos = new Vector3(13.07908f, -7.373943f, 0f);

        gaspedalRevBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL_REVERSE_ARROW");
        gaspedalRevBtnInfo = default(UIBTN_INFO);
        gaspedalRevBtnInfo.element = gaspedalRevBtnObject.transform.FindChild("GASPEDAL_REVERSE_ARROW").GetComponent<UIStateToggleBtn>();
        gaspedalRevBtnInfo.defaultPos = new Vector3(9.62361f, -7.794208f, 0f);

        throttleABtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_A");
        throttleABtnInfo = default(UIBTN_INFO);
		// The throttle containers carry two parts: an arrow toggle, used for tinting and for
		// throttle A's rect width, and a progress bar, whose size and camera drive hit-testing and
		// dragging.
		throttleABtnInfo.element = GameUtil.FindChildByName(throttleABtnObject, "THROTTLE_REVERSE_ARROW_A").GetComponent<UIStateToggleBtn>();
		throttleABtnInfo.pbelement = GameUtil.FindChildByName(throttleABtnObject, "THROTTLEBAR_A").GetComponent<UIProgressBar>();
        throttleABtnInfo.defaultPos = new Vector3 (13.05369f, -1.385984f, 0f);

        throttleBBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_B");
        throttleBBtnInfo = default(UIBTN_INFO);
		throttleBBtnInfo.element = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLE_REVERSE_ARROW_B").GetComponent<UIStateToggleBtn>();
		throttleBBtnInfo.pbelement = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLEBAR_B").GetComponent<UIProgressBar>();
        throttleBBtnInfo.defaultPos = new Vector3(13.32087f, -1.620082f, 0f);

        steeringBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_STEERING");
        steeringBtnInfo = default(UIBTN_INFO);
        steeringBtnInfo.element = steeringBtnObject.transform.FindChild("STEERING").GetComponent<UIStateToggleBtn>();
        // Steering sits at X 0, so mirroring X for the left-hand layout leaves it centred.
        steeringBtnInfo.defaultPos = new Vector3(0f, -5.567276f, 0f);

        // The pause background gets no default position or info entry, because it is not
        // draggable.
        pauseBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_PAUSE_BG");

	}

	/// <summary>
	/// Uses the same lookups as the iPhone initialiser but wider default X offsets; for example,
	/// the e-brake sits at -15.77585 instead of -13.02958.
	/// </summary>
	private void InitializeUIIphone5(){
        UI_ELEMENTS_GO = this.gameObject;
        
        ebreakBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_EBRAKE");
        ebreakBtnInfo = default(UIBTN_INFO);
        ebreakBtnInfo.element = ebreakBtnObject.transform.FindChild("EBRAKE").GetComponent<UIStateToggleBtn>();
        ebreakBtnInfo.defaultPos = new Vector3(-15.77585f, -7.951964f, 0f);
        
        gaspedalBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL");
        gaspedalBtnInfo = default(UIBTN_INFO);
        gaspedalBtnInfo.element = gaspedalBtnObject.transform.FindChild("GASPEDAL").GetComponent<UIStateToggleBtn>();
        gaspedalBtnInfo.defaultPos = new Vector3(15.72839f, -7.373943f, 0f);
        
        gaspedalRevBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL_REVERSE_ARROW");
        gaspedalRevBtnInfo = default(UIBTN_INFO);
        gaspedalRevBtnInfo.element = gaspedalRevBtnObject.transform.FindChild("GASPEDAL_REVERSE_ARROW").GetComponent<UIStateToggleBtn>();
        gaspedalRevBtnInfo.defaultPos = new Vector3(12.27292f, -7.794208f, 0f);
        
        throttleABtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_A");
        throttleABtnInfo = default(UIBTN_INFO);
        throttleABtnInfo.element = GameUtil.FindChildByName(throttleABtnObject, "THROTTLE_REVERSE_ARROW_A").GetComponent<UIStateToggleBtn>();
        throttleABtnInfo.pbelement = GameUtil.FindChildByName(throttleABtnObject, "THROTTLEBAR_A").GetComponent<UIProgressBar>();
        throttleABtnInfo.defaultPos = new Vector3 (15.703f, -1.385984f, 0f);
        
        throttleBBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_B");
        throttleBBtnInfo = default(UIBTN_INFO);
        throttleBBtnInfo.element = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLE_REVERSE_ARROW_B").GetComponent<UIStateToggleBtn>();
        throttleBBtnInfo.pbelement = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLEBAR_B").GetComponent<UIProgressBar>();
        throttleBBtnInfo.defaultPos = new Vector3(15.97019f, -1.620082f, 0f);
        
        steeringBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_STEERING");
        steeringBtnInfo = default(UIBTN_INFO);
        steeringBtnInfo.element = steeringBtnObject.transform.FindChild("STEERING").GetComponent<UIStateToggleBtn>();
        steeringBtnInfo.defaultPos = new Vector3(0f, -5.567276f, 0f);
        
        pauseBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_PAUSE_BG");

		// On this device only, the pause background's world X is negated at start-up for the
		// left-hand layout. ChangeHandPosition negates it again on each hand swap.
		if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_left)
				pauseBtnObject.transform.position = new Vector3(-pauseBtnObject.transform.position.x, pauseBtnObject.transform.position.y, pauseBtnObject.transform.position.z);
	}
	
	/// <summary>
	/// Holds the iPad and iPad Retina defaults, which sit lower: steering at Y -5 and the throttles
	/// near Y -4.2.
	/// </summary>
	private void InitializeUIIpad(){
        UI_ELEMENTS_GO = this.gameObject;
        
        ebreakBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_EBRAKE");
        ebreakBtnInfo = default(UIBTN_INFO);
        ebreakBtnInfo.element = ebreakBtnObject.transform.FindChild("EBRAKE").GetComponent<UIStateToggleBtn>();
        ebreakBtnInfo.defaultPos = new Vector3(-12.01704f, -8.633652f, 0f);
        
        gaspedalBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL");
        gaspedalBtnInfo = default(UIBTN_INFO);
        gaspedalBtnInfo.element = gaspedalBtnObject.transform.FindChild("GASPEDAL").GetComponent<UIStateToggleBtn>();
        gaspedalBtnInfo.defaultPos = new Vector3(12.01795f, -8.239578f, 0f);
        
        gaspedalRevBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL_REVERSE_ARROW");
        gaspedalRevBtnInfo = default(UIBTN_INFO);
        gaspedalRevBtnInfo.element = gaspedalRevBtnObject.transform.FindChild("GASPEDAL_REVERSE_ARROW").GetComponent<UIStateToggleBtn>();
        gaspedalRevBtnInfo.defaultPos = new Vector3(9.211572f, -8.501504f, 0f);
        
        throttleABtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_A");
        throttleABtnInfo = default(UIBTN_INFO);
        throttleABtnInfo.element = GameUtil.FindChildByName(throttleABtnObject, "THROTTLE_REVERSE_ARROW_A").GetComponent<UIStateToggleBtn>();
        throttleABtnInfo.pbelement = GameUtil.FindChildByName(throttleABtnObject, "THROTTLEBAR_A").GetComponent<UIProgressBar>();
        throttleABtnInfo.defaultPos = new Vector3 (12.05945f, -4.242447f, 0f);
        
        throttleBBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_B");
        throttleBBtnInfo = default(UIBTN_INFO);
        throttleBBtnInfo.element = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLE_REVERSE_ARROW_B").GetComponent<UIStateToggleBtn>();
        throttleBBtnInfo.pbelement = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLEBAR_B").GetComponent<UIProgressBar>();
        throttleBBtnInfo.defaultPos = new Vector3(12.0769f, -4.28105f, 0f);
        
        steeringBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_STEERING");
        steeringBtnInfo = default(UIBTN_INFO);
        steeringBtnInfo.element = steeringBtnObject.transform.FindChild("STEERING").GetComponent<UIStateToggleBtn>();
        steeringBtnInfo.defaultPos = new Vector3(0f, -5f, 0f);
        
        pauseBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_PAUSE_BG");


	}
	
	/// <summary>
	/// Holds the shared defaults for the Android tablet, Android classic, Metro and PS Vita UI
	/// types.
	/// </summary>
	private void InitializeUIAndroid(){
        UI_ELEMENTS_GO = this.gameObject;

		Debug.Log("InitializeUIAndroid");

		ebreakBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_EBRAKE");
		ebreakBtnInfo = default(UIBTN_INFO);
		ebreakBtnInfo.element = ebreakBtnObject.transform.FindChild("EBRAKE").GetComponent<UIStateToggleBtn>();
		ebreakBtnInfo.defaultPos = new Vector3(-15.26469f, -8.351919f, 0f);
		Debug.Log(ebreakBtnInfo.defaultPos);

		gaspedalBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL");
		gaspedalBtnInfo = default(UIBTN_INFO);
		gaspedalBtnInfo.element = gaspedalBtnObject.transform.FindChild("GASPEDAL").GetComponent<UIStateToggleBtn>();
		gaspedalBtnInfo.defaultPos = new Vector3(15.06437f, -7.582398f, 0f);

		gaspedalRevBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_GASPEDAL_REVERSE_ARROW");
		gaspedalRevBtnInfo = default(UIBTN_INFO);
		gaspedalRevBtnInfo.element = gaspedalRevBtnObject.transform.FindChild("GASPEDAL_REVERSE_ARROW").GetComponent<UIStateToggleBtn>();
		gaspedalRevBtnInfo.defaultPos = new Vector3(11.2183f, -7.99893f, 0f);
		
		throttleABtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_A");
		throttleABtnInfo = default(UIBTN_INFO);
		throttleABtnInfo.element = GameUtil.FindChildByName(throttleABtnObject, "THROTTLE_REVERSE_ARROW_A").GetComponent<UIStateToggleBtn>();
		throttleABtnInfo.pbelement = GameUtil.FindChildByName(throttleABtnObject, "THROTTLEBAR_A").GetComponent<UIProgressBar>();
		throttleABtnInfo.defaultPos = new Vector3 (15.1718f, -1.552034f, 0f);
		
		throttleBBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_THROTTLEBAR_B");
		throttleBBtnInfo = default(UIBTN_INFO);
		throttleBBtnInfo.element = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLE_REVERSE_ARROW_B").GetComponent<UIStateToggleBtn>();
		throttleBBtnInfo.pbelement = GameUtil.FindChildByName(throttleBBtnObject, "THROTTLEBAR_B").GetComponent<UIProgressBar>();
		throttleBBtnInfo.defaultPos = new Vector3(15.36119f, -1.691974f, 0f);
		
		steeringBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_STEERING");
		steeringBtnInfo = default(UIBTN_INFO);
		steeringBtnInfo.element = steeringBtnObject.transform.FindChild("STEERING").GetComponent<UIStateToggleBtn>();
		steeringBtnInfo.defaultPos = new Vector3(0f, -4.471629f, 0f);
		
		pauseBtnObject = GameUtil.FindChildByName(UI_ELEMENTS_GO, "HUD_PAUSE_BG");

	}

	/// <summary>
	/// Drag handling happens only while edit mode is on. Otherwise the HUD keeps the positions
	/// InitializeUI gave it.
	/// </summary>
	void Update()
	{
		if(uiEditState){
			UpdateUIForEditMode();
		}
	}

	/// <summary>
	/// Returns the six draggable containers to local depth 0 without moving them in X or Y. The
	/// pause background is left alone.
	/// </summary>
	public void SetBackUI(){

		ebreakBtnObject.transform.localPosition = new Vector3(ebreakBtnObject.transform.localPosition.x,ebreakBtnObject.transform.localPosition.y,0);
		gaspedalBtnObject.transform.localPosition = new Vector3(gaspedalBtnObject.transform.localPosition.x,gaspedalBtnObject.transform.localPosition.y,0);
		gaspedalRevBtnObject.transform.localPosition = new Vector3(gaspedalRevBtnObject.transform.localPosition.x,gaspedalRevBtnObject.transform.localPosition.y,0);
		throttleABtnObject.transform.localPosition = new Vector3(throttleABtnObject.transform.localPosition.x,throttleABtnObject.transform.localPosition.y,0);
		throttleBBtnObject.transform.localPosition = new Vector3(throttleBBtnObject.transform.localPosition.x,throttleBBtnObject.transform.localPosition.y,0);
		steeringBtnObject.transform.localPosition = new Vector3(steeringBtnObject.transform.localPosition.x,steeringBtnObject.transform.localPosition.y,0);
	}

	/// <summary>
	/// Moves the six draggable containers to local depth -9 and keeps X and Y. InitializeUI calls
	/// this whenever uiEditState is true, so the front depth is reapplied after each re-layout.
	/// </summary>
	public void SetFrontUI(){

		ebreakBtnObject.transform.localPosition = new Vector3(ebreakBtnObject.transform.localPosition.x,ebreakBtnObject.transform.localPosition.y,-9);
		gaspedalBtnObject.transform.localPosition = new Vector3(gaspedalBtnObject.transform.localPosition.x,gaspedalBtnObject.transform.localPosition.y,-9);
		gaspedalRevBtnObject.transform.localPosition = new Vector3(gaspedalRevBtnObject.transform.localPosition.x,gaspedalRevBtnObject.transform.localPosition.y,-9);
		throttleABtnObject.transform.localPosition = new Vector3(throttleABtnObject.transform.localPosition.x,throttleABtnObject.transform.localPosition.y,-9);
		throttleBBtnObject.transform.localPosition = new Vector3(throttleBBtnObject.transform.localPosition.x,throttleBBtnObject.transform.localPosition.y,-9);
		steeringBtnObject.transform.localPosition = new Vector3(steeringBtnObject.transform.localPosition.x,steeringBtnObject.transform.localPosition.y,-9);
	}

	/// <summary>
	/// Each stored position is read through GetUIData. A result of Vector3.zero is taken as
	/// "nothing stored", and the device default is used instead.
	/// </summary>
	public void InitializeUI(){
        
		// The stored value is fetched twice here: once for the zero test and once for the
		// assignment.
		ebreakBtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_EBREAK_BUTTON) == Vector3.zero) ? ebreakBtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_EBREAK_BUTTON);
        gaspedalBtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_GASPEDAL_BUTTON) == Vector3.zero) ? gaspedalBtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_GASPEDAL_BUTTON);
        gaspedalRevBtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_GASPEDALREV_BUTTON) == Vector3.zero) ? gaspedalRevBtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_GASPEDALREV_BUTTON);
        throttleABtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_THROTTLEA_BUTTON) == Vector3.zero) ? throttleABtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_THROTTLEA_BUTTON);
        throttleBBtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_THROTTLEB_BUTTON) == Vector3.zero) ? throttleBBtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_THROTTLEB_BUTTON);
        steeringBtnObject.transform.localPosition = (UIEditModeHandler.GetUIData(CONST.KEY_STEERING_BUTTON) == Vector3.zero) ? steeringBtnInfo.defaultPos : UIEditModeHandler.GetUIData(CONST.KEY_STEERING_BUTTON);

        // The rects have to be built after the positions are set, because they are built around
        // each container's world position. SetButtonTouched later tests them against screen-space
        // input.
        ebreakBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(ebreakBtnObject.transform.position, ebreakBtnInfo.element.width, ebreakBtnInfo.element.height);
        gaspedalBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(gaspedalBtnObject.transform.position, gaspedalBtnInfo.element.width, gaspedalBtnInfo.element.height);
        gaspedalRevBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(gaspedalRevBtnObject.transform.position, gaspedalRevBtnInfo.element.width, gaspedalRevBtnInfo.element.height);
        // The throttle rects pass the bar's height as the width argument and its width as the
        // height. Throttle A also adds the arrow's width and the bar's height, while throttle B
        // uses the bar alone.
        throttleABtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(throttleABtnObject.transform.position, throttleABtnInfo.pbelement.height + throttleABtnInfo.element.width ,throttleABtnInfo.pbelement.width + throttleABtnInfo.pbelement.height);
        throttleBBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(throttleBBtnObject.transform.position, throttleBBtnInfo.pbelement.height , throttleBBtnInfo.pbelement.width);
        steeringBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(steeringBtnObject.transform.position, steeringBtnInfo.element.width, steeringBtnInfo.element.height);

		// With the left-hand layout, the five side controls and the pause background get X scale
		// -1 so they are mirrored. Steering is not rescaled, so it keeps whatever scale it already
		// had.
		if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){
			ebreakBtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			gaspedalBtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			gaspedalRevBtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			throttleABtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			throttleBBtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			pauseBtnObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		}
		else{
			ebreakBtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			gaspedalBtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			gaspedalRevBtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			throttleABtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			throttleBBtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
			pauseBtnObject.transform.localScale = new Vector3(-1.0f,1.0f,1.0f);
		}

		// The positions set above all have local Z from storage or defaults (saved with Z 0), so
		// edit mode must push them forward again.
		if(uiEditState){
			SetFrontUI();
		}
    }

	/// <summary>
	/// The default layout depends on the steering type, because the virtual wheel needs its own
	/// corner. Either layout method writes and saves the positions, and InitializeUI then reads
	/// them back, rebuilds the rects and reapplies mirroring.
	/// </summary>
	public void ResetToDefaultHandPosition(){

		if(GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel){
			DefaultSteeringLayout();
		}
		else{
			DefaultTiltLayout();
		}

		InitializeUI();

	}

	/// <summary>
	/// Negates each draggable container's local X, saves all positions and re-lays out the HUD. For
	/// example, an iPhone e-brake at X -13.02958 moves to X 13.02958, is saved, and InitializeUI
	/// reads that non-zero value back and places it there.
	/// </summary>
	public void ChangeHandPosition() {

		// Local Z is forced to 0 here. If edit mode is on, InitializeUI at the end moves the
		// controls to the front depth again.
		ebreakBtnObject.transform.localPosition = new Vector3(-ebreakBtnObject.transform.localPosition.x,ebreakBtnObject.transform.localPosition.y,0);
		gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnObject.transform.localPosition.x,gaspedalBtnObject.transform.localPosition.y,0);
		gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnObject.transform.localPosition.x,gaspedalRevBtnObject.transform.localPosition.y,0);
		throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnObject.transform.localPosition.x,throttleABtnObject.transform.localPosition.y,0);
		throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnObject.transform.localPosition.x,throttleBBtnObject.transform.localPosition.y,0);
		steeringBtnObject.transform.localPosition = new Vector3(-steeringBtnObject.transform.localPosition.x,steeringBtnObject.transform.localPosition.y,0);

		// Only iPhone 5 mirrors the pause background by position, which matches its start-up flip.
		// Other devices rely on the scale mirroring in InitializeUI alone.
		if(CONST.GAME_UI == UIType.UIIphone5)
			pauseBtnObject.transform.position = new Vector3(-pauseBtnObject.transform.position.x, pauseBtnObject.transform.position.y, pauseBtnObject.transform.position.z);

		UIEditModeHandler.SaveUIData(CONST.KEY_EBREAK_BUTTON, ebreakBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDAL_BUTTON, gaspedalBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDALREV_BUTTON, gaspedalRevBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_STEERING_BUTTON, steeringBtnObject.transform.localPosition);
		// Both throttle keys are saved from the active style's container, so after InitializeUI
		// both bars sit at the active bar's mirrored spot.
		if(GAME_SETTINGS.ThrottleStyle == eThrottleStyle.style_a){
			UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, throttleABtnObject.transform.localPosition);
			UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, throttleABtnObject.transform.localPosition);
		}
		else{
			UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, throttleBBtnObject.transform.localPosition);
			UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, throttleBBtnObject.transform.localPosition);
		}

			
		// Re-reading the saved values also rebuilds the hit rects around the new positions and
		// applies the X scale for the current GAME_SETTINGS.HUDLayout.
		InitializeUI();
    }

	/// <summary>
	/// Runs one press, drag and release cycle. The press locks UIManager input and picks a control,
	/// each held frame moves it, and the release clears the selection and unlocks input.
	/// </summary>
	public void UpdateUIForEditMode(){
		// The Windows and macOS editors and the macOS player use the left mouse button. Every
		// other platform uses touch 0 only, so extra fingers are ignored.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer){
			// Only the frame of the press hit-tests. Later held frames move whatever was picked
			// then.
			if(Input.GetMouseButtonDown(0)){
				UIManager.instance.LockInput();
				inputPos = Input.mousePosition;
				SetButtonTouched();
				UnityEngine.Debug.Log("pause panel lock");
			}
			else if(Input.GetMouseButton(0)){
				inputPos = Input.mousePosition;
				UpdateButtonPos();
			}
			else if(Input.GetMouseButtonUp(0)){
				// Clearing to "none" stops UpdateButtonPos from moving anything until the next
				// press picks a control.
				touchedButton = "none";
				UnityEngine.Debug.Log("pause panel unlock");
				UIManager.instance.UnlockInput();
			}
		}
		else if(Input.touchCount > 0){
			// This branch only runs while at least one touch exists. With no touches, nothing
			// changes that frame.
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				UIManager.instance.LockInput();
				inputPos = Input.GetTouch(0).position;
				SetButtonTouched();
				UnityEngine.Debug.Log("pause panel lock");
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary){
				inputPos = Input.GetTouch(0).position;
				UpdateButtonPos();
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
				touchedButton = "none";
				UnityEngine.Debug.Log("pause panel unlock");
				UIManager.instance.UnlockInput();
			}
		}

	}

	/// <summary>
	/// The checks run in a fixed order, and the first rect containing the point wins. Where rects
	/// overlap, the e-brake takes priority, then steering, the pedals and the throttles. Controls
	/// that the current settings leave out, such as the pedals under throttle control, are never
	/// picked. If no rect matches, touchedButton keeps its value, which is normally "none" after
	/// the last release.
	/// </summary>
	public void SetButtonTouched(){
        if (ebreakBtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "ebreak";
        }
        else if (GAME_SETTINGS.SteeringType == eSteeringType.virtual_wheel && steeringBtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "steering";
        }
        else if (GAME_SETTINGS.ControlType == eControlType.pedal && gaspedalBtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "gaspedal";
        }
        else if (GAME_SETTINGS.ControlType == eControlType.pedal && gaspedalRevBtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "gaspedalRev";
        }
        else if (GAME_SETTINGS.ControlType == eControlType.throttle && GAME_SETTINGS.ThrottleStyle == eThrottleStyle.style_a && throttleABtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "throttleA";
        }
        else if (GAME_SETTINGS.ControlType == eControlType.throttle && GAME_SETTINGS.ThrottleStyle == eThrottleStyle.style_b && throttleBBtnInfo.buttonRect.Contains(inputPos))
        {
            touchedButton = "throttleB";
        }
	}

    /**
    * update button position on touch drag;
    */
    public void UpdateButtonPos()
    {
        // For every control, the screen point is converted to a world point through that control's
        // render camera. The container is moved there, and the position is saved with Z cleared.
        // The hit rect is then rebuilt so the next press finds the control at its new place.
        if (touchedButton == "ebreak")
        {
			// The screen point is projected at a distance of 12 along the camera's view, and that
			// distance sets the world depth the container is moved to.
			Vector3 pos = ebreakBtnInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            ebreakBtnObject.transform.position = pos;
            // The saved Z is 0 even though the container's world Z comes from the projection.
            // InitializeUI later applies the saved vector as a local position.
            UIEditModeHandler.SaveUIData(CONST.KEY_EBREAK_BUTTON,new Vector3(pos.x,pos.y,0));
            ebreakBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, ebreakBtnInfo.element.width, ebreakBtnInfo.element.height);
        }
        else if (touchedButton == "steering")
        {
			Vector3 pos = steeringBtnInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            steeringBtnObject.transform.position = pos;
            UIEditModeHandler.SaveUIData(CONST.KEY_STEERING_BUTTON,new Vector3(pos.x,pos.y,0));
            steeringBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, steeringBtnInfo.element.width, steeringBtnInfo.element.height);
        }
        else if (touchedButton == "gaspedal")
        {
			Vector3 pos = gaspedalBtnInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            gaspedalBtnObject.transform.position = pos;
            UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDAL_BUTTON, new Vector3(pos.x, pos.y, 0));
            gaspedalBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, gaspedalBtnInfo.element.width, gaspedalBtnInfo.element.height);
        }
        else if (touchedButton == "gaspedalRev")
        {
			Vector3 pos = gaspedalRevBtnInfo.element.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            gaspedalRevBtnObject.transform.position = pos;
            UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDALREV_BUTTON, new Vector3(pos.x, pos.y, 0));
            gaspedalRevBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, gaspedalRevBtnInfo.element.width, gaspedalRevBtnInfo.element.height);
        }
        else if (touchedButton == "throttleA")
        {
			// The throttles use the progress bar's render camera, not the arrow's.
			Vector3 pos = throttleABtnInfo.pbelement.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            throttleABtnObject.transform.position = pos;
            UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, new Vector3(pos.x, pos.y, 0));
            // Both throttle keys get the same value, so switching throttle style keeps the dragged
            // position.
            UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, new Vector3(pos.x, pos.y, 0));
            // This rect is built from the bar's dimensions only. It does not add the arrow width
            // the way InitializeUI does for throttle A, so the hit area differs until the next
            // InitializeUI.
            throttleABtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, throttleABtnInfo.pbelement.height, throttleABtnInfo.pbelement.width);
        }
        else if (touchedButton == "throttleB")
        {
			Vector3 pos = throttleBBtnInfo.pbelement.renderCamera.ScreenToWorldPoint(new Vector3(inputPos.x, inputPos.y, 12f));
            throttleBBtnObject.transform.position = pos;
            UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, new Vector3(pos.x, pos.y, 0));
            UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, new Vector3(pos.x, pos.y, 0));
            throttleBBtnInfo.buttonRect = GameUtil.CreateRectAroundUIShape(pos, throttleBBtnInfo.pbelement.height, throttleBBtnInfo.pbelement.width);
        }
    }

    /// <summary>
    /// This is the single write path for layout positions, and it is static so it can be called
    /// without an instance. InitializeUI reads the values back through GetUIData.
    /// </summary>
    public static void SaveUIData(string key, Vector3 pos)
    {
		PlayerPrefsExtX.SetVector3(key, pos);
    }

    /// <summary>
    /// Callers treat a Vector3.zero result as meaning no position has been stored for the key.
    /// </summary>
    public static Vector3 GetUIData(string key)
    {
		return PlayerPrefsExtX.GetVector3(key);
    }

	/// <summary>
	/// Converts the setting to an alpha of (underlying value + 1) / 5. For example, a value of 2
	/// gives 3/5 = 0.6, and a value of 4 gives 1.0. Every control, including both parts of both
	/// throttles, is tinted white with that alpha.
	/// </summary>
	public void SetOpacity(eOpacitySettings level){
		int alpha = (int)level+1;
		int alphMax = 5;
		float alphaLevel = (float)alpha/(float)alphMax;
		
		Debug.Log("Op: "+level.ToString()+", alphaLevel: "+alphaLevel);
		
		ebreakBtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		gaspedalBtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		gaspedalRevBtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		throttleABtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		throttleABtnInfo.pbelement.SetColor(new Color(1f,1f,1f,alphaLevel));
		throttleBBtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		throttleBBtnInfo.pbelement.SetColor(new Color(1f,1f,1f,alphaLevel));
		steeringBtnInfo.element.SetColor(new Color(1f,1f,1f,alphaLevel));
		
	}

	/// <summary>
	/// Puts every draggable control back at its device default, with X negated for the left-hand
	/// layout, sets the pause mirroring and saves all six positions. The caller then reloads them
	/// through InitializeUI.
	/// </summary>
	private void DefaultTiltLayout(){

		// The right-hand layout uses the defaults unchanged. The left-hand branch keeps Y and Z
		// and only negates X.
		if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){

			ebreakBtnObject.transform.localPosition = ebreakBtnInfo.defaultPos;
			gaspedalBtnObject.transform.localPosition = gaspedalBtnInfo.defaultPos;
			gaspedalRevBtnObject.transform.localPosition = gaspedalRevBtnInfo.defaultPos;
			throttleABtnObject.transform.localPosition = throttleABtnInfo.defaultPos;
			throttleBBtnObject.transform.localPosition = throttleBBtnInfo.defaultPos;
			steeringBtnObject.transform.localPosition = steeringBtnInfo.defaultPos;

			pauseBtnObject.transform.localScale = new Vector3(1, 1, 1);
			
		}
		else{

			ebreakBtnObject.transform.localPosition = new Vector3(-ebreakBtnInfo.defaultPos.x,ebreakBtnInfo.defaultPos.y,ebreakBtnInfo.defaultPos.z);
			gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnInfo.defaultPos.x,gaspedalBtnInfo.defaultPos.y,gaspedalBtnInfo.defaultPos.z);
			gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnInfo.defaultPos.x,gaspedalRevBtnInfo.defaultPos.y,gaspedalRevBtnInfo.defaultPos.z);
			throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnInfo.defaultPos.x,throttleABtnInfo.defaultPos.y,throttleABtnInfo.defaultPos.z);
			throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnInfo.defaultPos.x,throttleBBtnInfo.defaultPos.y,throttleBBtnInfo.defaultPos.z);
			steeringBtnObject.transform.localPosition = new Vector3(-steeringBtnInfo.defaultPos.x,steeringBtnInfo.defaultPos.y,steeringBtnInfo.defaultPos.z);
	
			pauseBtnObject.transform.localScale = new Vector3(-1, 1, 1);		
		}
		
		// Saving here is required: InitializeUI re-reads storage and would otherwise restore the
		// old dragged positions.
		UIEditModeHandler.SaveUIData(CONST.KEY_EBREAK_BUTTON, ebreakBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDAL_BUTTON, gaspedalBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDALREV_BUTTON, gaspedalRevBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, throttleABtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, throttleBBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_STEERING_BUTTON, steeringBtnObject.transform.localPosition);

	}
	
	/// <summary>
	/// With the virtual wheel the e-brake sits nearer the centre and the wheel takes the opposite
	/// lower corner; the throttle control type pushes the e-brake further out than pedals do. Each
	/// left-hand value is the right-hand one with X negated.
	/// </summary>
	private void DefaultSteeringLayout(){
		
		// On iPhone and Retina the e-brake keeps the default Y of -7.951964. Only its X and the
		// steering position differ from the tilt layout.
		if(CONST.GAME_UI == UIType.UIIphone || CONST.GAME_UI == UIType.UIRetina){

			if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(7.50f, -7.951964f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(5.00f, -7.951964f, 0f);
				
				// The gas pedal, reverse arrow and throttles keep their device defaults in the
				// wheel layout. Only the e-brake and steering are repositioned.
				gaspedalBtnObject.transform.localPosition = gaspedalBtnInfo.defaultPos;
				gaspedalRevBtnObject.transform.localPosition = gaspedalRevBtnInfo.defaultPos;
				throttleABtnObject.transform.localPosition = throttleABtnInfo.defaultPos;
				throttleBBtnObject.transform.localPosition = throttleBBtnInfo.defaultPos;
				steeringBtnObject.transform.localPosition = new Vector3(-9f, -9f, 0f);

			}
			else{
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(-7.50f, -7.951964f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(-5.00f, -7.951964f, 0f);
				
				gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnInfo.defaultPos.x, gaspedalBtnInfo.defaultPos.y, gaspedalBtnInfo.defaultPos.z);
				gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnInfo.defaultPos.x,gaspedalRevBtnInfo.defaultPos.y,gaspedalRevBtnInfo.defaultPos.z);
				throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnInfo.defaultPos.x,throttleABtnInfo.defaultPos.y,throttleABtnInfo.defaultPos.z);
				throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnInfo.defaultPos.x,throttleBBtnInfo.defaultPos.y,throttleBBtnInfo.defaultPos.z);
				steeringBtnObject.transform.localPosition = new Vector3(9f, -9f, 0f);
			}
		}
		
		// This is a separate if, not an else-if, but it cannot overlap the iPhone and Retina
		// branch because the UI type tests exclude each other.
		if(CONST.GAME_UI == UIType.UIIphone5){
			if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){

				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(10.25f, -7.951964f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(7.00f, -7.951964f, 0f);
				
				gaspedalBtnObject.transform.localPosition = gaspedalBtnInfo.defaultPos;
				gaspedalRevBtnObject.transform.localPosition = gaspedalRevBtnInfo.defaultPos;
				throttleABtnObject.transform.localPosition = throttleABtnInfo.defaultPos;
				throttleBBtnObject.transform.localPosition = throttleBBtnInfo.defaultPos;
				steeringBtnObject.transform.localPosition = new Vector3(-11.75f, -9f, 0f);
			}
			else {
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(-10.25f, -7.951964f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(-7.00f, -7.951964f, 0f);
				
				gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnInfo.defaultPos.x, gaspedalBtnInfo.defaultPos.y, gaspedalBtnInfo.defaultPos.z);
				gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnInfo.defaultPos.x,gaspedalRevBtnInfo.defaultPos.y,gaspedalRevBtnInfo.defaultPos.z);
				throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnInfo.defaultPos.x,throttleABtnInfo.defaultPos.y,throttleABtnInfo.defaultPos.z);
				throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnInfo.defaultPos.x,throttleBBtnInfo.defaultPos.y,throttleBBtnInfo.defaultPos.z);
				steeringBtnObject.transform.localPosition = new Vector3(11.75f, -9f, 0f);				
			}
		}
		else if(CONST.GAME_UI == UIType.UIIpad || CONST.GAME_UI == UIType.UIIpadRetina){
			if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){

				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(8.60f, -8.633652f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(5.65f, -8.633652f, 0f);
				
				gaspedalBtnObject.transform.localPosition = gaspedalBtnInfo.defaultPos;
				gaspedalRevBtnObject.transform.localPosition = gaspedalRevBtnInfo.defaultPos;
				throttleABtnObject.transform.localPosition = throttleABtnInfo.defaultPos;
				throttleBBtnObject.transform.localPosition = throttleBBtnInfo.defaultPos;
				steeringBtnObject.transform.localPosition = new Vector3(-9.20f, -9.3f, 0f);
			}
			else {
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(-8.60f, -8.633652f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(-5.65f, -8.633652f, 0f);
				
				gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnInfo.defaultPos.x, gaspedalBtnInfo.defaultPos.y, gaspedalBtnInfo.defaultPos.z);
				gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnInfo.defaultPos.x,gaspedalRevBtnInfo.defaultPos.y,gaspedalRevBtnInfo.defaultPos.z);
				throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnInfo.defaultPos.x,throttleABtnInfo.defaultPos.y,throttleABtnInfo.defaultPos.z);
				throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnInfo.defaultPos.x,throttleBBtnInfo.defaultPos.y,throttleBBtnInfo.defaultPos.z);
				steeringBtnObject.transform.localPosition = new Vector3(9.20f, -9.3f, 0f);	
			}
		}
		else if(CONST.GAME_UI == UIType.UIAndroidTablet || CONST.GAME_UI == UIType.UIAndroidClassic || CONST.GAME_UI == UIType.UIMetro || CONST.GAME_UI == UIType.UIPSVita){
			Debug.Log("DefaultSteeringLayout");
			if(GAME_SETTINGS.HUDLayout == eHUDLayout.layout_right){
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(8.50f, -8.351919f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(6.30f, -8.351919f, 0f);
				
				gaspedalBtnObject.transform.localPosition = gaspedalBtnInfo.defaultPos;
				gaspedalRevBtnObject.transform.localPosition = gaspedalRevBtnInfo.defaultPos;
				throttleABtnObject.transform.localPosition = throttleABtnInfo.defaultPos;
				throttleBBtnObject.transform.localPosition = throttleBBtnInfo.defaultPos;
				steeringBtnObject.transform.localPosition = new Vector3(-11f, -9f, 0f);
			}
			else {
				
				if(GAME_SETTINGS.ControlType == eControlType.throttle)
					ebreakBtnObject.transform.localPosition = new Vector3(-8.50f, -8.351919f, 0f);
				else
					ebreakBtnObject.transform.localPosition = new Vector3(-6.30f, -8.351919f, 0f);
				
				gaspedalBtnObject.transform.localPosition = new Vector3(-gaspedalBtnInfo.defaultPos.x, gaspedalBtnInfo.defaultPos.y, gaspedalBtnInfo.defaultPos.z);
				gaspedalRevBtnObject.transform.localPosition = new Vector3(-gaspedalRevBtnInfo.defaultPos.x,gaspedalRevBtnInfo.defaultPos.y,gaspedalRevBtnInfo.defaultPos.z);
				throttleABtnObject.transform.localPosition = new Vector3(-throttleABtnInfo.defaultPos.x,throttleABtnInfo.defaultPos.y,throttleABtnInfo.defaultPos.z);
				throttleBBtnObject.transform.localPosition = new Vector3(-throttleBBtnInfo.defaultPos.x,throttleBBtnInfo.defaultPos.y,throttleBBtnInfo.defaultPos.z);
				steeringBtnObject.transform.localPosition = new Vector3(11f, -9f, 0f);	
			}
		}

		// Positions are saved whichever branch ran. For a UI type matched by no branch, the
		// controls keep their current positions, and those positions are what gets stored.
		UIEditModeHandler.SaveUIData(CONST.KEY_EBREAK_BUTTON, ebreakBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDAL_BUTTON, gaspedalBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_GASPEDALREV_BUTTON, gaspedalRevBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEA_BUTTON, throttleABtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_THROTTLEB_BUTTON, throttleBBtnObject.transform.localPosition);
		UIEditModeHandler.SaveUIData(CONST.KEY_STEERING_BUTTON, steeringBtnObject.transform.localPosition);

	}
}
