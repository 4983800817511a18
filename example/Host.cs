// The example host: plays Unity's part. It builds a level's objects from Scenes/<name>.xml when the
// level loads, runs frames, feeds input and prints what is on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The fixed time step of every frame the host runs; as a sleep in "sleep" it is (int)(FRAME *
	/// 1000) = 33 ms.
	/// </summary>
	public const float FRAME = 1.0f / 30.0f;

	/// <summary>
	/// The scene file of each level that has one; other levels are empty.
	/// </summary>
	private static Dictionary<string, string> LEVEL_SCENES = new Dictionary<string, string>
	{
		{ "intro", "intro" },
		{ "track_1", "race" },
		{ "widgets", "widgets" },
	};

	/// <summary>
	/// Printed for any word that is not a command, "help" included.
	/// </summary>
	private const string HELP =
		"load intro | load race [race|practice|tournament|multiplayer|tutorial] | load widgets\n" +
		"frames N | wait SECONDS | sleep SECONDS (frames paced by the clock, for server replies)\n" +
		"key KEYCODE down|up | press KEYCODE | touch FINGER X Y | release FINGER | mouse X Y down|up\n" +
		"tilt X | gamepad on|off | tap OBJECT | send OBJECT METHOD [ARG] | set Type.Member VALUE\n" +
		"server leaderboard|email DATA | server version | show | inspect OBJECT | quit";

	private static string ScenePath(string scene)
	{
		// Scene files sit beside the executable: "race" gives Scenes/race.xml.
		return Path.Combine(AppContext.BaseDirectory, "Scenes", scene + ".xml");
	}

	private static void OnLevelLoaded(string level)
	{
		string scene;
		// Called by PlayerLoop.levelLoaded; track_1 builds Scenes/race.xml, and a level missing
		// from the table builds no objects.
		if (LEVEL_SCENES.TryGetValue(level, out scene))
			PlayerLoop.LoadScene(ScenePath(scene));
	}

	/// <summary>
	/// Loads a level as the game would: a game not yet started starts at the intro, which keeps
	/// its game objects for the whole run and goes on to the main menu.
	/// </summary>
	public static void Load(string scene, string playMode)
	{
		PlayerLoop.levelLoaded -= OnLevelLoaded;
		// Removing first leaves exactly one subscription however often Load runs, so a level's
		// scene is not built twice.
		PlayerLoop.levelLoaded += OnLevelLoaded;
		if (GameManager.Instance == null)
		{
			Application.LoadLevel("intro");
			// At most 10 frames for the intro to reach the main menu; if it has not arrived by
			// then, loading goes on anyway.
			for (int i = 0; i < 10 && Application.loadedLevelName != CONST.MAIN_MENU; ++i)
				PlayerLoop.RunFrame(FRAME);
		}
		if (playMode != null)
			GameManager.Instance.PlayMode = (ePlayMode)Enum.Parse(typeof(ePlayMode), "playmode_" + playMode);
		if (scene == "intro")
			return;
		// "race" is the level track_1; any other name is taken as a level name, and one frame lets
		// the load take effect.
		Application.LoadLevel(scene == "race" ? "track_1" : scene);
		PlayerLoop.RunFrame(FRAME);
	}

	public static void Execute(string line)
	{
		// Dropping empty entries lets words be separated by several spaces.
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			Run(words, line);
		}
		catch (Exception e)
		{
			// A missing argument (IndexOutOfRangeException) or a bad number ends only this
			// command; the host reads the next line.
			Console.WriteLine("error: " + e.Message);
		}
	}

	private static void Run(string[] w, string line)
	{
		switch (w[0])
		{
		case "load":
			Load(w[1], w.Length > 2 ? w[2] : null);
			break;
		case "frames":
			// A count of zero or less runs no frame.
			for (int i = int.Parse(w[1]); i > 0; --i)
				PlayerLoop.RunFrame(FRAME);
			break;
		case "wait":
			PlayerLoop.RunSeconds(Number(w[1]), FRAME);
			break;
		case "sleep":
			// Frames follow the wall clock, one about every 33 ms, so replies from outside have
			// real time to arrive; each frame still advances FRAME of game time.
			for (DateTime end = DateTime.Now.AddSeconds(Number(w[1])); DateTime.Now < end; Thread.Sleep((int)(FRAME * 1000)))
				PlayerLoop.RunFrame(FRAME);
			break;
		case "key":
			// Any word other than "down" releases the key.
			Input.SetKey(Key(w[1]), w[2] == "down");
			break;
		case "press":
			// Down for one frame and up for the next, so the game sees both the press and the
			// release.
			Input.SetKey(Key(w[1]), true);
			PlayerLoop.RunFrame(FRAME);
			Input.SetKey(Key(w[1]), false);
			PlayerLoop.RunFrame(FRAME);
			break;
		case "touch":
			Input.SetTouch(int.Parse(w[1]), new Vector2(Number(w[2]), Number(w[3])));
			break;
		case "release":
			Input.EndTouch(int.Parse(w[1]));
			break;
		case "mouse":
			Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
			Input.SetMouseButton(0, w[3] == "down");
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(w[1]), 0, 0);
			break;
		case "gamepad":
			Input.SetJoystickNames(w[1] == "on" ? new string[] { "Gamepad" } : new string[0]);
			break;
		case "tap":
			Tap(w[1]);
			break;
		case "send":
			if (w.Length > 3)
				Find(w[1]).SendMessage(w[2], Value(line.Substring(line.IndexOf(w[2]) + w[2].Length).Trim()));
			else
				Find(w[1]).SendMessage(w[2]);
			break;
		case "set":
			SetStatic(w[1], w[2]);
			break;
		case "server":
			// The data is the rest of the line after the job: "server email a b" passes "a b".
			Server(w[1], w.Length > 2 ? line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim() : string.Empty);
			break;
		case "show":
			Show();
			break;
		case "inspect":
			Inspect(Find(w[1]));
			break;
		default:
			Console.WriteLine(HELP);
			break;
		}
	}

	private static float Number(string text)
	{
		// The invariant culture parses "0.5" whatever the machine's locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	private static KeyCode Key(string name)
	{
		// Case-insensitive, so "space" gives KeyCode.Space.
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	private static object Value(string text)
	{
		int i;
		float f;
		bool b;
		// Tried in order: "3" is an int, "3.5" or "1e3" a float, "true" a bool, anything else
		// stays a string.
		if (int.TryParse(text, out i))
			return i;
		if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			return f;
		if (bool.TryParse(text, out b))
			return b;
		return text;
	}

	/// <summary>
	/// An object of the scene by name, active ones first.
	/// </summary>
	public static GameObject Find(string name)
	{
		// GameObject.Find sees only active objects; the scan below also reaches inactive ones and
		// returns the first with that name.
		GameObject found = GameObject.Find(name);
		if (found == null)
		{
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (go.name == name)
					return go;
			}
			throw new ArgumentException("no object " + name);
		}
		return found;
	}

	/// <summary>
	/// A finger on a control for a frame, lifted the next: the touch reaches Input, then the press
	/// and the tap reach the control.
	/// </summary>
	private static void Tap(string name)
	{
		AutoSpriteControlBase control = Find(name).GetComponent<AutoSpriteControlBase>();
		Camera camera = Array.Find(Camera.allCameras, c => c.name == "UICamera");
		// Finger 9 touches the control's position on the UI camera's screen; without that camera
		// it touches (0, 0).
		Input.SetTouch(9, camera ? (Vector2)camera.WorldToScreenPoint(control.transform.position) : Vector2.zero);
		PlayerLoop.RunFrame(FRAME);
		Input.EndTouch(9);
		PlayerLoop.RunFrame(FRAME);
		if (UIManager.instance.IsInputLocked())
			Console.WriteLine("(input is locked)");
		// PRESS and TAP go to the control directly, so the tap arrives even while input is locked;
		// a missing AutoSpriteControlBase ends in an error.
		control.OnInput(POINTER_INFO.INPUT_EVENT.PRESS);
		control.OnInput(POINTER_INFO.INPUT_EVENT.TAP);
	}

	private static void SetStatic(string path, string text)
	{
		// Split at the last dot: "CONST.RACE_TIME" is type CONST, member RACE_TIME; a path with no
		// dot makes Substring throw.
		int dot = path.LastIndexOf('.');
		string typeName = path.Substring(0, dot);
		string member = path.Substring(dot + 1);
		// The game's assembly is searched before Unity's, and the first type with that simple name
		// and a public static field or property of that name wins.
		foreach (Assembly assembly in new Assembly[] { typeof(GameManager).Assembly, typeof(Application).Assembly })
		{
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Name != typeName)
					continue;
				FieldInfo field = type.GetField(member, BindingFlags.Static | BindingFlags.Public);
				PropertyInfo prop = type.GetProperty(member, BindingFlags.Static | BindingFlags.Public);
				Type valueType = field != null ? field.FieldType : (prop != null ? prop.PropertyType : null);
				if (valueType == null)
					continue;
				// Enums parse case-insensitively; "set CONST.RACE_TIME 60" converts "60" to 60f.
				object value = valueType.IsEnum ? Enum.Parse(valueType, text, true) : Convert.ChangeType(text, valueType, CultureInfo.InvariantCulture);
				if (field != null)
					field.SetValue(null, value);
				else
					prop.SetValue(null, value);
				return;
			}
		}
		throw new ArgumentException("no static member " + path);
	}

	private static void Server(string job, string data)
	{
		bool answered = false;
		ServerCallback callBack = delegate(sServerResponse response)
		{
			answered = true;
			WWW www = response.m_resuestedWWW;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "response job {0} after {1:F2} s: {2}",
				response.m_jobId, response.m_responseTime, www.error != null ? "error " + www.error : www.text));
		};

		if (job == "leaderboard")
			ServerManager.INSTANCE.UpdateLeaderBoard(data, callBack);
		else if (job == "email")
			ServerManager.INSTANCE.UpdateEmail(data, callBack);
		else
			ServerManager.INSTANCE.GetVersion(callBack);

		// Frames run until the callback sets answered or 20 seconds of wall clock pass; with no
		// reply nothing is printed.
		for (DateTime end = DateTime.Now.AddSeconds(20); !answered && DateTime.Now < end; Thread.Sleep(10))
			PlayerLoop.RunFrame(FRAME);
	}

	/// <summary>
	/// What a player sees: the visible texts, toggles, bars and buttons.
	/// </summary>
	public static void Show()
	{
		// The race state is shown only while a GameController exists.
		string state = GameController.GetInstance() ? ", race " + GameController.GetInstance().GameCurrentState : string.Empty;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[level {0}{1}, time scale {2}, popup {3}]", Application.loadedLevelName, state,
			Time.timeScale, PopUpController.INSTANCE && PopUpController.INSTANCE.IsPopupActive() ? "open" : "closed"));
		foreach (GameObject go in PlayerLoop.SceneObjects())
		{
			if (!go.activeInHierarchy)
				continue;
			SpriteText text = go.GetComponent<SpriteText>();
			UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			UISlider slider = go.GetComponent<UISlider>();
			UIButton button = go.GetComponent<UIButton>();
			string mark = button != null && button.controlState != UIButton.CONTROL_STATE.NORMAL ? " " + button.controlState : string.Empty;
			// One line per object, the first kind that matches: a button with visible text prints
			// its text and, when it is not NORMAL, its state.
			if (text != null && !text.IsHidden() && !string.IsNullOrEmpty(text.Text))
				Console.WriteLine("  " + go.name + ": " + text.Text + mark);
			else if (toggle != null && !toggle.IsHidden())
				Console.WriteLine("  " + go.name + " <" + toggle.StateName + ">");
			else if (bar != null && !bar.IsHidden())
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} = {1:F2}", go.name, bar.Value));
			else if (slider != null && !slider.IsHidden())
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} = {1:F2}", go.name, slider.Value));
			else if (button != null && !button.IsHidden())
				Console.WriteLine("  [" + go.name + "]" + mark);
		}
	}

	public static void Inspect(GameObject go)
	{
		Console.WriteLine(go.name + (go.activeInHierarchy ? string.Empty : " (inactive)") + " at " + go.transform.position);
		foreach (Component comp in go.GetComponentsInChildren<Component>(true))
		{
			// GetComponentsInChildren(true) also returns the children's components, inactive ones
			// included; only this object's own are listed, without its Transform.
			if (comp.gameObject != go || comp is Transform)
				continue;
			Console.WriteLine("  " + comp.GetType().Name);
			foreach (FieldInfo field in comp.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				Console.WriteLine("    " + field.Name + " = " + Describe(field.GetValue(comp)));
			// Fields include inherited ones, but properties are only those declared on the
			// component's own class; indexers are skipped because they need arguments.
			foreach (PropertyInfo prop in comp.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (prop.CanRead && prop.GetIndexParameters().Length == 0)
					Console.WriteLine("    " + prop.Name + " = " + Describe(prop.GetValue(comp)));
			}
		}
	}

	private static string Describe(object value)
	{
		// An int[] of 1 and 2 shows as "[1, 2]".
		if (value is Array)
			return "[" + string.Join(", ", ((Array)value).Cast<object>()) + "]";
		return value == null ? "null" : value.ToString();
	}
}
