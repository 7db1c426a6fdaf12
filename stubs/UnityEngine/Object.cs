// Stand-in for the game engine's object model: objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original)
		{
			return EngineHost.Copy(original);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineHost.Copy(original);
		}

		public static void Destroy(Object obj)
		{
			EngineHost.destroyQueue.Add(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool alive = true;
		public string tag = "Untagged";

		public GameObject() : this("GameObject") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && alive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			EngineHost.HierarchyChanged(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T found) return found;
			}
			return null;
		}

		/// <summary>Calls the named method, with no arguments, on every script of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb) EngineHost.Send(mb, methodName);
			}
		}

		/// <summary>Host call: every component of that type on this object.</summary>
		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}

		/// <summary>Host call: adds a component; on an object active in the hierarchy it gets Awake and OnEnable.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
			if (activeInHierarchy && !EngineHost.loading) EngineHost.Activate(this);
			return c;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return go.GetComponent<T>();
		}
	}

	/// <summary>Position without rotation; a child's position is its parent's plus its local position.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Vector3 position
		{
			// Only the parent's world position is added here, and the parents' localScale and
			// rotation play no part. Unity scales and rotates a child's local position by its
			// parents' transforms.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 world = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = world;
				EngineHost.HierarchyChanged(go);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it calls no OnEnable or OnDisable. In Unity,
		/// enabled is a property whose change calls them on an active object.
		/// </summary>
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enabledCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, EngineHost.AnyInstance);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			// As the engine does, a coroutine cannot start on an object that is not active.
			if (!isActiveAndEnabled) return null;
			Coroutine co = new Coroutine { owner = this, routine = routine, methodName = methodName };
			EngineHost.coroutines.Add(co);
			EngineHost.Step(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in EngineHost.coroutines)
			{
				if (co.owner == this && co.methodName == methodName) co.done = true;
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in EngineHost.coroutines)
			{
				if (co.owner == this && co.routine == routine) co.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineHost.coroutines)
			{
				if (co.owner == this) co.done = true;
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done, endOfFrame;
		internal int resumeFrame;
		internal double resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame { }
}
