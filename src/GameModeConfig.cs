/*
 * Two structs serve only as holders for static string keys used for HUD messages: HUDMessages
 * holds lowercase keys, and its count_down3 to count_down0 match the key
 * HUDController.CountDownGame builds as "count_down" plus its index, while MessageKey holds
 * capitalized message identifiers.
 */
using UnityEngine;

public struct HUDMessages
{
	/// <summary>
	/// These are static fields, not const or readonly, so any code can reassign them at runtime.
	/// </summary>
	public static string Combo = "combo";
	public static string TimesUp = "times_up";
	public static string FinalLap = "final_lap";
	public static string RaceFinished = "race_finished";
	public static string OffTrack = "off_track";
	public static string PointsLost = "points_lost";
	public static string WrongWay = "wrong_way";
	public static string CountDown3 = "count_down3";
	public static string CountDown2 = "count_down2";
	public static string CountDown1 = "count_down1";
	public static string CountDown0 = "count_down0";    
}

public struct MessageKey
{
	
	public static string MSGKEY_TIME_UP = "Time_Up";
	public static string MSGKEY_GAME_FINISH = "Game_Finished";
	public static string MSGKEY_WRONG_WAY = "Wrong_Way";
	public static string MSGKEY_OFF_TRACK = "Off_Track";
	public static string MSGKEY_POINT_LOST = "Point_Lost";
	public static string MSGKEY_COMBO = "Combo";
	public static string MSGKEY_BONUS = "Bonus";
	public static string MSGKEY_DRIFT_ONLY = "Drift_Only";
}
