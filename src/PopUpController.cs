/*
 * Shows one reusable popup overlay that backs info, queued info, yes/no, purchase, confirm and
 * upgrade dialogs. Initialize loads the prefab through the loader chosen by CONST.UI_LOADER_TYPE,
 * and ConfigAll caches its children, wires the buttons and hides the root, so Initialize must have
 * finished before any Show call. Each Show method records the callback script and method names,
 * sets which layers and buttons are visible, starts a short input lock and raises onPopupOpen.
 * OnDone, OnConfirm and OnCancel hide the root, SendMessage the stored method name to the callback
 * script and raise onPopupDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpController : UIBase {
	/// <summary>
	/// Listeners take no arguments; subscribers learn only that some popup opened or closed.
	/// </summary>
	public delegate void PopupEventHandler();
	/// <summary>
	/// Raised by OnDone, OnConfirm and OnCancel, but not by HidePopup.
	/// </summary>
	public static event PopupEventHandler onPopupDone;
	/// <summary>
	/// Raised by every Show method after its layers and texts are set.
	/// </summary>
	public static event PopupEventHandler onPopupOpen;
	
	private GameObject rootGO;
	private GameObject normalTextRoot;
	private GameObject trackTextRoot;
	private GameObject upgradeRoot;
	
	/// <summary>
	/// Set to InfoPopup by the info, queued and upgrade popups and to QueryPopUp by the yes/no,
	/// purchase and confirm popups. OnControllerBack and OnItemSelect branch on it.
	/// </summary>
	public PopupType currentPopUp = PopupType.NoPopUp;
	
	/// <summary>
	/// True from any Show call until a close method or HidePopup runs; CanBeActiveNav and
	/// UpdateInfoText depend on it.
	/// </summary>
	private bool isActive = false;
	/// <summary>
	/// True while the input block that each Show starts is counting down in Update.
	/// </summary>
	private bool isLocked = false;
	/// <summary>
	/// Set to false only by ShowInfoPopup with hideClose, and set back to true by OnDone, OnConfirm
	/// and OnCancel.
	/// </summary>
	private bool canCancelPopus = true;
	
	/// <summary>
	/// Method name that OnDone sends to targetMono.
	/// </summary>
	private string tragetDone;
	/// <summary>
	/// Method name that OnConfirm sends to targetMono; the left name is sent by OnCancel.
	/// </summary>
	private string targetRightFunc;
	private string targetLeftFunc;

	/// <summary>
	/// Receives the stored method names; when null, closing the popup sends nothing.
	/// </summary>
	private MonoBehaviour targetMono;

	/// <summary>
	/// Update subtracts 0.0333 per call, so 0.5 runs out on about the 16th call: after 15 calls
	/// roughly 0.0005 remains, and the next call drops below zero.
	/// </summary>
	static float	INPUT_BLOCK = 0.5f;
	
	/** reference to PopUpController instance */
	private static PopUpController instance;
	
	/// <summary>
	/// Holds the download only while CreatePopupFromStreaming waits, and is disposed and cleared
	/// afterwards.
	/// </summary>
	private WWW www;
	
	/** Interface objects in the scene*/
	private UIButton rightButton;
	private UIButton leftButton;
	private UIButton closeButton;
	private UIButton panelButton;
	
	private SpriteText priceText;
	private SpriteText costText;
	
	private SpriteText popupTitle;
	private SpriteText popupBody;
	
	private GameObject buttonGO;
    /// <summary>
    /// Counts down the input block and is reset to INPUT_BLOCK by every Show method.
    /// </summary>
    private float	  m_timeLeft = 0.0f;

	public static PopUpController INSTANCE {
		get {
			return instance;
		}
	}
	
	/// <summary>
	/// The first instance becomes the singleton and survives scene loads, while any later copy
	/// destroys its own GameObject, so INSTANCE keeps pointing to the first one.
	/// </summary>
	public override void Awake() {
		if(instance == null ) {
			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else {
			Destroy(this.gameObject);
		}
	}
	
	public override void Start() {
        DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Clearing prefab lets Initialize get past its null check and load again, and ConfigAll then
	/// points every cached reference at the new children.
	/// </summary>
	public void RemakePrefab()
	{
		Destroy(prefab);
		prefab = null;	//reload it from disk
		Initialize();
	}
	
	/// <summary>
	/// Does nothing once prefab is set. With the streaming loader, prefab and the cached references
	/// are only filled in after the coroutine's download finishes.
	/// </summary>
	public void Initialize() {
		if (prefab==null) {
			// A loader type outside these three cases leaves prefab null.
			switch (CONST.UI_LOADER_TYPE) {
                case eUIResourceLoader.ResourcesDirectory:
                    CreatePopupFromResources();
                    break;
                case eUIResourceLoader.StreamingDirectory:
                    StartCoroutine( CreatePopupFromStreaming());
                    break;
                case eUIResourceLoader.LocalAssetBundleDirectory:
                    CreatePopupFromLocalAssetBundle();
                    break;
			}
		}
	}
	
	private void CreatePopupFromResources() {
        string	strLangSuffix = GAME_SETTINGS.PrefabLanguageSuffix;
		// The path joins the base folder, the POPUPS_ name, the resolution text and the language
		// suffix, so each resolution and language selects its own prefab.
		string assetPath = CONST.UI_PREFAB_BASE_RESOURCES_PATH + "POPUPS_" + CONST.GetResolutionText() + strLangSuffix;
		
		// The loaded asset is instantiated and the copy is kept across scene loads, like the
		// controller itself.
		prefab = Instantiate(Resources.Load(assetPath)) as GameObject;
		// Scales the whole popup by the screen's width and height ratios; depth stays at 1.
		prefab.transform.localScale = new Vector3(CONST.WIDTH_RATIO,CONST.HEIGHT_RATIO,1.0f);
		DontDestroyOnLoad(prefab);
		
		ConfigAll();
	}
	
	private void CreatePopupFromLocalAssetBundle() {
		string assetPath = CONST.UI_PREFAB_BASE_LOCAL_PATH + "POPUPS_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		string file = assetPath + ".unity3d";
		
		// Loads the bundle synchronously. Unload(false) frees the bundle but keeps the instance
		// already created from it.
		AssetBundle asset = AssetBundle.CreateFromFile(file);
		prefab = Instantiate(asset.mainAsset) as GameObject;
		asset.Unload(false);
		
		prefab.transform.localScale = new Vector3(CONST.WIDTH_RATIO,CONST.HEIGHT_RATIO,1.0f);
		//don't destory on load of the prefab load
		DontDestroyOnLoad(prefab);
		
		ConfigAll();
	}
	
	private IEnumerator CreatePopupFromStreaming() {
        string	strLangSuffix = GAME_SETTINGS.PrefabLanguageSuffix;
		string assetPath = CONST.UI_PREFAB_BASE_STREAMING_PATH + "POPUPS_" + CONST.GetResolutionText() + strLangSuffix;
		string file = assetPath + ".unity3d";
		// Yielding the WWW suspends the coroutine until the bundle file is read. After that the
		// main asset is instantiated, the bundle is unloaded with the instance kept, and the
		// request is disposed.
		www = new WWW(file);
		yield return www;
		prefab = Instantiate(www.assetBundle.mainAsset) as GameObject;
		www.assetBundle.Unload(false);
		www.Dispose();
		www = null;

		prefab.transform.localScale = new Vector3(CONST.WIDTH_RATIO,CONST.HEIGHT_RATIO,1.0f);
		DontDestroyOnLoad(prefab);
		
		ConfigAll();
	}
	
	/// <summary>
	/// Looks up children by name. Every child except UIUpgradeLayer must exist, because calling
	/// .gameObject on a missing Transform throws.
	/// </summary>
	private void ConfigAll() {
		GameObject goLocal = null;
		
		//SET ROOT INTERFACE OBJECT
		rootGO = prefab.transform.FindChild("UIRoot").gameObject;
		trackTextRoot = rootGO.transform.FindChild("UITextTrack").gameObject;
		normalTextRoot = rootGO.transform.FindChild("UITextLayer").gameObject;
		buttonGO = rootGO.transform.FindChild("UIButtonLayer").gameObject;
		// This layer is optional and upgradeRoot stays null without it. Most Show methods check
		// for null, but ShowUpgradePopup dereferences it directly, so it needs a prefab that has
		// this layer.
		Transform upgradeTransform = rootGO.transform.FindChild("UIUpgradeLayer");
		if(upgradeTransform != null)
		{
			upgradeRoot = upgradeTransform.gameObject;
		}
		//SET INTERACTIVE OBJECTS
		//left
		goLocal = buttonGO.transform.FindChild("UILeftBtn").gameObject;
		leftButton = goLocal.GetComponent<UIButton>();
		// Touch buttons call the method named in methodToInvoke on this script. Later Show calls
		// change the close button's name between OnDone and OnQueuedDone.
		leftButton.scriptWithMethodToInvoke = this;
		leftButton.methodToInvoke = "OnCancel";
		//right
		goLocal = buttonGO.transform.FindChild("UIRightBtn").gameObject;
		rightButton = goLocal.GetComponent<UIButton>();
		rightButton.scriptWithMethodToInvoke = this;
		rightButton.methodToInvoke = "OnConfirm";
		//close & background
		goLocal = buttonGO.transform.FindChild("UICloseBtn").gameObject;
		closeButton = goLocal.GetComponent<UIButton>();
		closeButton.scriptWithMethodToInvoke = this;
		closeButton.methodToInvoke = "OnDone";
		
		goLocal = rootGO.transform.FindChild("UICommonLayer/UIPopupPanel").gameObject;
		// Only its target is set here. Info popups point it at this script so a tap on the
		// background closes them, and query popups clear it.
		panelButton = goLocal.GetComponent<UIButton>();
		
		// SET TEXT
		//title
		goLocal = rootGO.transform.FindChild("UITextLayer/UITextTitle").gameObject;
		popupTitle = goLocal.GetComponent<SpriteText>();
		//body
		goLocal = rootGO.transform.FindChild("UITextLayer/UITextBody").gameObject;
		popupBody = goLocal.GetComponent<SpriteText>();
		//price
		goLocal = rootGO.transform.FindChild("UITextLayer/UITextPrice").gameObject;
		priceText = goLocal.GetComponent<SpriteText>();
		//cost
		goLocal = rootGO.transform.FindChild("UITextLayer/UITextCost").gameObject;
		costText = goLocal.GetComponent<SpriteText>();

		// Add RRInput navigation stuff
		AddNavButton(leftButton.gameObject, null, new GameObject[]{rightButton.gameObject}, null, null, "OnCancel", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(rightButton.gameObject, new GameObject[]{leftButton.gameObject}, null, new GameObject[]{rightButton.gameObject}, null, "OnConfirm", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
		AddNavButton(closeButton.gameObject, null, null, null, new GameObject[]{rightButton.gameObject}, "OnDone", NavigationAction.HighLightItem, NavigationAction.HighLightItem);
	
		// start off by disabling the root
		rootGO.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Uses the upgrade layer with fixed localized texts and no callback target, so OnDone only
	/// hides the popup and raises the event.
	/// </summary>
	public void ShowUpgradePopup() {
		isActive = true;
		isLocked = true;
        m_timeLeft = INPUT_BLOCK;
		// Blocks other UI input at once; Update releases it when m_timeLeft drops below zero.
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.InfoPopup;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(false);
		normalTextRoot.SetActiveRecursively(false);
		upgradeRoot.SetActiveRecursively(true);
		targetMono = null;
		panelButton.scriptWithMethodToInvoke = this;
		panelButton.methodToInvoke = "OnDone";
		closeButton.methodToInvoke = "OnDone";
		
		GameObject goLocal = null;
		SpriteText sptLocal = null;
	
		goLocal = upgradeRoot.transform.FindChild("UITextBody").gameObject;
		sptLocal = goLocal.GetComponent<SpriteText>();
		sptLocal.Text = Language.Get("lite_upgrade_text").ToUpper();
		
		goLocal = upgradeRoot.transform.FindChild("UITextTitle").gameObject;
		sptLocal = goLocal.GetComponent<SpriteText>();
		sptLocal.Text = Language.Get("lite_upgrade_title").ToUpper();
		
		rightButton.gameObject.SetActiveRecursively(false);
		leftButton.gameObject.SetActiveRecursively(false);
		// Only the close button and the background close this popup, both through OnDone.
		closeButton.Hide(false);
		
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		// Auto nav to the close button
		if(RRInput.AnyActiveController())
			FindNextNav();
	}
	
	/// <summary>
	/// With hideClose, the close button is hidden and canCancelPopus goes false, so back input is
	/// swallowed and controller select does nothing. The background panel still calls OnDone.
	/// </summary>
	public void ShowInfoPopup(string titleText, string bodyText, MonoBehaviour callBackScript, string onDone, bool hideClose = false) {
		isActive = true;
		isLocked = true;
        m_timeLeft = INPUT_BLOCK;
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.InfoPopup;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(false);
		normalTextRoot.SetActiveRecursively(true);
		if(upgradeRoot != null)
		{
			upgradeRoot.SetActiveRecursively(false);
		}
		
		targetMono = callBackScript;
		tragetDone = onDone;
		
		panelButton.scriptWithMethodToInvoke = this;
		panelButton.methodToInvoke = "OnDone";
		closeButton.methodToInvoke = "OnDone";
		// Unlike the other Show methods, the title and body are shown as passed, without being
		// upper-cased.
		popupTitle.Text = titleText;
		popupBody.Text = bodyText;
		rightButton.gameObject.SetActiveRecursively(false);
		leftButton.gameObject.SetActiveRecursively(false);
		
		canCancelPopus = !hideClose;
	
		if (hideClose) {
			closeButton.Hide(true);
		}else
		{
			closeButton.Hide(false);
		}
		
		priceText.Hide(true);
		costText.Hide(true);
		
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		// Auto nav to the close button
		if(RRInput.AnyActiveController())
			FindNextNav();
	}

	/// <summary>
	/// Has no effect while no popup is shown; the text is upper-cased like the other bodies.
	/// </summary>
	public void UpdateInfoText(string bodyText) {
		if (isActive) {
			popupBody.Text = bodyText.ToUpper();
		}
	}
	
	/// <summary>
	/// The left button calls onNo and the right calls onYes, both through targetMono. Example:
	/// price 1500 with hasPrice shows " $1,500" under a culture that groups digits with commas,
	/// because of N0 formatting.
	/// </summary>
	public void ShowYesNoPopup(string titleText, string bodyText, MonoBehaviour callBackScript, string onYes, string onNo, int price = 0, bool hasPrice = false) {
		isActive = true;
		isLocked = true;
        m_timeLeft = INPUT_BLOCK;
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.QueryPopUp;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(false);
		normalTextRoot.SetActiveRecursively(true);
		if(upgradeRoot != null)
		{
			upgradeRoot.SetActiveRecursively(false);
		}
		popupTitle.Text = titleText.ToUpper();
		popupBody.Text = bodyText.ToUpper();
		
		targetMono = callBackScript;
		targetLeftFunc = onNo;
		targetRightFunc = onYes;
		
		// Clearing the panel target means a tap on the background does not dismiss a query popup;
		// the user must choose a button.
		panelButton.scriptWithMethodToInvoke = null;
		closeButton.gameObject.SetActiveRecursively(false);
		
		rightButton.gameObject.SetActiveRecursively(true);
		leftButton.gameObject.SetActiveRecursively(true);
		// BroadcastMessage reaches the button and all its children, and DontRequireReceiver
		// suppresses the error when none of them handles SetTextByForce.
		rightButton.BroadcastMessage("SetTextByForce",Language.Get("text_yes"),SendMessageOptions.DontRequireReceiver);
		leftButton.BroadcastMessage("SetTextByForce",Language.Get("text_no"),SendMessageOptions.DontRequireReceiver);
		
		if (hasPrice) {
			priceText.Hide(false);
			costText.Hide(false);
			costText.Text = Language.Get("speedshop_cost");
			priceText.Text = " $" + price.ToString("N0");
		}else {
			priceText.Hide(true);
			costText.Hide(true);
		}
		
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		// Resets both buttons to their normal look so a highlight from an earlier popup does not
		// carry over.
		leftButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 

		leftButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 

		if(RRInput.AnyActiveController())
			FindNextNav();
	}
	
	/// <summary>
	/// Shows the price on the track text layer instead of the normal layer and sets no title or
	/// body. The buttons read the localized shop and cancel labels.
	/// </summary>
	public void ShowPurchasePopup(MonoBehaviour callBackScript, string onYes, string onNo, int price) {
		isActive = true;
		isLocked = true;
		m_timeLeft = INPUT_BLOCK;
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.QueryPopUp;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(true);
		normalTextRoot.SetActiveRecursively(false);
		if(upgradeRoot != null)
		{
			upgradeRoot.SetActiveRecursively(false);
		}
		
		targetMono = callBackScript;
		targetLeftFunc = onNo;
		targetRightFunc = onYes;
		
		panelButton.scriptWithMethodToInvoke = null;
		closeButton.gameObject.SetActiveRecursively(false);
		
		rightButton.gameObject.SetActiveRecursively(true);
		leftButton.gameObject.SetActiveRecursively(true);
		rightButton.BroadcastMessage("SetTextByForce",Language.Get("text_shop").ToUpper(),SendMessageOptions.DontRequireReceiver);
		leftButton.BroadcastMessage("SetTextByForce",Language.Get("cancel").ToUpper(),SendMessageOptions.DontRequireReceiver);
		
		GameObject goLocal = trackTextRoot.transform.FindChild("UITextPrice").gameObject;
		SpriteText sptLocal = goLocal.GetComponent<SpriteText>();
		sptLocal.Text = " $" + price.ToString("N0");
		
		goLocal = trackTextRoot.transform.FindChild("UITextCost").gameObject;
		sptLocal = goLocal.GetComponent<SpriteText>();
		sptLocal.Text = Language.Get("speedshop_cost");
		
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		leftButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 

		leftButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 

		if(RRInput.AnyActiveController())
			FindNextNav();
	}
	
	/// <summary>
	/// A null confirmText falls back to the localized "confirm" label, while the cancel label is
	/// always localized.
	/// </summary>
	public void ShowConfirmPopup(string titleText, string bodyText, MonoBehaviour callBackScript, string onConfirm, string onCancel, string confirmText = null) {
		isActive = true;
		isLocked = true;
        m_timeLeft = INPUT_BLOCK;
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.QueryPopUp;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(false);
		normalTextRoot.SetActiveRecursively(true);
		if(upgradeRoot != null)
		{
			upgradeRoot.SetActiveRecursively(false);
		}
		popupTitle.Text = titleText.ToUpper();
		popupBody.Text = bodyText.ToUpper();
		
		targetMono = callBackScript;
		targetLeftFunc = onCancel;
		targetRightFunc = onConfirm;
		
		panelButton.scriptWithMethodToInvoke = null;
		closeButton.gameObject.SetActiveRecursively(false);
		
		rightButton.gameObject.SetActiveRecursively(true);
		leftButton.gameObject.SetActiveRecursively(true);
		
		priceText.Hide(true);
		costText.Hide(true);
		
		if(confirmText != null) {
			rightButton.BroadcastMessage("SetTextByForce",confirmText.ToUpper(),SendMessageOptions.DontRequireReceiver);
		}else {
			rightButton.BroadcastMessage("SetTextByForce",Language.Get("confirm").ToUpper(),SendMessageOptions.DontRequireReceiver);
		}
		
		leftButton.BroadcastMessage("SetTextByForce",Language.Get("cancel").ToUpper(),SendMessageOptions.DontRequireReceiver);
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		leftButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.SendMessage("SetControlState", UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver); 

		leftButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 
		rightButton.gameObject.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver); 

		if(RRInput.AnyActiveController())
			FindNextNav();
	}
	
	/// <summary>
	/// One pending title and body waiting in queuedInfo.
	/// </summary>
	private struct QueuedPopup
	{
		public string title;
		public string body;
		
		public QueuedPopup(string title, string body)
		{
			this.title = title;
			this.body = body;
		}
	};
	
	/// <summary>
	/// Works first in, first out: AddQueuedInfoPopup appends and both readers take index 0.
	/// </summary>
	private List<QueuedPopup> queuedInfo = new List<QueuedPopup>();
	
	/// <summary>
	/// Points the background, the close button and its controller callback at OnQueuedDone, so each
	/// close moves to the next entry. The callback target is set by ShowQueuedPopup, not here.
	/// </summary>
	public void ShowQueuedInfoPopup(string titleText, string bodyText) {
		isActive = true;
		isLocked = true;
        m_timeLeft = INPUT_BLOCK;
		UIManager.instance.LockInput();

		this.currentPopUp = PopupType.InfoPopup;
		rootGO.SetActiveRecursively(true);
		trackTextRoot.SetActiveRecursively(false);
		normalTextRoot.SetActiveRecursively(true);
		if(upgradeRoot != null) {
			upgradeRoot.SetActiveRecursively(false);
		}
		
		panelButton.scriptWithMethodToInvoke = this;
		panelButton.methodToInvoke = "OnQueuedDone";
		closeButton.methodToInvoke = "OnQueuedDone";
		ChangeNavCallBack(closeButton.gameObject, "OnQueuedDone");
		
		popupTitle.Text = titleText.ToUpper();
		popupBody.Text = bodyText.ToUpper();
		
		closeButton.gameObject.SetActiveRecursively(true);

		rightButton.gameObject.SetActiveRecursively(false);
		leftButton.gameObject.SetActiveRecursively(false);
	
		priceText.Hide(true);
		costText.Hide(true);
		
		if(onPopupOpen != null)
		{
			onPopupOpen();
		}

		// Auto nav to the close button
		if(RRInput.AnyActiveController())
			FindNextNav();
	} 
	
	
	/// <summary>
	/// Only stores the entry; nothing is shown until ShowQueuedPopup runs.
	/// </summary>
	public void AddQueuedInfoPopup(string titleText, string bodyText) {
		QueuedPopup popupInfo = new QueuedPopup(titleText, bodyText);
		queuedInfo.Add(popupInfo);
	}
	
	/// <summary>
	/// With entries A and B queued, A is shown; closing it shows B, and closing B finds the queue
	/// empty, so OnDone sends ondone. If the queue is already empty, ondone is sent at once,
	/// without showing anything.
	/// </summary>
	public void ShowQueuedPopup(MonoBehaviour callBackScript, string ondone) {
		if(queuedInfo.Count > 0) {
			QueuedPopup info = queuedInfo[0];
			queuedInfo.RemoveAt(0);
			ShowQueuedInfoPopup(info.title, info.body);
			
			targetMono = callBackScript;
			tragetDone = ondone;
		}else {
			// Nothing is sent when either the script or the method name is null.
			if(callBackScript != null && ondone != null) {
				callBackScript.SendMessage(ondone, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public bool IsPopupActive() {
		return isActive;
	}
	
	/// <summary>
	/// A back event already marked dirty is ignored. While canCancelPopus is false, every back
	/// event is marked dirty so other listeners skip it. With no popup shown, the event passes
	/// through untouched.
	/// </summary>
	protected override void OnControllerBack(ref eInputEvent evt)
	{
		if(!evt.isDirty && canCancelPopus)
		{
			if(IsPopupActive())
			{
				evt.isDirty = true;
				PlaySoundById(UISound.BACK_SOUND);
				// Back closes an info popup as its close button does, and cancels any other.
				if(currentPopUp == PopupType.InfoPopup)
					SendMessage(closeButton.methodToInvoke);
				else
					OnCancel();
			}
		}
		else if(!canCancelPopus)
		{
			evt.isDirty = true;
		}
	}

	/// <summary>
	/// Input callbacks are bound only when RRInput exists at the moment this component is enabled.
	/// </summary>
	private void OnEnable()
	{
		if(RRInput.Instance != null)
		{
			RRInput.Instance.BindListenToActivity(new RRControllerBase.RRControllerBoolEvent(OnActivity));
			RRInput.Instance.BindListenToTouch(new RRControllerBase.RRControllerBaiscEvent(OnTouch));
			OnEnableImpl();
		}
	}

	private void OnDisable()
	{
		if(RRInput.Instance != null)
		{
			RRInput.Instance.UnbindListenToActivity(new RRControllerBase.RRControllerBoolEvent(OnActivity));
			RRInput.Instance.UnbindListenToTouch(new RRControllerBase.RRControllerBaiscEvent(OnTouch));
			OnDisableImpl();
		}
	}

	public void OnEnableImpl()
	{
		RRInput.Instance.BindNavigateEvent(new RRControllerBase.RRControllerNavEvent(OnChangeNavigation));
		RRInput.Instance.BindOkEvent(new RRControllerBase.RRControllerEvent(OnItemSelect));
		RRInput.Instance.BindUpdateEvent(new RRControllerBase.RRControllerBaiscEvent(OnControllerUpdate));
		// Controller cancel and the device back key both go through OnControllerBack.
		RRInput.Instance.BindCancelEvent(new RRControllerBase.RRControllerEvent(OnControllerBack));
		RRInput.Instance.BindDeviceBackEvent(new RRControllerBase.RRControllerEvent(OnControllerBack));
	}

	public void OnDisableImpl()
	{
		RRInput.Instance.UnbindNavigateEvent(new RRControllerBase.RRControllerNavEvent(OnChangeNavigation));
		RRInput.Instance.UnbindOkEvent(new RRControllerBase.RRControllerEvent(OnItemSelect));
		RRInput.Instance.UnbindUpdateEvent(new RRControllerBase.RRControllerBaiscEvent(OnControllerUpdate));
		RRInput.Instance.UnbindCancelEvent(new RRControllerBase.RRControllerEvent(OnControllerBack));
		RRInput.Instance.UnbindDeviceBackEvent(new RRControllerBase.RRControllerEvent(OnControllerBack));
	}
		
	/// <summary>
	/// Takes the next queued entry and shows it with a close sound. When the queue is empty, it
	/// restores the close button's controller callback to OnDone before closing normally.
	/// </summary>
	private void OnQueuedDone () {
		if(queuedInfo.Count > 0) {
			QueuedPopup info = queuedInfo[0];
			queuedInfo.RemoveAt(0);
			ShowQueuedInfoPopup(info.title, info.body);
			UISoundController.GetInstance().PlaySoundById(UISound.OVERLAY_CLOSE);
		}else {
			ChangeNavCallBack(closeButton.gameObject, "OnDone");
			OnDone();
		}
	}
	
	/// <summary>
	/// Hides the popup without sending a callback, playing a sound or raising onPopupDone.
	/// </summary>
	public void HidePopup()
	{
		isActive = false;
		currentPopUp = PopupType.NoPopUp;
		
		panelButton.scriptWithMethodToInvoke = null;
		
		rootGO.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Called by the close button, the background panel and controller select. The default
	/// SendMessage option requires targetMono to have the method tragetDone names.
	/// </summary>
	public void OnDone() 
	{
		Debug.Log("OnDone---->>>");
		isActive = false;
		canCancelPopus = true;
		currentPopUp = PopupType.NoPopUp;
		
		panelButton.scriptWithMethodToInvoke = null;
		
		rootGO.SetActiveRecursively(false);
		if(targetMono != null && tragetDone != null) {
			targetMono.SendMessage(tragetDone);
		}
		
		UISoundController.GetInstance().PlaySoundById(UISound.OVERLAY_CLOSE);
		if(onPopupDone != null)
		{
			onPopupDone();
		}
	}
	
	/// <summary>
	/// Called by the right button. Unlike OnDone and OnCancel, it plays no sound and leaves the
	/// panel target unchanged.
	/// </summary>
	private void OnConfirm() {
		isActive = false;
		canCancelPopus = true;
		currentPopUp = PopupType.NoPopUp;
		Debug.Log("OnConfirm");
		rootGO.SetActiveRecursively(false);
		if(targetMono != null && targetRightFunc != null) {
			targetMono.SendMessage(targetRightFunc);
		}
		if(onPopupDone != null)
		{
			onPopupDone();
		}
	}
	
	/// <summary>
	/// Called by the left button and by back on query popups; the back sound plays after the
	/// callback and the event.
	/// </summary>
	public void OnCancel() {
		isActive = false;
		canCancelPopus = true;
		currentPopUp = PopupType.NoPopUp;
		
		rootGO.SetActiveRecursively(false);
		if(targetMono != null && targetLeftFunc != null) {
			targetMono.SendMessage(targetLeftFunc);
		}
		
		if(onPopupDone != null)
		{
			onPopupDone();
		}
		
		UISoundController.GetInstance().PlaySoundById(UISound.BACK_SOUND);
	}
	
	/// <summary>
	/// The countdown steps a fixed 0.0333 per frame, whatever the frame time, so the block lasts a
	/// number of frames, about half a second at 30 frames per second.
	/// </summary>
	public override void Update()
	{
		if(isLocked) {
			m_timeLeft -= 0.0333f;
			if(m_timeLeft < 0.0f) {
				isLocked = false;
				UIManager.instance.UnlockInput();
			}
		}
	}

	protected override bool CanBeActiveNav()
	{
		return IsPopupActive()==true;
	}

	/// <summary>
	/// Invoke runs on scaled time and would not fire while the game is paused, so at timeScale 0
	/// the method is sent at once; otherwise it runs after 0.2 seconds. Info popups use the close
	/// button's current method, but only while it is visible. Query popups use the focused button's
	/// callback.
	/// </summary>
	protected override void OnItemSelect(ref eInputEvent evt)
	{
		if(evt.isDirty == false && CanUseCaurrentNav && CanBeActiveNav() == true)
		{
			evt.isDirty = true;
			Debug.Log("OnItemSelect-> " + currentPopUp);
			if(currentPopUp == PopupType.InfoPopup)
			{
				if(closeButton.IsHidden() == false)
				{
					if(Time.timeScale <= 0.0f)
						SendMessage(closeButton.methodToInvoke);
					else
						Invoke(closeButton.methodToInvoke, 0.2f);
				}
			}
			else if(currentNav != null)
			{
				if(Time.timeScale <= 0.0f)
					SendMessage(currentNav.callBack);
				else
					Invoke(currentNav.callBack, 0.2f);
			}
		}
	}

	/// <summary>
	/// Moves focus to the neighbour in the given direction, un-highlighting the old button and
	/// highlighting the new one. When the current focus can't be used, FindNextNav picks a starting
	/// button.
	/// </summary>
	protected override void OnChangeNavigation(RRInput.eInputNavigation direction, ref eInputEvent evt)
	{
		if(CanBeActiveNav() == true)
		{
			if(CanUseCaurrentNav == true)
			{
				UIButtonNavigation nextNav = GetNavigationObject(currentNav.owner, direction);
				if(nextNav != null)
				{
					SetUIControlState(currentNav.owner, false);
					currentNav = nextNav;
					SetUIControlState(currentNav.owner, true);
				}
				else
				{
					Debug.Log("OnChangeNavigation -> " + direction + " no Nav!");
				}
			}
			else
			{
				FindNextNav();
			}
		}
	}
}
