/*
 * UI sound identifiers, UI layout types, and a button info record pairing a toggle button and
 * progress bar with a default position and rect; MAX_UI_SOUND equals the 17 sounds before it.
 */
using UnityEngine;

public enum UISound
{
	NAVIGATION_SOUND = 0,
	SELECTION_SOUND,
	EXTRA_SOUND,
	CHANGE_SELECTION,
	BACK_SOUND,
	PURCHASE_CONFIRM,
	OVERLAY_CLOSE,
	CAMERA_SHOT,
	SLIDER_CHANGE,
	INSTALL_UPGRADE,
	LOCKED_UPGRADE,
	POPUP_APPEAR,
	ACCEPT_SOUND,
	CASH_GAIN,
	TOGGLE_SOUND,
	UNI_SELECTION_FX,
	THUMBNAIL_FX,
	MAX_UI_SOUND,
}

public enum UIType
{
	UIIphone = 0,
	UIRetina,
	UIIpad,
	UIIpadRetina,
	UIAndroidClassic,
	UIAndroidTablet,
	UIMetro,
	UIIphone5,
	UIIphone5Retina,
	UIPSVita,
	UIOther,
}

public struct UIBTN_INFO
{
	public UIStateToggleBtn element;
	public UIProgressBar pbelement;
	public Vector3 defaultPos;
	public Rect buttonRect;
}
