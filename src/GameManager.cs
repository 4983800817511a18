using UnityEngine;

/// <summary>
/// The persistent start object: the first instance survives level loads and starts the popups,
/// the plug-ins and the version check; later copies destroy themselves.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance = null;

	public ePlayMode PlayMode = ePlayMode.playmode_race;

	public static GameManager Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		if (instance != this)
			return;

		PopUpController.INSTANCE.Initialize();
		PluginsController.Initialize();
		VersionCheck.CreateVersionCheck();
	}

	/// <summary>
	/// The level of a game state: its name without the state prefix, as in "main_menu".
	/// </summary>
	public static string GetLevelName(eGameState gameState)
	{
		string stateName = gameState.ToString();
		return stateName.Substring(stateName.IndexOf('_') + 1);
	}
}
