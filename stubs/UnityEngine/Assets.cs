// Stand-in for Unity's assets and built-in components: Resources, AssetBundle, TextAsset, WWW,
// WWWForm, Camera, Renderer, Material, Texture, Shader, Collider, AudioSource. Prefabs are plain
// XML files (see Prefab below); WWW does real HTTP through HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Texture : Object
	{
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		private Material m_material = new Material();

		public bool enabled { get; set; } = true;

		public Material material
		{
			// The getter hands back the held Material itself, whereas Unity's renderer.material
			// makes a copy of the shared material for this renderer the first time it is read.
			get { return m_material; }
			set { m_material = value; }
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only logs the object's name in this stub and plays no sound, unlike Unity, which starts
		/// playing the assigned clip.
		/// </summary>
		public void Play()
		{
			Debug.Log("AudioSource plays: " + name);
		}
	}

	/// <summary>
	/// An orthographic UI camera: orthographicSize world units from the centre to the top of the
	/// screen; screen points are pixels with the origin at the bottom left.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Starts at 10 in this stub, while a new Unity camera has an orthographic size of 5.
		/// </summary>
		public float orthographicSize = 10f;

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> cameras = new List<Camera>();
				foreach (Object obj in FindObjectsOfType(typeof(Camera)))
				{
					if (((Camera)obj).enabled)
						cameras.Add((Camera)obj);
				}
				return cameras.ToArray();
			}
		}

		private float PixelsPerUnit
		{
			get { return Screen.height / (2f * orthographicSize); }
		}

		/// <summary>
		/// Both projections ignore the camera's rotation and viewport rect here, which Unity's
		/// conversions take into account.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f,
				(position.y - eye.y) * PixelsPerUnit + Screen.height / 2f, position.z - eye.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit + eye.x,
				(position.y - Screen.height / 2f) / PixelsPerUnit + eye.y, eye.z + position.z);
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Resources/&lt;path&gt;.xml beside the program is a prefab GameObject (not in the scene
		/// until instantiated), Resources/&lt;path&gt;.txt a TextAsset; anything else is null.
		/// </summary>
		public static Object Load(string path)
		{
			Object asset;
			if (s_loaded.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".xml"))
			{
				asset = Prefab.Parse(File.ReadAllText(file + ".xml"));
			}
			else if (File.Exists(file + ".txt"))
			{
				TextAsset text = new TextAsset();
				text.name = Path.GetFileName(path);
				text.text = File.ReadAllText(file + ".txt");
				asset = text;
			}
			else
			{
				return null;
			}
			s_loaded[path] = asset;
			return asset;
		}
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get; private set; }

		internal static AssetBundle FromText(string text)
		{
			AssetBundle bundle = new AssetBundle();
			bundle.mainAsset = Prefab.Parse(text);
			return bundle;
		}

		public static AssetBundle CreateFromFile(string path)
		{
			return File.Exists(path) ? FromText(File.ReadAllText(path)) : null;
		}

		/// <summary>
		/// Does nothing in this stub, so mainAsset stays usable afterwards; in Unity, unloading
		/// frees the bundle, and passing true also destroys the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	/// <summary>
	/// The plain XML prefab format: a GameObject element (attributes name, active, position,
	/// localScale, localEulerAngles) holds child GameObject elements and component elements named
	/// by type. A component's attributes set its public fields and properties: numbers, bools,
	/// strings, enum names, "x,y,z" vectors, "r,g,b,a" colours, comma lists for arrays; a
	/// GameObject or Component reference names an object of the same prefab, and a Texture is made
	/// by name.
	/// </summary>
	public static class Prefab
	{
		private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

		public static GameObject Parse(string xml)
		{
			List<Action<GameObject>> links = new List<Action<GameObject>>();
			GameObject root = Build(XElement.Parse(xml), null, links);
			foreach (Action<GameObject> link in links)
				link(root);
			return root;
		}

		private static GameObject Build(XElement element, Transform parent, List<Action<GameObject>> links)
		{
			GameObject go = new GameObject((string)element.Attribute("name") ?? "GameObject", false);
			go.transform.m_parent = parent;
			if (parent != null)
				parent.m_children.Add(go.transform);
			if (element.Attribute("active") != null)
				go.m_activeSelf = bool.Parse((string)element.Attribute("active"));
			if (element.Attribute("position") != null)
				go.transform.localPosition = (Vector3)Convert((string)element.Attribute("position"), typeof(Vector3));
			if (element.Attribute("localScale") != null)
				go.transform.localScale = (Vector3)Convert((string)element.Attribute("localScale"), typeof(Vector3));
			if (element.Attribute("localEulerAngles") != null)
				go.transform.localEulerAngles = (Vector3)Convert((string)element.Attribute("localEulerAngles"), typeof(Vector3));
			foreach (XElement child in element.Elements())
			{
				if (child.Name.LocalName == "GameObject")
				{
					Build(child, go.transform, links);
					continue;
				}
				Component comp = go.AddComponentQuiet(FindType(child.Name.LocalName));
				foreach (XAttribute attr in child.Attributes())
					SetMember(comp, attr.Name.LocalName, attr.Value, links);
			}
			return go;
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (s_types.TryGetValue(name, out found))
				return found;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type type in types)
				{
					if (type != null && type.Name == name && typeof(Component).IsAssignableFrom(type))
						found = type;
				}
			}
			if (found == null)
				throw new ArgumentException("Prefab: no component type " + name);
			s_types[name] = found;
			return found;
		}

		private static void SetMember(Component comp, string member, string text, List<Action<GameObject>> links)
		{
			FieldInfo field = comp.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
			PropertyInfo prop = field == null ? comp.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
			if (field == null && prop == null)
				throw new ArgumentException("Prefab: " + comp.GetType().Name + " has no member " + member);
			Type type = field != null ? field.FieldType : prop.PropertyType;
			Type element = type.IsArray ? type.GetElementType() : type;
			if (element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element))
			{
				links.Add(root => Assign(comp, field, prop, Reference(root, text, type)));
				return;
			}
			Assign(comp, field, prop, Convert(text, type));
		}

		private static void Assign(Component comp, FieldInfo field, PropertyInfo prop, object value)
		{
			if (field != null)
				field.SetValue(comp, value);
			else
				prop.SetValue(comp, value);
		}

		private static object Reference(GameObject root, string text, Type type)
		{
			Type element = type.IsArray ? type.GetElementType() : type;
			string[] names = type.IsArray ? text.Split(',') : new string[] { text };
			Array values = Array.CreateInstance(element, names.Length);
			for (int i = 0; i < names.Length; i++)
			{
				foreach (GameObject go in root.transform.Subtree())
				{
					if (go.name == names[i].Trim())
						values.SetValue(element == typeof(GameObject) ? (object)go : go.GetComponent(element), i);
				}
			}
			return type.IsArray ? values : values.GetValue(0);
		}

		private static object Convert(string text, Type type)
		{
			if (type == typeof(string))
				return text;
			if (type.IsArray)
			{
				string[] parts = text.Length == 0 ? new string[0] : text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
					array.SetValue(Convert(parts[i].Trim(), type.GetElementType()), i);
				return array;
			}
			if (type.IsEnum)
				return Enum.Parse(type, text, true);
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
			{
				string[] parts = text.Split(',');
				float[] v = new float[4] { 0, 0, 0, 1 };
				for (int i = 0; i < parts.Length && i < 4; i++)
					v[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
				if (type == typeof(Vector2))
					return new Vector2(v[0], v[1]);
				if (type == typeof(Color))
					return new Color(v[0], v[1], v[2], v[3]);
				return new Vector3(v[0], v[1], v[2]);
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object asset = (Object)Activator.CreateInstance(type, true);
				asset.name = text;
				return asset;
			}
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>
	/// Real HTTP through HttpClient (GET, or POST of the form); a path or file:// URL is read from
	/// disk. error is null on success.
	/// </summary>
	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests give up after 15 seconds in this stub, while Unity's WWW sets no timeout of its
		/// own.
		/// </summary>
		private static readonly HttpClient s_client = new HttpClient() { Timeout = TimeSpan.FromSeconds(15) };
		private readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		private volatile bool m_isDone;
		private string m_text = string.Empty;
		private string m_error;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (!url.StartsWith("http://") && !url.StartsWith("https://"))
			{
				string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
				if (File.Exists(path))
					m_text = File.ReadAllText(path);
				else
					m_error = "Couldn't open file " + path;
				m_isDone = true;
				return;
			}
			Task.Run(() => Fetch(form));
		}

		private async Task Fetch(WWWForm form)
		{
			try
			{
				HttpResponseMessage response = form == null
					? await s_client.GetAsync(url, m_cancel.Token)
					: await s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields), m_cancel.Token);
				m_text = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode)
					m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
			m_isDone = true;
		}

		public string url { get; private set; }

		public bool isDone
		{
			get { return m_isDone; }
		}

		public string text
		{
			get { return m_isDone ? m_text : string.Empty; }
		}

		public string error
		{
			get { return m_isDone ? m_error : null; }
		}

		public AssetBundle assetBundle
		{
			get { return m_isDone && m_error == null ? AssetBundle.FromText(m_text) : null; }
		}

		public void Dispose()
		{
			m_cancel.Cancel();
		}
	}
}
