using UnityEngine;

/// <summary>
/// Build settings, globals and preference keys. InitGlobal must run once at start-up, before any UI
/// prefab is loaded.
/// </summary>
public class CONST
{
	public enum AndroidTarget
	{
		GooglePlay = 0,
		Amazon,
	}

	// build settings
	public static AndroidTarget ANDROID_TARGET = AndroidTarget.GooglePlay;
	public static eAppType APP_TYPE = eAppType.full;
	public static string APP_VERSION = "1.3";
	public static string APP_PLATFORM = "android";
	public static bool IAB_SUPPORTED = false;
	public static string GOOGLE_PLAY_URL = "market://details?id=com.example.racer";
	public static string AMAZONE_URL = "amzn://apps/android?p=com.example.racer";

	/// <summary>
	/// The release type looked up in the server's versions list, "full" or "lite".
	/// </summary>
	public static string APP_VERSION_TYPE
	{
		get { return APP_TYPE.ToString(); }
	}

	// UI
	public static UIType GAME_UI = UIType.UIAndroidClassic;
	public static float WIDTH_RATIO = 1.0f;
	public static float HEIGHT_RATIO = 1.0f;
	public static eUIResourceLoader UI_LOADER_TYPE = eUIResourceLoader.ResourcesDirectory;
	public static string UI_PREFAB_BASE_RESOURCES_PATH = "Prefabs/UI/";
	public static string UI_PREFAB_BASE_LOCAL_PATH = "AssetBundles/UI/";
	public static string UI_PREFAB_BASE_STREAMING_PATH = "file://StreamingAssets/UI/";

	// levels
	public static string MAIN_MENU = "main_menu";
	public static string NEXT_LOADING = string.Empty;
	public static string TUTORIAL_LOADED_BY = MAIN_MENU;

	// race
	public static float RACE_TIME = 120.0f;
	public static eMMType MM_TYPE = eMMType.online;
	public static float STEERING_WHEEL_FACTOR = 1.0f;
	public static string DEFAULT_DRIFT_TYPE = "drift_type1";
	public static string DRIFT_TYPE2 = "drift_type2";

	// camera values for the current eCameraMode, set by InitCameraProperty
	public static float CAMERA_DISTANCE = 6.0f;
	public static float CAMERA_HEIGHT = 2.0f;

	// runs
	public static int APP_RUN_COUNT = 0;
	public static int SHOW_POP_UP_AFTER = 3;

	// preference keys
	public static string KEY_APP_RUN_COUNT = "app_run_count";
	public static string KEY_UUID = "uuid";
	public static string KEY_LICENSE_STATE = "license_state";
	public static string KEY_CURRENT_CAR = "current_car";
	public static string KEY_DRIFT_TYPE = "drift_type";
	public static string KEY_LAST_SCORE = "last_score";
	public static string KEY_LAST_RACE_TIME = "last_race_time";
	public static string KEY_EBREAK_BUTTON = "ui_ebreak_button";
	public static string KEY_GASPEDAL_BUTTON = "ui_gaspedal_button";
	public static string KEY_GASPEDALREV_BUTTON = "ui_gaspedalrev_button";
	public static string KEY_THROTTLEA_BUTTON = "ui_throttlea_button";
	public static string KEY_THROTTLEB_BUTTON = "ui_throttleb_button";
	public static string KEY_STEERING_BUTTON = "ui_steering_button";

	/// <summary>
	/// Picks the UI set from the platform and screen, the ratios that scale the UI roots to the
	/// screen's aspect, and counts this run.
	/// </summary>
	public static void InitGlobal()
	{
		float designWidth = 800.0f;
		float designHeight = 480.0f;

		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Screen.width >= 2048)
			{
				GAME_UI = UIType.UIIpadRetina;
			}
			else if (Screen.width >= 1136)
			{
				GAME_UI = UIType.UIIphone5Retina;
			}
			else if (Screen.width >= 1024)
			{
				GAME_UI = UIType.UIIpad;
			}
			else
			{
				GAME_UI = Screen.width >= 960 ? UIType.UIRetina : UIType.UIIphone;
			}
			designWidth = 960.0f;
			designHeight = 640.0f;
		}
		else if (Screen.width >= 1280)
		{
			GAME_UI = UIType.UIAndroidTablet;
			designHeight = 500.0f;
		}
		else
		{
			GAME_UI = UIType.UIAndroidClassic;
		}

		WIDTH_RATIO = ((float)Screen.width / Screen.height) / (designWidth / designHeight);
		HEIGHT_RATIO = 1.0f;

		APP_RUN_COUNT = PlayerPrefs.GetInt(KEY_APP_RUN_COUNT, 0) + 1;
		PlayerPrefs.SetInt(KEY_APP_RUN_COUNT, APP_RUN_COUNT);
	}

	/// <summary>
	/// The name of the prefab set for GAME_UI, as in "INGAMEHUD_" + name.
	/// </summary>
	public static string GetResolutionText()
	{
		switch (GAME_UI)
		{
		case UIType.UIIphone:
			return "IPHONE";
		case UIType.UIRetina:
			return "RETINA";
		case UIType.UIIpad:
			return "IPAD";
		case UIType.UIIpadRetina:
			return "IPAD_RETINA";
		case UIType.UIIphone5:
		case UIType.UIIphone5Retina:
			return "IPHONE5";
		case UIType.UIAndroidTablet:
			return "ANDROID_TABLET";
		case UIType.UIMetro:
			return "METRO";
		case UIType.UIPSVita:
			return "PSVITA";
		default:
			return "ANDROID";
		}
	}

	public static void InitCameraProperty(eCameraMode mode)
	{
		switch (mode)
		{
		case eCameraMode.Low:
			CAMERA_DISTANCE = 5.0f;
			CAMERA_HEIGHT = 1.2f;
			break;
		case eCameraMode.Hood:
			CAMERA_DISTANCE = 0.0f;
			CAMERA_HEIGHT = 1.0f;
			break;
		case eCameraMode.High:
			CAMERA_DISTANCE = 8.0f;
			CAMERA_HEIGHT = 3.5f;
			break;
		default:
			CAMERA_DISTANCE = 6.0f;
			CAMERA_HEIGHT = 2.0f;
			break;
		}
	}
}
