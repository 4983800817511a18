using UnityEngine;

/// <summary>
/// The delegate types of the controller events.
/// </summary>
public class RRControllerBase : MonoBehaviour
{
	public delegate void RRControllerEvent(ref eInputEvent evt);
	public delegate void RRControllerNavEvent(RRInput.eInputNavigation direction, ref eInputEvent evt);
	public delegate void RRControllerBoolEvent(bool everHadActivity);
	public delegate void RRControllerBaiscEvent();
}

/// <summary>
/// Keyboard, gamepad and touch input. Each frame it raises the bound events: the handlers of an
/// event get the same eInputEvent by ref in turn, in the order they were bound, until one marks it
/// used (isDirty), so a popup that takes the back key keeps it from the screens under it. The
/// Android back key arrives as Escape.
/// </summary>
public class RRInput : RRControllerBase
{
	public enum eKey
	{
		Action1 = 0,
		Action2,
		Action3,
		Action4,
		Action5,
		Action6,
		Action7,
		Action8,
	}

	public enum eInputNavigation
	{
		Up = 0,
		Down,
		Left,
		Right,
	}

	/// <summary>
	/// Keyboard and gamepad keys of each eKey: ok, cancel, extra, throttle, reverse, camera,
	/// brake, pause.
	/// </summary>
	private static KeyCode[][] KEY_MAP = new KeyCode[][]
	{
		new KeyCode[] { KeyCode.Return, KeyCode.JoystickButton0 },
		new KeyCode[] { KeyCode.Backspace, KeyCode.JoystickButton1 },
		new KeyCode[] { KeyCode.JoystickButton2 },
		new KeyCode[] { KeyCode.UpArrow, KeyCode.W, KeyCode.JoystickButton5 },
		new KeyCode[] { KeyCode.DownArrow, KeyCode.S, KeyCode.JoystickButton4 },
		new KeyCode[] { KeyCode.C, KeyCode.JoystickButton3 },
		new KeyCode[] { KeyCode.Space, KeyCode.JoystickButton6 },
		new KeyCode[] { KeyCode.P, KeyCode.JoystickButton7 },
	};

	private static KeyCode[] NAV_KEYS = new KeyCode[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };

	public static RRInput Instance = null;

	private RRControllerNavEvent m_navigate;
	private RRControllerEvent m_ok;
	private RRControllerEvent m_cancel;
	private RRControllerEvent m_deviceBack;
	private RRControllerBaiscEvent m_update;
	private RRControllerBoolEvent m_activity;
	private RRControllerBaiscEvent m_touch;

	/// <summary>
	/// True once the gamepad has been used since the last touch.
	/// </summary>
	private bool m_hadActivity = false;

	void Awake()
	{
		Instance = this;
	}

	public bool GetKey(eKey key)
	{
		return AnyCode(key, Input.GetKey);
	}

	public bool GetKeyDown(eKey key)
	{
		return AnyCode(key, Input.GetKeyDown);
	}

	public bool GetKeyUp(eKey key)
	{
		return AnyCode(key, Input.GetKeyUp);
	}

	private static bool AnyCode(eKey key, System.Func<KeyCode, bool> test)
	{
		foreach (KeyCode code in KEY_MAP[(int)key])
		{
			if (test(code))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Any mapped key held or any finger down.
	/// </summary>
	public bool AnyKey()
	{
		for (int i = 0; i < KEY_MAP.Length; ++i)
		{
			if (GetKey((eKey)i))
				return true;
		}
		return Input.touchCount > 0;
	}

	/// <summary>
	/// True while a gamepad is connected.
	/// </summary>
	public static bool AnyActiveController()
	{
		foreach (string name in Input.GetJoystickNames())
		{
			if (!string.IsNullOrEmpty(name))
				return true;
		}
		return false;
	}

	public void BindNavigateEvent(RRControllerNavEvent handler) { m_navigate += handler; }
	public void UnbindNavigateEvent(RRControllerNavEvent handler) { m_navigate -= handler; }
	public void BindOkEvent(RRControllerEvent handler) { m_ok += handler; }
	public void UnbindOkEvent(RRControllerEvent handler) { m_ok -= handler; }
	public void BindCancelEvent(RRControllerEvent handler) { m_cancel += handler; }
	public void UnbindCancelEvent(RRControllerEvent handler) { m_cancel -= handler; }
	public void BindDeviceBackEvent(RRControllerEvent handler) { m_deviceBack += handler; }
	public void UnbindDeviceBackEvent(RRControllerEvent handler) { m_deviceBack -= handler; }
	public void BindUpdateEvent(RRControllerBaiscEvent handler) { m_update += handler; }
	public void UnbindUpdateEvent(RRControllerBaiscEvent handler) { m_update -= handler; }
	public void BindListenToActivity(RRControllerBoolEvent handler) { m_activity += handler; }
	public void UnbindListenToActivity(RRControllerBoolEvent handler) { m_activity -= handler; }
	public void BindListenToTouch(RRControllerBaiscEvent handler) { m_touch += handler; }
	public void UnbindListenToTouch(RRControllerBaiscEvent handler) { m_touch -= handler; }

	void Update()
	{
		eInputEvent evt = new eInputEvent();
		evt.controllerType = AnyActiveController() ? eControllerType.Joystick : eControllerType.Keyboard;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Raise(m_deviceBack, evt);
		}

		if (GetKeyDown(eKey.Action1))
		{
			Raise(m_ok, evt);
		}

		if (GetKeyDown(eKey.Action2))
		{
			Raise(m_cancel, evt);
		}

		for (int i = 0; i < NAV_KEYS.Length; ++i)
		{
			evt.isDirty = false;
			if (Input.GetKeyDown(NAV_KEYS[i]) && m_navigate != null)
			{
				m_navigate((eInputNavigation)i, ref evt);
			}
		}

		if (GamepadPressed())
		{
			bool hadActivity = m_hadActivity;
			m_hadActivity = true;
			if (m_activity != null)
				m_activity(hadActivity);
		}

		if (TouchBegan())
		{
			m_hadActivity = false;
			if (m_touch != null)
				m_touch();
		}

		if (m_update != null)
		{
			m_update();
		}
	}

	private static void Raise(RRControllerEvent handlers, eInputEvent evt)
	{
		if (handlers == null)
			return;

		foreach (RRControllerEvent handler in handlers.GetInvocationList())
		{
			if (evt.isDirty)
				break;
			handler(ref evt);
		}
	}

	private bool GamepadPressed()
	{
		for (KeyCode code = KeyCode.JoystickButton0; code <= KeyCode.JoystickButton19; ++code)
		{
			if (Input.GetKeyDown(code))
				return true;
		}
		return false;
	}

	private bool TouchBegan()
	{
		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began)
				return true;
		}
		return Input.GetMouseButtonDown(0);
	}
}
