using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A gamepad-navigable button: its owner object, the method its screen runs on OK, and the buttons
/// next to it in each direction.
/// </summary>
public class UIButtonNavigation
{
	public GameObject owner;
	public string callBack;
	public GameObject[] left;
	public GameObject[] right;
	public GameObject[] up;
	public GameObject[] down;

	public GameObject[] Neighbours(RRInput.eInputNavigation direction)
	{
		switch (direction)
		{
		case RRInput.eInputNavigation.Left:
			return left;
		case RRInput.eInputNavigation.Right:
			return right;
		case RRInput.eInputNavigation.Up:
			return up;
		default:
			return down;
		}
	}
}

/// <summary>
/// Base of the UI screens. When prefabName is set, Awake loads that prefab after loadingDelay into
/// uiRoot, scales it to the screen, then runs Initialize; isInit is true after that. It also keeps the
/// gamepad navigation between the buttons a screen registers with AddNavButton.
/// </summary>
public class UIBase : MonoBehaviour
{
	public string prefabName = string.Empty;
	public float loadingDelay = 0.0f;
	public GameObject prefab;
	public GameObject uiRoot;
	public bool isInit = false;

	protected UIButtonNavigation currentNav = null;
	private List<UIButtonNavigation> m_navButtons = new List<UIButtonNavigation>();

	public UIBase()
	{
	}

	public virtual void Awake()
	{
		if (prefabName != string.Empty)
		{
			StartCoroutine(LoadPrefab());
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	protected virtual void Initialize()
	{
	}

	private IEnumerator LoadPrefab()
	{
		if (loadingDelay > 0.0f)
		{
			yield return new WaitForSeconds(loadingDelay);
		}

		string assetName = prefabName + "_" + CONST.GetResolutionText() + GAME_SETTINGS.PrefabLanguageSuffix;
		switch (CONST.UI_LOADER_TYPE)
		{
		case eUIResourceLoader.ResourcesDirectory:
			uiRoot = Instantiate(Resources.Load(CONST.UI_PREFAB_BASE_RESOURCES_PATH + assetName)) as GameObject;
			break;
		case eUIResourceLoader.StreamingDirectory:
			WWW www = new WWW(CONST.UI_PREFAB_BASE_STREAMING_PATH + assetName + ".unity3d");
			yield return www;
			uiRoot = Instantiate(www.assetBundle.mainAsset) as GameObject;
			www.Dispose();
			break;
		case eUIResourceLoader.LocalAssetBundleDirectory:
			AssetBundle bundle = AssetBundle.CreateFromFile(CONST.UI_PREFAB_BASE_LOCAL_PATH + assetName + ".unity3d");
			uiRoot = Instantiate(bundle.mainAsset) as GameObject;
			bundle.Unload(false);
			break;
		}

		uiRoot.transform.localScale = new Vector3(CONST.WIDTH_RATIO, CONST.HEIGHT_RATIO, 1.0f);
		Initialize();
		isInit = true;
	}

	protected void PlaySoundById(UISound soundId)
	{
		if (UISoundController.GetInstance())
		{
			UISoundController.GetInstance().PlaySoundById(soundId);
		}
	}

	protected IEnumerator LoadLevelByName(eGameState gameState)
	{
		return LevelLoading.INSTANCE.LoadLevelByName(GameManager.GetLevelName(gameState));
	}

	#region Gamepad navigation

	/// <summary>
	/// Registers a button; the two actions say what moving onto and selecting it do, and only
	/// highlighting is used.
	/// </summary>
	protected void AddNavButton(GameObject owner, GameObject[] left, GameObject[] right, GameObject[] up, GameObject[] down, string callBack, NavigationAction onEnter, NavigationAction onSelect)
	{
		UIButtonNavigation nav = new UIButtonNavigation();
		nav.owner = owner;
		nav.left = left;
		nav.right = right;
		nav.up = up;
		nav.down = down;
		nav.callBack = callBack;
		m_navButtons.Add(nav);
	}

	private UIButtonNavigation FindNav(GameObject owner)
	{
		foreach (UIButtonNavigation nav in m_navButtons)
		{
			if (nav.owner == owner)
				return nav;
		}
		return null;
	}

	/// <summary>
	/// True while the current button is there to use: set and visible.
	/// </summary>
	protected bool CanUseCaurrentNav
	{
		get { return currentNav != null && currentNav.owner != null && currentNav.owner.activeInHierarchy; }
	}

	protected virtual bool CanBeActiveNav()
	{
		return true;
	}

	/// <summary>
	/// Highlights the first registered button that is visible; the other visible ones are set normal.
	/// </summary>
	protected void FindNextNav()
	{
		currentNav = null;
		foreach (UIButtonNavigation nav in m_navButtons)
		{
			if (nav.owner != null && nav.owner.activeInHierarchy)
			{
				SetUIControlState(nav.owner, currentNav == null);
				if (currentNav == null)
					currentNav = nav;
			}
		}
	}

	protected void SetNavBy(GameObject owner)
	{
		UIButtonNavigation nav = FindNav(owner);
		if (nav == null)
			return;

		if (CanUseCaurrentNav)
		{
			SetUIControlState(currentNav.owner, false);
		}
		currentNav = nav;
		SetUIControlState(owner, true);
	}

	protected void ChangeNavCallBack(GameObject owner, string callBack)
	{
		UIButtonNavigation nav = FindNav(owner);
		if (nav != null)
		{
			nav.callBack = callBack;
		}
	}

	/// <summary>
	/// The first visible registered neighbour of owner in that direction, or null.
	/// </summary>
	protected UIButtonNavigation GetNavigationObject(GameObject owner, RRInput.eInputNavigation direction)
	{
		UIButtonNavigation nav = FindNav(owner);
		if (nav == null || nav.Neighbours(direction) == null)
			return null;

		foreach (GameObject neighbour in nav.Neighbours(direction))
		{
			UIButtonNavigation next = FindNav(neighbour);
			if (next != null && neighbour.activeInHierarchy)
				return next;
		}
		return null;
	}

	/// <summary>
	/// Shows a button highlighted (hover) or normal.
	/// </summary>
	protected void SetUIControlState(GameObject owner, bool isHighlighted)
	{
		owner.SendMessage("SetControlState", isHighlighted ? UIButton.CONTROL_STATE.OVER : UIButton.CONTROL_STATE.NORMAL, SendMessageOptions.DontRequireReceiver);
		owner.BroadcastMessage(isHighlighted ? "SetHover" : "SetNormal", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// OK runs the current button's callback on this screen.
	/// </summary>
	protected virtual void OnItemSelect(ref eInputEvent evt)
	{
		if (evt.isDirty == false && CanUseCaurrentNav && CanBeActiveNav())
		{
			evt.isDirty = true;
			SendMessage(currentNav.callBack);
		}
	}

	protected virtual void OnChangeNavigation(RRInput.eInputNavigation direction, ref eInputEvent evt)
	{
		if (!CanBeActiveNav())
			return;

		if (CanUseCaurrentNav)
		{
			UIButtonNavigation nextNav = GetNavigationObject(currentNav.owner, direction);
			if (nextNav != null)
			{
				SetUIControlState(currentNav.owner, false);
				currentNav = nextNav;
				SetUIControlState(currentNav.owner, true);
			}
		}
		else
		{
			FindNextNav();
		}
	}

	/// <summary>
	/// Back is the screen's own; the base does nothing.
	/// </summary>
	protected virtual void OnControllerBack(ref eInputEvent evt)
	{
	}

	/// <summary>
	/// Each frame, a screen that is open with a gamepad finds a button again when the current one
	/// has gone.
	/// </summary>
	protected virtual void OnControllerUpdate()
	{
		if (RRInput.AnyActiveController() && CanBeActiveNav() && !CanUseCaurrentNav)
		{
			FindNextNav();
		}
	}

	protected virtual void OnGamePadOpen()
	{
		if (CanBeActiveNav())
		{
			FindNextNav();
		}
	}

	protected virtual void OnGamePadClose()
	{
		if (CanUseCaurrentNav)
		{
			SetUIControlState(currentNav.owner, false);
		}
		currentNav = null;
	}

	/// <summary>
	/// The first gamepad use since a touch opens gamepad navigation.
	/// </summary>
	protected virtual void OnActivity(bool everHadActivity)
	{
		if (!everHadActivity)
		{
			OnGamePadOpen();
		}
	}

	protected virtual void OnTouch()
	{
		OnGamePadClose();
	}

	/// <summary>
	/// A popup over this screen takes the highlight while it is open.
	/// </summary>
	protected void OnPopupOpen()
	{
		if (CanUseCaurrentNav)
		{
			SetUIControlState(currentNav.owner, false);
		}
	}

	protected void OnPopupDone()
	{
		if (RRInput.AnyActiveController() && CanBeActiveNav() && CanUseCaurrentNav)
		{
			SetUIControlState(currentNav.owner, true);
		}
	}

	#endregion
}
