// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and coroutine waits.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj) { Host.Destroy(obj); }

		/// <summary>
		/// Only a GameObject is accepted here: a Component argument fails the cast, whereas Unity
		/// clones the component's whole GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Instantiate((GameObject)original); }

		/// <summary>Only objects shown in their whole hierarchy are found.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<object>();
			foreach (GameObject go in Host.Shown())
			{
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			var result = (Object[])System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = (Object)found[i];
			return result;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			Host.Attach(this, new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool active { get { return activeSelf; } set { activeSelf = value; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }

		public Component AddComponent(Type type) { return Host.Attach(this, (Component)Activator.CreateInstance(type)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.TypeByName(className)); }

		/// <summary>
		/// A message that no behaviour handles is dropped silently in this stub, whereas Unity by
		/// default logs an error that the message has no receiver.
		/// </summary>
		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.Shown())
				if (go.name == name)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>A copy for Instantiate: field values copied, nothing shared that holds state.</summary>
		internal virtual Component CloneFor(GameObject go)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = go;
			return copy;
		}
	}

	/// <summary>Positions only: a child follows its parent's position, the parent's rotation is ignored.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		/// <summary>The rotation as Euler angles in degrees, in Unity's order (z, then x, then y).</summary>
		public Vector3 eulerAngles
		{
			// The angles come from Asin and Atan2, so they lie in -90..90 and -180..180 and can be
			// negative, unlike Unity, which gives each angle in 0..360.
			get
			{
				Quaternion q = rotation;
				double x = Math.Asin(Math.Max(-1, Math.Min(1, 2 * (q.w * q.x - q.y * q.z))));
				double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
				double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3((float)(x * 180 / Math.PI), (float)(y * 180 / Math.PI), (float)(z * 180 / Math.PI));
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		/// <summary>
		/// Matches only direct children by name, unlike Unity's Find, which also takes a
		/// slash-separated path to deeper children.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.name == name); }

		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		/// <summary>Every child, shown or not; a copy, so the loop may destroy or move them.</summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this calls no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		/// <summary>Calls the named method, public or not, with the argument and runs what it returns.</summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var method = Host.FindMethod(GetType(), methodName, true);
			return Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, new[] { value }));
		}

		internal override Component CloneFor(GameObject go)
		{
			var copy = (MonoBehaviour)base.CloneFor(go);
			copy.started = false;
			return copy;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int lastFrame;
		internal double waitUntil;
		internal object waitingFor;
		internal bool done;
	}

	/// <summary>Waits in scaled time, so a timeScale of 0 holds it.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
