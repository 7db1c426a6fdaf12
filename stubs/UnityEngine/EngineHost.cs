// Stand-in for the game engine's player loop: scene lists, script messages, coroutines, frames and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What the engine does between the scripts: the host (example/, tests/) builds scenes and runs frames here.
	/// </summary>
	public static class EngineHost
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static int frame;
		internal static double time;
		private static int pendingLevel = -1;
		private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Exceptions thrown by scripts, logged as they come.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		/// <summary>Scene builders by level index, as the scene files of the build list would be.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>The first live object of that name, active ones first.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject g in objects)
			{
				if (g.name != name) continue;
				if (g.activeInHierarchy) return g;
				if (found == null) found = g;
			}
			return found;
		}

		/// <summary>Replaces the scene with the level's: the old objects are destroyed, the new ones awake.</summary>
		public static void LoadLevel(int level)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.transform.parent == null) destroyQueue.Add(g);
			}
			DestroyQueued();
			coroutines.Clear();
			loading = true;
			try
			{
				levels[level]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy) Activate(g);
			}
		}

		/// <summary>Forgets the scene without messages and sets the clock, input and screen back.</summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingLevel = -1;
			frame = 0;
			time = 0;
			Time.deltaTime = 1f / 60f;
			errors.Clear();
			Input.Clear();
			GUI.Clear();
			AudioListener.volume = 1f;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		internal static void RequestLevel(int level)
		{
			pendingLevel = level;
		}

		/// <summary>One frame: Start, Update, bodies, OnGUI, coroutines due, end-of-frame coroutines, Destroy, then time advances.</summary>
		public static void Frame()
		{
			Input.BeginFrame();
			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
				{
					if (!mb.started && mb.enabledCalled)
					{
						mb.started = true;
						startedAny = true;
						Send(mb, "Start");
					}
				}
			}
			SendAll("Update");
			Physics.MoveBodies();
			SendAll("OnGUI");
			GUI.Clear();

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && !co.endOfFrame && co.resumeFrame <= frame && time + 1e-6 >= co.resumeTime) Step(co);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!co.done && co.endOfFrame)
				{
					co.endOfFrame = false;
					Step(co);
				}
			}
			coroutines.RemoveAll(c => c.done);
			DestroyQueued();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
			frame++;
			time += Time.deltaTime;
		}

		private static void SendAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && mb.enabledCalled) Send(mb, message);
			}
		}

		internal static void Send(MonoBehaviour mb, string message)
		{
			Type type = mb.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				m = type.GetMethod(message, AnyInstance, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			if (m == null) return;
			try
			{
				m.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				LogError(e.InnerException);
			}
		}

		/// <summary>As the engine does, a script's exception is logged and the frame goes on.</summary>
		public static void LogError(Exception e)
		{
			errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}

		/// <summary>Runs a coroutine to its next yield and notes when it is due again.</summary>
		internal static void Step(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogError(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			co.resumeFrame = frame + 1;
			co.resumeTime = 0;
			object wait = co.routine.Current;
			if (wait is WaitForSeconds w)
			{
				co.resumeTime = time + w.seconds;
			}
			else if (wait is WaitForEndOfFrame)
			{
				co.endOfFrame = true;
			}
		}

		private static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform child in g.transform.children.ToArray()) Subtree(child.go, into);
		}

		/// <summary>After SetActive or a new parent: objects now active get Awake and OnEnable, the others OnDisable.</summary>
		internal static void HierarchyChanged(GameObject root)
		{
			if (loading) return;
			List<GameObject> all = new List<GameObject>();
			Subtree(root, all);
			foreach (GameObject g in all)
			{
				if (g.activeInHierarchy) Activate(g);
				else Deactivate(g);
			}
		}

		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || !g.activeInHierarchy) continue;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				if (mb.enabled && !mb.enabledCalled && g.activeInHierarchy)
				{
					mb.enabledCalled = true;
					Send(mb, "OnEnable");
				}
			}
		}

		private static void Deactivate(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				foreach (Coroutine co in coroutines)
				{
					if (co.owner == mb) co.done = true;
				}
				if (mb.enabledCalled)
				{
					mb.enabledCalled = false;
					Send(mb, "OnDisable");
				}
			}
		}

		private static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				GameObject g = o as GameObject;
				if (g == null || !g.alive) continue;
				List<GameObject> all = new List<GameObject>();
				Subtree(g, all);
				foreach (GameObject d in all)
				{
					Deactivate(d);
					d.alive = false;
					foreach (Component c in d.components)
					{
						if (c is MonoBehaviour mb)
						{
							if (mb.awoken) Send(mb, "OnDestroy");
							behaviours.Remove(mb);
						}
					}
					objects.Remove(d);
				}
				if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
			}
		}

		/// <summary>
		/// Instantiate: copies the object, its children and their components field by field to the scene root.
		/// References inside the copied hierarchy point at the copies; an active copy awakes at once.
		/// </summary>
		internal static Object Copy(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			}
			copy.transform.localPosition = source.transform.position;
			if (copy.activeInHierarchy)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(copy, all);
				foreach (GameObject g in all)
				{
					if (g.activeInHierarchy) Activate(g);
				}
			}
			return (Object)map[original];
		}

		private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(source.name);
			map[source] = g;
			g.tag = source.tag;
			g.active = source.active;
			map[source.transform] = g.transform;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				g.transform.parentT = parent;
				parent.children.Add(g.transform);
			}
			for (int i = 1; i < source.components.Count; i++)
			{
				Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
				c.go = g;
				g.components.Add(c);
				if (c is MonoBehaviour mb) behaviours.Add(mb);
				map[source.components[i]] = c;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.go, g.transform, map);
			return g;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Transform) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value != null && map.TryGetValue(value, out object mapped)) value = mapped;
					f.SetValue(to, value);
				}
			}
		}
	}
}
