// Stand-in for the Unity player's main loop and scene manager, with the calls a host program (example/, tests) drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Component> components = new List<Component>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static List<string> toLoad = new List<string>();
		static List<GameObject> presses = new List<GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static int frame;
		internal static double time;
		internal static System.Random random = new System.Random(1);

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Every object in the scene, shown or not.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => o.inScene).ToList(); } }

		internal static IEnumerable<GameObject> Shown() { return objects.Where(o => o.inScene && o.activeInHierarchy).ToList(); }

		/// <summary>Takes the object and its children out of the scene, as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			return go;
		}

		public static void KeyDown(KeyCode key) { Input.nextKeys.Add(key); }

		public static void SetMouse(bool held, Vector3 screenPosition)
		{
			Input.mouseHeld = held;
			Input.mousePosition = screenPosition;
		}

		/// <summary>Unity's OnMouseDown message to the shown object of that name, delivered in the next frame after the Start calls.</summary>
		public static bool Press(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
				return false;
			presses.Add(go);
			return true;
		}

		public static void Reset()
		{
			objects = new List<GameObject>();
			components = new List<Component>();
			coroutines = new List<Coroutine>();
			toDestroy = new List<Object>();
			toLoad = new List<string>();
			presses = new List<GameObject>();
			scenes = new Dictionary<string, Action>();
			frame = 0;
			time = 0;
			random = new System.Random(1);
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.nextKeys.Clear();
			Input.keys.Clear();
			SetMouse(false, Vector3.zero);
			Screen.Reset();
		}

		/// <summary>One frame: Start, presses, Update, LateUpdate of shown behaviours in creation order, animations, coroutines, then destroys and scene loads.</summary>
		public static void Frame()
		{
			frame++;
			// Every frame lasts exactly 1/60 s times timeScale in this stub, whereas Unity's
			// deltaTime is the measured length of the previous frame.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			Input.keys = Input.nextKeys;
			Input.nextKeys = new HashSet<KeyCode>();
			foreach (Component c in components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b != null && !b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			List<GameObject> pressed = presses;
			presses = new List<GameObject>();
			foreach (GameObject go in pressed)
				if (!go.destroyed)
					go.SendMessage("OnMouseDown");
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).started && Runs((Behaviour)c))
					Call(c, "Update");
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && ((MonoBehaviour)c).started && Runs((Behaviour)c))
					Call(c, "LateUpdate");
			foreach (Component c in components.ToArray())
				if (c is Animation && Runs((Behaviour)c))
					((Animation)c).Tick(Time.deltaTime);
			// Coroutines resume here after LateUpdate and the animations, whereas in Unity, yield
			// null and WaitForSeconds resume after Update and before LateUpdate.
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || co.owner.gameObject.destroyed)
					coroutines.Remove(co);
				else if (co.lastFrame < frame && Ready(co))
					Step(co);
			}
			EndOfFrame();
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waitingFor is WaitForSeconds)
				return time >= co.waitUntil - 1e-6;
			if (co.waitingFor is WWW)
				return ((WWW)co.waitingFor).isDone;
			if (co.waitingFor is Coroutine)
				return ((Coroutine)co.waitingFor).done;
			return true;
		}

		static void EndOfFrame()
		{
			List<Object> destroying = toDestroy;
			toDestroy = new List<Object>();
			foreach (Object o in destroying)
				if (o is GameObject)
					DestroyNow((GameObject)o);
				else if (o is Component)
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
					components.Remove((Component)o);
				}
			List<string> loading = toLoad;
			toLoad = new List<string>();
			foreach (string name in loading)
			{
				Action build;
				if (scenes.TryGetValue(name, out build))
				{
					Console.WriteLine("Loaded scene " + name);
					build();
				}
				else
					Console.WriteLine("Error: scene '" + name + "' couldn't be loaded: it is not registered");
			}
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			if (go.transform.parent != null)
				go.transform.parent = null;
			// No OnDisable or OnDestroy is sent to the destroyed behaviours, unlike Unity.
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			objects.Remove(go);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null)
				toDestroy.Add(obj);
		}

		internal static void RequestLoad(string name) { toLoad.Add(name); }

		internal static Component Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			components.Add(c);
			// Awake runs at once here, even on an inactive object or a prefab, whereas Unity holds
			// Awake until the object is first active in a scene.
			Call(c, "Awake");
			return c;
		}

		/// <summary>Copies the object with its children and components (field values copied) into the scene.</summary>
		internal static GameObject Instantiate(GameObject original)
		{
			GameObject copy = Copy(original);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Copy(GameObject original)
		{
			var copy = new GameObject(original.name);
			copy.activeSelf = original.activeSelf;
			copy.layer = original.layer;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Skip(1))
				Attach(copy, c.CloneFor(copy));
			foreach (Transform child in original.transform)
			{
				GameObject childCopy = Copy(child.gameObject);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		internal static Type TypeByName(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						return t;
			throw new ArgumentException("no component class " + name);
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
				methods[key] = found = LookUpMethod(type, name, withArgument);
			return found;
		}

		static MethodInfo LookUpMethod(Type type, string name, bool withArgument)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo[] named = t.GetMethods(flags | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				MethodInfo best = named.FirstOrDefault(m => m.GetParameters().Length == (withArgument ? 1 : 0))
					?? named.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (best != null)
					return best;
			}
			return null;
		}

		static void Call(Component c, string method)
		{
			if (!(c is MonoBehaviour))
				return;
			MethodInfo m = FindMethod(c.GetType(), method, false);
			if (m != null)
				Invoke((MonoBehaviour)c, m, null);
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object value)
		{
			try
			{
				object result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator)
					StartCoroutine(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Error: " + e.InnerException);
			}
		}

		/// <summary>Calls the method, public or not, on each behaviour of the object that has it; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(GameObject go, string method, object value, bool withArgument)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour))
					continue;
				MethodInfo m = FindMethod(c.GetType(), method, withArgument);
				if (m != null)
					Invoke((MonoBehaviour)c, m, value);
			}
		}

		/// <summary>Runs the routine at once up to its first yield.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frame;
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Console.WriteLine("Error: " + e);
				return;
			}
			co.waitingFor = co.routine.Current;
			if (co.waitingFor is WaitForSeconds)
				co.waitUntil = time + ((WaitForSeconds)co.waitingFor).seconds;
		}
	}
}
