// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): plain, not a rebuild of Unity. The player loop that drives
// it is in PlayerLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public class Object
	{
		internal bool m_destroyed;
		private string m_name = string.Empty;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
				PlayerLoop.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component)
				go = ((Component)obj).gameObject;
			if (IsNull(go))
				return;
			go.transform.root.gameObject.m_keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject)
				return PlayerLoop.Clone((GameObject)original);
			if (original is Component)
			{
				Component comp = (Component)original;
				GameObject clone = PlayerLoop.Clone(comp.gameObject);
				return clone.m_components[comp.gameObject.m_components.IndexOf(comp)];
			}
			// Any other kind of Object throws here, unlike Unity, whose Instantiate also copies
			// assets such as a Material.
			throw new ArgumentException("Cannot instantiate " + original.GetType().Name);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component comp in go.m_components)
				{
					if (type.IsInstanceOfType(comp))
						found.Add(comp);
				}
			}
			return found.ToArray();
		}

		internal static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.m_destroyed;
		}

		public static implicit operator bool(Object obj)
		{
			return !IsNull(obj);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_inScene;
		internal bool m_keep;
		/// <summary>
		/// The active state that Awake/OnEnable/OnDisable were last run for.
		/// </summary>
		internal bool m_activeState;
		private readonly Transform m_transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
			PlayerLoop.RefreshActive(this);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			m_inScene = inScene;
			if (inScene)
				PlayerLoop.Register(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_destroyed)
					return false;
				Transform parent = m_transform.m_parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			m_activeSelf = value;
			PlayerLoop.RefreshActive(this);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in m_transform.Subtree())
				go.m_activeSelf = state;
			PlayerLoop.RefreshActive(this);
		}

		public static GameObject Find(string name)
		{
			// Only a whole-name match is tried in this stub, while Unity's GameObject.Find also
			// reads a name containing '/' as a path down the hierarchy.
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Component AddComponent(Type componentType)
		{
			Component comp = AddComponentQuiet(componentType);
			if (m_activeState)
				PlayerLoop.ActivateComponent(comp);
			return comp;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponentQuiet(Type componentType)
		{
			Component comp = (Component)Activator.CreateInstance(componentType, true);
			comp.m_gameObject = this;
			m_components.Add(comp);
			return comp;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component comp in m_components)
			{
				if (!comp.m_destroyed && type.IsInstanceOfType(comp))
					return comp;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(string type)
		{
			foreach (Component comp in m_components)
			{
				if (!comp.m_destroyed && comp.GetType().Name == type)
					return comp;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject go in m_transform.Subtree())
			{
				if (!go.activeInHierarchy)
					continue;
				T comp = go.GetComponent<T>();
				if (comp != null)
					return comp;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in m_transform.Subtree())
			{
				if (!includeInactive && !go.activeInHierarchy)
					continue;
				foreach (Component comp in go.m_components)
				{
					if (!comp.m_destroyed && comp is T)
						found.Add((T)comp);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public void SendMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options, false);
		}

		public void BroadcastMessage(string methodName)
		{
			Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			Messages.Send(this, methodName, null, false, options, true);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			Messages.Send(this, methodName, value, true, options, true);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public Renderer renderer
		{
			get { return m_gameObject.renderer; }
		}

		public Collider collider
		{
			get { return m_gameObject.collider; }
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return m_gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			m_gameObject.BroadcastMessage(methodName, value);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, options);
		}

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		private bool m_enabled = true;
		internal bool m_awoken;
		internal bool m_started;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_awoken && m_gameObject != null && m_gameObject.m_activeState && !m_destroyed)
					Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			PlayerLoop.StopCoroutines(this);
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName)
		{
			PlayerLoop.CancelInvoke(this, methodName);
		}

		public void CancelInvoke()
		{
			PlayerLoop.CancelInvoke(this, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		private Vector3 m_localPosition = Vector3.zero;
		private Vector3 m_localScale = Vector3.one;
		private Vector3 m_localEulerAngles = Vector3.zero;

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localEulerAngles; }
			set { m_localEulerAngles = value; }
		}

		/// <summary>
		/// World position: the parent's position, scale and z rotation applied to the local one.
		/// </summary>
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				// Only the world position is kept on reparenting, and local scale and angles stay
				// as they were; Unity's parent setter also keeps the world rotation and scale.
				Vector3 world = position;
				if (m_parent != null)
					m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null)
					value.m_children.Add(this);
				position = world;
				PlayerLoop.RefreshActive(gameObject);
			}
		}

		public Transform root
		{
			get { return m_parent == null ? this : m_parent.root; }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Vector3 TransformPoint(Vector3 local)
		{
			Vector3 scaled = new Vector3(local.x * m_localScale.x, local.y * m_localScale.y, local.z * m_localScale.z);
			double rad = m_localEulerAngles.z * Math.PI / 180.0;
			float cos = (float)Math.Cos(rad);
			float sin = (float)Math.Sin(rad);
			Vector3 rotated = new Vector3(scaled.x * cos - scaled.y * sin, scaled.x * sin + scaled.y * cos, scaled.z);
			Vector3 world = rotated + m_localPosition;
			return m_parent == null ? world : m_parent.TransformPoint(world);
		}

		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 p = (m_parent == null ? world : m_parent.InverseTransformPoint(world)) - m_localPosition;
			double rad = -m_localEulerAngles.z * Math.PI / 180.0;
			float cos = (float)Math.Cos(rad);
			float sin = (float)Math.Sin(rad);
			Vector3 rotated = new Vector3(p.x * cos - p.y * sin, p.x * sin + p.y * cos, p.z);
			return new Vector3(Div(rotated.x, m_localScale.x), Div(rotated.y, m_localScale.y), Div(rotated.z, m_localScale.z));
		}

		private static float Div(float value, float scale)
		{
			return scale == 0 ? 0 : value / scale;
		}

		/// <summary>
		/// A child by name, or by a "A/B" path of direct children; inactive children included.
		/// </summary>
		public Transform FindChild(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.name == part && !child.m_destroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public Transform Find(string name)
		{
			return FindChild(name);
		}

		/// <summary>
		/// This object and every object below it, parents first.
		/// </summary>
		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(list);
			return list;
		}

		private void AddSubtree(List<GameObject> list)
		{
			list.Add(gameObject);
			foreach (Transform child in m_children.ToArray())
				child.AddSubtree(list);
		}
	}

	/// <summary>
	/// Delivers messages by method name, to methods of any access with 0 or 1 parameter.
	/// </summary>
	internal static class Messages
	{
		private static readonly Dictionary<string, List<MethodInfo>> s_cache = new Dictionary<string, List<MethodInfo>>();

		private static List<MethodInfo> Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			List<MethodInfo> list;
			if (s_cache.TryGetValue(key, out list))
				return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
						list.Add(m);
				}
			}
			s_cache[key] = list;
			return list;
		}

		private static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			MethodInfo noArg = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (!hasValue)
						return m;
					if (noArg == null)
						noArg = m;
				}
				else if (hasValue && !ps[0].ParameterType.IsByRef &&
					(value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					return m;
				}
			}
			return noArg;
		}

		internal static bool Call(Component target, string name)
		{
			return Call(target, name, null, false);
		}

		internal static bool Call(Component target, string name, object value, bool hasValue)
		{
			MethodInfo m = Pick(target.GetType(), name, value, hasValue);
			if (m == null)
				return false;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options, bool broadcast)
		{
			bool received = false;
			List<GameObject> targets = broadcast ? go.transform.Subtree() : new List<GameObject> { go };
			foreach (GameObject target in targets)
			{
				if (!target.activeInHierarchy)
					continue;
				foreach (Component comp in target.m_components.ToArray())
				{
					if (comp is MonoBehaviour && !comp.m_destroyed && Call(comp, name, value, hasValue))
						received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}
}
