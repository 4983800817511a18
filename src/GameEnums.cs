/*
 * Game-wide enumerations for network session modes, game and menu flow states, message priorities,
 * settings keys, device classes, and input, camera and HUD options, plus a ScoreTime pair. Most
 * enums end in a member equal to the count of those before it, and members set to -1 mark a value
 * outside that 0-based range.
 */
using UnityEngine;

public enum GameKitSessionMode
{
	Server = 0,
	Client,
	Peer,
}

public enum GameState
{
	GameInactive = 0,
	GameIntro,
	GameWaiting,
	CountDownStart,
	GameCountDown,
	GameRunning,
	GamePaused,
	GameReplay,
	GameFinished,
	GameEnding,
}

/// <summary>
/// Max_Priority is 8, one past Priority7, so it can size a per-priority array.
/// </summary>
public enum MessagePriority
{
	Priority0 = 0,
	Priority1,
	Priority2,
	Priority3,
	Priority4,
	Priority5,
	Priority6,
	Priority7,
	Max_Priority,
}

public enum NavigationAction
{
	HighLightItem = 0,
	SelectItem,
	DoNathing,
	qty,
}

public enum OpacityLevel
{
	LOW = 0,
	MED,
	HIGH,
	MAX,
	TOTAL_OPACITY,
}

public enum PlayingHand
{
	RightHanded = 0,
	LeftHanded,
}

public enum PopupType
{
	InfoPopup = 0,
	InputPopup,
	QueryPopUp,
	NoPopUp,
}

public enum eActiveState
{
	disabled = 0,
	enabled,
	qty,
}

public enum eAppType
{
	full = 0,
	lite,
	qty,
}

public enum eButtonState
{
	Normal = 0,
	Hover,
	None,
}

public enum eCameraMode
{
	/// <summary>
	/// None at -1 leaves Low through High at 0 to 3 and qty at 4.
	/// </summary>
	None = -1,
	Low = 0,
	Hood,
	Normal,
	High,
	qty,
}

public enum eConnectionState
{
	Undefine = 0,
	Connecting,
	JoiningRoom,
	Connected,
	Dosconnected,
	qty,
}

public enum eControlType
{
	throttle = 0,
	pedal,
	qty,
}

public enum eCountry
{
	canada = 0,
	usa,
	uk,
	qty,
}

public enum eDebugMode
{
	None = 0,
	RecordingAI_Follower,
	RecordingAI_Leader,
	qty,
}

public enum eDeviceClass
{
	/// <summary>
	/// qty is 15, counting SlowDevice through PSVitaFastDevice, and None at -1 is outside that
	/// range.
	/// </summary>
	None = -1,
	SlowDevice = 0,
	MediumDevice,
	MediumDevice_Large,
	FastDevice,
	UltraDevice,
	UltraDevice_Large,
	AndroidSlowDevice,
	AndroidSlowLargeDevice,
	AndroidMediumDevice,
	AndroidMediumLargeDevice,
	AndroidFastDevice,
	AndroidFastLargeDevice,
	MetroDevice,
	MacOSDevice,
	PSVitaFastDevice,
	qty,
}

public enum eExtraStat
{
	none = 0,
	photos,
	partner,
	credit,
	qty,
}

public enum eFadeState
{
	None = 0,
	In,
	Out,
	qty,
}

public enum eGameDifficulty
{
	easy = 0,
	medium,
	hard,
	qty,
}

public enum eGameSettingsItem
{
	difficulty = 0,
	camera_mode,
	sensitivity_settings,
	stabilization_state,
	steering_type,
	unit_type,
	lb_auto_mode,
	lb_default_type,
	bov_fx,
	comment_sound,
	crowd_sound,
	listen_to_own,
	engine_fx_value,
	music_value,
	sound_fx_value,
	accelerator_type,
	throttle_style,
	opacity_settings,
	hud_layout,
	use_own_music,
	show_tutorial,
	show_upgrade_tip,
	show_unlock_upgrade_tip,
	show_unlock_track_tip,
	congrats_has_shown,
	reset_layout,
	show_mm_tip,
	lb_default_index,
	share_post_reward,
	share_image_reward,
	language,
	latest_unlocked_track,
	apptype,
	/// <summary>
	/// qty is 33, one past apptype, so new settings go before it to keep it a count.
	/// </summary>
	qty,
}

public enum eGameState
{
	gamestate_none = -1,
	gamestate_main_menu = 0,
	gamestate_select_vehicle,
	gamestate_perfmods,
	gamestate_select_course,
	gamestate_congratulations,
	gamestate_drift_battle,
	gamestate_game_options,
	gamestate_leaderboards,
	gamestate_multiplayer,
	gamestate_race_results,
	gamestate_shop,
	gamestate_extra,
	gamestate_dummy_loader,
	ganestate_tutorial,
	gamestate_upgrade,
	/// <summary>
	/// Tracks take values 15 to 26, so track n is 14 plus n, e.g. track_3 is 17; adding a state
	/// above this shifts them all.
	/// </summary>
	gamestate_track_1,
	gamestate_track_2,
	gamestate_track_3,
	gamestate_track_4,
	gamestate_track_5,
	gamestate_track_6,
	gamestate_track_7,
	gamestate_track_8,
	gamestate_track_9,
	gamestate_track_10,
	gamestate_track_11,
	gamestate_track_12,
	gamestate_qty,
}

public enum eGasType
{
	gastype_pedal = 0,
	gastype_throttle,
	gastype_keyboard,
	gastype_qty,
}

public enum eHUDLayout
{
	layout_right = 0,
	layout_left,
	qty,
}

/// <summary>
/// As a struct it is copied on assignment, and a default ScoreTime has score 0 and time 0.
/// </summary>
public struct ScoreTime
{
	public long score;
	public float time;
}
