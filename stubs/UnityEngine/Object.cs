// Stand-in for the Unity engine (no engine runs here): the object model. GameObjects hold
// components, children follow their parent's activity, and the engine's messages (Awake, Start,
// Update, ...) are found by name through EngineHost.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			EngineHost.Destroy(o);
		}

		/// <summary>The active objects of the loaded scene of type T (GameObjects or components).</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			EngineHost.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value)
		{
			EngineHost.SetActive(this, value);
		}

		/// <summary>Calls the named method on every script of this object, if the object is active.</summary>
		public void SendMessage(string methodName)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
					EngineHost.Send(b, methodName);
		}

		/// <summary>The first active object with that name, or with that path ("A/B", "/Root/B").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			return EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && Matches(g.transform, parts, parts.Length - 1));
		}

		static bool Matches(Transform t, string[] parts, int i)
		{
			if (i < 0)
				return true;
			if (i == 0 && parts[0] == "")
				return t == null;
			return t != null && t.name == parts[i] && Matches(t.parent, parts, i - 1);
		}

		public static GameObject FindWithTag(string tag)
		{
			return EngineHost.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;
		internal readonly List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.StartRoutine(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			EngineHost.StartRoutine(this, (IEnumerator)EngineHost.Method(GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Routine r in routines.Where(r => r.name == methodName))
				r.stopped = true;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Routine r in routines.Where(r => r.enumerator == routine))
				r.stopped = true;
		}
	}

	internal sealed class Routine
	{
		internal IEnumerator enumerator;
		internal string name;
		internal double resumeAt;
		internal bool stopped;
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public sealed class HideInInspector : System.Attribute { }

	public sealed class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class ExecuteInEditMode : System.Attribute { }
}
