// Stand-in for the Unity player loop (stand-in only, no Unity API): one RunFrame call runs a frame
// of a given length. Start for new components, Update for active enabled behaviours, due Invokes,
// coroutines, then end-of-frame destroys and level loads. The host program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal object m_waitFor;
		internal float m_resumeAt;
		internal int m_lastFrame;
		internal bool m_done;

		internal bool Ready()
		{
			if (m_waitFor is WWW)
				return ((WWW)m_waitFor).isDone;
			if (m_waitFor is WaitForSeconds)
				return Time.time >= m_resumeAt;
			if (m_waitFor is Coroutine)
				return ((Coroutine)m_waitFor).m_done;
			return true;
		}

		internal void Step()
		{
			m_lastFrame = Time.frameCount;
			while (true)
			{
				IEnumerator top = m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_done = true;
					return;
				}
				if (!moved)
				{
					m_stack.Pop();
					if (m_stack.Count == 0)
					{
						m_done = true;
						return;
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_stack.Push((IEnumerator)current);
					continue;
				}
				m_waitFor = current;
				if (current is WaitForSeconds)
					m_resumeAt = Time.time + ((WaitForSeconds)current).m_seconds;
				return;
			}
		}
	}

	public static class PlayerLoop
	{
		private class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		private static readonly List<GameObject> s_objects = new List<GameObject>();
		private static readonly List<Object> s_destroyQueue = new List<Object>();
		private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<PendingInvoke> s_invokes = new List<PendingInvoke>();
		private static string s_pendingLevel;

		/// <summary>
		/// Raised after a level has loaded, with its name; the host builds the level's objects.
		/// </summary>
		public static event Action<string> levelLoaded;

		internal static void Register(GameObject go)
		{
			s_objects.Add(go);
		}

		/// <summary>
		/// The scene's objects, in creation order.
		/// </summary>
		public static List<GameObject> SceneObjects()
		{
			s_objects.RemoveAll(go => go.m_destroyed);
			return new List<GameObject>(s_objects);
		}

		internal static void RefreshActive(GameObject root)
		{
			foreach (GameObject go in root.transform.Subtree())
			{
				bool state = go.m_inScene && go.activeInHierarchy;
				if (state == go.m_activeState)
					continue;
				go.m_activeState = state;
				foreach (Component comp in go.m_components.ToArray())
				{
					Behaviour behaviour = comp as Behaviour;
					if (behaviour == null || comp.m_destroyed)
						continue;
					if (state)
						ActivateComponent(comp);
					else if (behaviour.m_awoken && behaviour.enabled)
						Messages.Call(behaviour, "OnDisable");
				}
			}
		}

		internal static void ActivateComponent(Component comp)
		{
			Behaviour behaviour = comp as Behaviour;
			if (behaviour == null)
				return;
			if (!behaviour.m_awoken)
			{
				behaviour.m_awoken = true;
				Messages.Call(behaviour, "Awake");
			}
			if (behaviour.enabled && !comp.m_destroyed && comp.gameObject.m_activeState)
				Messages.Call(behaviour, "OnEnable");
		}

		/// <summary>
		/// Copies a GameObject tree with its components and their public values into the scene,
		/// then runs Awake and OnEnable.
		/// </summary>
		internal static GameObject Clone(GameObject original)
		{
			GameObject clone = CloneQuiet(original);
			clone.name = original.name + "(Clone)";
			RefreshActive(clone);
			return clone;
		}

		/// <summary>
		/// Puts copies of every root GameObject of a scene file into the scene, then runs their
		/// Awake and OnEnable, so each object's Awake finds the others (stand-in only).
		/// </summary>
		public static void LoadScene(string file)
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (System.Xml.Linq.XElement element in System.Xml.Linq.XElement.Load(file).Elements())
				roots.Add(CloneQuiet(Prefab.Parse(element.ToString())));
			foreach (GameObject root in roots)
				RefreshActive(root);
		}

		private static GameObject CloneQuiet(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyValues((Component)pair.Key, (Component)pair.Value, map);
			}
			return clone;
		}

		private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(original.name, true);
			map[original] = clone;
			clone.m_activeSelf = original.m_activeSelf;
			clone.transform.m_parent = parent;
			if (parent != null)
				parent.m_children.Add(clone.transform);
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localScale = original.transform.localScale;
			clone.transform.localEulerAngles = original.transform.localEulerAngles;
			map[original.transform] = clone.transform;
			foreach (Component comp in original.m_components)
			{
				if (comp is Transform || comp.m_destroyed)
					continue;
				map[comp] = clone.AddComponentQuiet(comp.GetType());
			}
			foreach (Transform child in original.transform.m_children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		private static void CopyValues(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Only public instance fields are copied here. Unity's Instantiate copies serialized
			// state instead, which also includes private fields marked SerializeField and leaves
			// out public fields that cannot be serialized.
			foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!field.IsInitOnly)
					field.SetValue(to, Remap(field.GetValue(from), map));
			}
			// Public read-write properties are copied here too. Unity's Instantiate does not copy
			// a script's properties.
			foreach (PropertyInfo prop in from.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				Type owner = prop.DeclaringType;
				if (!prop.CanRead || !prop.CanWrite || prop.GetIndexParameters().Length > 0 || prop.GetSetMethod() == null)
					continue;
				if (owner == typeof(Object) || owner == typeof(Component) || owner == typeof(MonoBehaviour))
					continue;
				prop.SetValue(to, Remap(prop.GetValue(from), map));
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null) && map.ContainsKey(obj))
				return map[obj];
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Remap(array.GetValue(i), map), i);
				return copy;
			}
			// A List field, even one holding Objects, comes back as the same instance, so the
			// clone shares it with the original. Unity gives the clone its own list, with
			// references into the copied tree remapped.
			return value;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!s_destroyQueue.Contains(obj))
				s_destroyQueue.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.transform.m_parent != null)
					go.transform.m_parent.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				foreach (GameObject member in go.transform.Subtree())
				{
					foreach (Component comp in member.m_components.ToArray())
						DestroyNow(comp);
					member.m_destroyed = true;
				}
				return;
			}
			Component component = (Component)obj;
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.m_awoken && behaviour.enabled && component.gameObject.m_activeState)
				Messages.Call(behaviour, "OnDisable");
			if (behaviour != null && behaviour.m_awoken)
				Messages.Call(behaviour, "OnDestroy");
			component.m_destroyed = true;
			component.gameObject.m_components.Remove(component);
			s_coroutines.RemoveAll(c => c.m_owner == component);
			s_invokes.RemoveAll(i => i.owner == component);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine();
			coroutine.m_owner = owner;
			coroutine.m_stack.Push(routine);
			coroutine.Step();
			if (!coroutine.m_done)
				s_coroutines.Add(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			s_coroutines.RemoveAll(c => c.m_owner == owner);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			PendingInvoke invoke = new PendingInvoke();
			invoke.owner = owner;
			invoke.method = method;
			invoke.due = Time.time + delay;
			s_invokes.Add(invoke);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static void LoadLevel(string name)
		{
			s_pendingLevel = name;
		}

		/// <summary>
		/// Runs one frame that lasts the given real seconds (scaled by Time.timeScale).
		/// </summary>
		public static void RunFrame(float seconds)
		{
			Time.BeginFrame(seconds);
			List<Behaviour> behaviours = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component comp in go.m_components)
				{
					if (comp is Behaviour)
						behaviours.Add((Behaviour)comp);
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (!b.m_started && Runs(b))
				{
					b.m_started = true;
					Messages.Call(b, "Start");
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (b.m_started && Runs(b))
					Messages.Call(b, "Update");
			}
			foreach (PendingInvoke invoke in s_invokes.ToArray())
			{
				if (invoke.due <= Time.time && s_invokes.Remove(invoke) && !invoke.owner.m_destroyed)
					Messages.Call(invoke.owner, invoke.method);
			}
			foreach (Coroutine coroutine in s_coroutines.ToArray())
			{
				// Here only destruction ends a coroutine, so coroutines of a deactivated
				// GameObject keep running. Unity stops them when their GameObject is deactivated.
				if (coroutine.m_owner.m_destroyed)
					coroutine.m_done = true;
				else if (coroutine.m_lastFrame != Time.frameCount && coroutine.Ready())
					coroutine.Step();
			}
			s_coroutines.RemoveAll(c => c.m_done);
			EndFrame();
			Input.EndFrame();
		}

		/// <summary>
		/// Runs frames of frameSeconds until the given real seconds have passed.
		/// </summary>
		public static void RunSeconds(float seconds, float frameSeconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameSeconds));
			for (int i = 0; i < frames; i++)
				RunFrame(frameSeconds);
		}

		private static bool Runs(Behaviour b)
		{
			return !b.m_destroyed && b.enabled && b.gameObject.m_activeState;
		}

		private static void EndFrame()
		{
			while (s_destroyQueue.Count > 0)
			{
				Object obj = s_destroyQueue[0];
				s_destroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				foreach (GameObject go in SceneObjects())
				{
					if (go.transform.m_parent == null && !go.m_keep)
						DestroyNow(go);
				}
				Application.loadedLevelName = level;
				Debug.Log("Loaded level: " + level);
				if (levelLoaded != null)
					levelLoaded(level);
			}
		}

		/// <summary>
		/// Destroys every object, kept ones included, and drops pending work (for tests).
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.m_parent == null)
					DestroyNow(go);
			}
			s_objects.Clear();
			s_destroyQueue.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingLevel = null;
			levelLoaded = null;
			Time.Reset();
			Input.Clear();
			Application.loadedLevelName = string.Empty;
			PlayerPrefs.DeleteAll();
		}
	}
}
