using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine with default build settings, talks to the game through
/// the example host's commands, and reads what it printed.
/// </summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The score server stand-in, reached through http_proxy like the game's fixed URLs.
	/// </summary>
	protected static readonly ScoreServer Server;

	private readonly TextWriter m_console = Console.Out;
	private readonly StringWriter m_output = new StringWriter();

	/// <summary>
	/// Started before any test, since HttpClient reads http_proxy once. Its newest android
	/// versions are this build's, so no update popup comes up unless a test asks for one.
	/// </summary>
	static GameTest()
	{
		string versions = Path.Combine(Path.GetTempPath(), "racer-test-versions.xml");
		File.WriteAllText(versions, "<versions><platform id=\"android\"><type id=\"full\"><version id=\"1.2\"/><version id=\"1.3\"/></type>" +
			"<type id=\"lite\"><version id=\"1.3\"/></type></platform><platform id=\"amazon\"><type id=\"full\"><version id=\"1.4\"/></type></platform></versions>");
		Server = new ScoreServer(0, versions);
		Server.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Port);
	}

	protected GameTest()
	{
		Reset();
		Console.SetOut(m_output);
	}

	public void Dispose()
	{
		Console.SetOut(m_console);
		Reset();
	}

	private static void Reset()
	{
		PlayerLoop.Reset();
		PluginsController.hasInitialized = false;
		CONST.APP_TYPE = eAppType.full;
		CONST.ANDROID_TARGET = CONST.AndroidTarget.GooglePlay;
		CONST.MM_TYPE = eMMType.online;
		CONST.RACE_TIME = 120.0f;
		CONST.APP_VERSION = "1.3";
		CONST.TUTORIAL_LOADED_BY = CONST.MAIN_MENU;
		CONST.IAB_SUPPORTED = false;
		Application.platform = RuntimePlatform.Android;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Screen.width = 800;
		UnityEngine.Screen.height = 480;
	}

	/// <summary>
	/// Runs example host commands, as typed.
	/// </summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Execute(command);
	}

	/// <summary>
	/// Everything printed so far, and from now on only what comes after.
	/// </summary>
	protected string TakeOutput()
	{
		string text = m_output.ToString();
		m_output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// What "show" prints now.
	/// </summary>
	protected string ShowScreen()
	{
		TakeOutput();
		Host.Show();
		return TakeOutput();
	}

	protected static T Get<T>(string objectName) where T : Component
	{
		return Host.Find(objectName).GetComponent<T>();
	}

	/// <summary>
	/// A race of that play mode, loaded and counted down, running.
	/// </summary>
	protected void StartRace(string playMode)
	{
		Do("load race " + playMode, "wait 12");
		Assert.Equal(GameState.GameRunning, GameController.GetInstance().GameCurrentState);
	}

	/// <summary>
	/// The pixel centre of a HUD object on screen.
	/// </summary>
	protected static Vector3 ScreenPoint(string objectName)
	{
		Camera camera = Get<Camera>("UICamera");
		return camera.WorldToScreenPoint(Host.Find(objectName).transform.position);
	}
}
