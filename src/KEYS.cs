/*
 * Static strings for the store and outside services, plus the product ids BUNDLE1 to BUNDLE9. They
 * are public fields, not constants, so code can assign them at run time.
 */
using UnityEngine;

/// <summary>
/// Store and service keys. These are placeholders; a release build puts its own in.
/// </summary>
public class KEYS
{
	public static string BASE64_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	public static string FURRY_KEY = "YOUR_FLURRY_KEY";
	public static string TW_KEY = "YOUR_TWITTER_KEY";
	public static string TW_SECRET = "YOUR_TWITTER_SECRET";

	/// <summary>
	/// The ids follow the field numbers until BUNDLE9, whose id ends differently, so no id should
	/// be built from a field's number.
	/// </summary>
	public static string BUNDLE1 = "com.example.racer.bundle1";
	public static string BUNDLE2 = "com.example.racer.bundle2";
	public static string BUNDLE3 = "com.example.racer.bundle3";
	public static string BUNDLE4 = "com.example.racer.bundle4";
	public static string BUNDLE5 = "com.example.racer.bundle5";
	public static string BUNDLE6 = "com.example.racer.bundle6";
	public static string BUNDLE7 = "com.example.racer.bundle7";
	public static string BUNDLE8 = "com.example.racer.bundle8";
	public static string BUNDLE9 = "com.example.racer.fullgame";
}
