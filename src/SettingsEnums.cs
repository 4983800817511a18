/*
 * Enumerations for game settings, UI loading, licensing, analytics and ad placements; some are
 * used as array indexes or switch cases, so their values and order matter.
 */
using UnityEngine;

/// <summary>
/// playmode_none is -1 and means no mode is forced; playmode_race is the plain race.
/// </summary>
public enum ePlayMode
{
	playmode_none = -1,
	playmode_race = 0,
	playmode_practice,
	playmode_tournament,
	playmode_multiplayer,
	playmode_tutorial,
}

public enum eTurnType
{
	turntype_steering = 0,
}

public enum eSpeedUnit
{
	mph = 0,
	kph,
}

public enum eSteeringType
{
	/// <summary>
	/// Only accelerometer makes the player's car steer from device tilt.
	/// </summary>
	accelerometer = 0,
	virtual_wheel,
}

public enum eSensitivitySettings
{
	/// <summary>
	/// Each level indexes the SENSITIVITY table in carController: very_low (0) scales steering by
	/// 0.6 and very_high (4) by 1.4, so a new level needs a new table entry.
	/// </summary>
	very_low = 0,
	low,
	normal,
	high,
	very_high,
}

/// <summary>
/// Five levels; UIEditModeHandler.SetOpacity turns level n into alpha (n + 1) / 5.
/// </summary>
public enum eOpacitySettings
{
	opacity_20 = 0,
	opacity_40,
	opacity_60,
	opacity_80,
	opacity_100,
}

public enum eThrottleStyle
{
	style_a = 0,
	style_b,
}

public enum eUIResourceLoader
{
	/// <summary>
	/// UIBase.LoadPrefab uses this value to load a screen from Resources, from a streamed bundle or
	/// from a local bundle file.
	/// </summary>
	ResourcesDirectory = 0,
	StreamingDirectory,
	LocalAssetBundleDirectory,
}

public enum eMMType
{
	local = 0,
	online,
}

public enum eLicenseState
{
	LVL_PENDING = 0,
	LVL_LICENSED,
	LVL_NOT_LICENSED,
}

public enum eLocalyticsKey
{
	VehicleControlType = 0,
	CameraMode,
	SteeringType,
	SteeringSensitivity,
	ThrottleStyleChange,
	OppacityChange,
	LayoutChange,
	HUDPositionChange,
	ExitRaceMode,
}

public enum eLocalyticsEventTag
{
	InGameMainSettings = 0,
	InGameAdjustControl,
	ExitRaceEvent,
}

public enum ePlacementId
{
	BANNER_TOP = 0,
	BANNER_BOTTOM,
	MREC_MENU,
	MREC_PAUSE,
	INTERSTITIAL_START,
	INTERSTITIAL_PAUSE,
	INTERSTITIAL_GAMEOVER,
	INTERSTITIAL_EXIT,
}

public enum ePlacementIdOld
{
	PUBID_OLD = 0,
	MREC1_OLD,
	MREC2_OLD,
	APPLOVIN_BANNER_OLD,
	APPLOVIN_INTREVIEW_OLD,
	CHARTBOOST_INTERSTITIAL_OLD,
	CHARTBOOST_INTREVIEW_OLD,
	VUNGLE_VIDEO_OLD,
	VUNGLE_TIMED_VIDEO_OLD,
	REVMOB_BANNER_OLD,
	REVMOB_INTERSTITIAL_OLD,
	REVMOB_VIDEO_OLD,
}
