/*
 * Stores each player setting as an int in PlayerPrefs, keyed by the name of an eGameSettingsItem
 * member, and reads it back cast to its enum, with a default when the key is absent. Every
 * property except PrefabLanguageSuffix goes through Get and Set, so renaming an eGameSettingsItem
 * member changes its key and the saved value is no longer found.
 */
using UnityEngine;

/// <summary>
/// Player settings, kept in prefs under the eGameSettingsItem names.
/// </summary>
public class GAME_SETTINGS
{
	private static int Get(eGameSettingsItem item, int defaultValue)
	{
		// item.ToString() gives the member name, so camera_mode is stored under the key
		// "camera_mode"; the getters cast the stored int without checking it, so a value outside
		// an enum's range comes back as that number.
		return PlayerPrefs.GetInt(item.ToString(), defaultValue);
	}

	private static void Set(eGameSettingsItem item, int value)
	{
		PlayerPrefs.SetInt(item.ToString(), value);
	}

	public static eControlType ControlType
	{
		get { return (eControlType)Get(eGameSettingsItem.accelerator_type, (int)eControlType.throttle); }
		set { Set(eGameSettingsItem.accelerator_type, (int)value); }
	}

	public static eCameraMode CameraMode
	{
		get { return (eCameraMode)Get(eGameSettingsItem.camera_mode, (int)eCameraMode.Normal); }
		set { Set(eGameSettingsItem.camera_mode, (int)value); }
	}

	public static eSteeringType SteeringType
	{
		get { return (eSteeringType)Get(eGameSettingsItem.steering_type, (int)eSteeringType.accelerometer); }
		set { Set(eGameSettingsItem.steering_type, (int)value); }
	}

	public static eSensitivitySettings SensitivitySettings
	{
		get { return (eSensitivitySettings)Get(eGameSettingsItem.sensitivity_settings, (int)eSensitivitySettings.normal); }
		set { Set(eGameSettingsItem.sensitivity_settings, (int)value); }
	}

	public static eThrottleStyle ThrottleStyle
	{
		get { return (eThrottleStyle)Get(eGameSettingsItem.throttle_style, (int)eThrottleStyle.style_a); }
		set { Set(eGameSettingsItem.throttle_style, (int)value); }
	}

	public static eOpacitySettings HUDOpcacity
	{
		get { return (eOpacitySettings)Get(eGameSettingsItem.opacity_settings, (int)eOpacitySettings.opacity_100); }
		set { Set(eGameSettingsItem.opacity_settings, (int)value); }
	}

	public static eHUDLayout HUDLayout
	{
		get { return (eHUDLayout)Get(eGameSettingsItem.hud_layout, (int)eHUDLayout.layout_right); }
		set { Set(eGameSettingsItem.hud_layout, (int)value); }
	}

	public static eSpeedUnit UnitType
	{
		get { return (eSpeedUnit)Get(eGameSettingsItem.unit_type, (int)eSpeedUnit.kph); }
		set { Set(eGameSettingsItem.unit_type, (int)value); }
	}

	/// <summary>
	/// Kept as a plain int rather than an enum; 0 when never set.
	/// </summary>
	public static int ResetUILayout
	{
		get { return Get(eGameSettingsItem.reset_layout, 0); }
		set { Set(eGameSettingsItem.reset_layout, value); }
	}

	/// <summary>
	/// Empty for English; other languages load their own prefabs, as in "POPUPS_ANDROID_FRENCH".
	/// </summary>
	public static string PrefabLanguageSuffix
	{
		get
		{
			string language = Language.Current;
			// The comparison is exact and case-sensitive: "french" gives "_FRENCH", and "English"
			// would give "_ENGLISH", not an empty suffix.
			return language == Language.DEFAULT_LANGUAGE ? string.Empty : "_" + language.ToUpper();
		}
	}
}
