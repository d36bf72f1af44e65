// The host's part: starts the game and carries out typed commands (click, key, swipe, wait, datos, show) one line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public const int FramesPerSecond = 60;

		/// <summary>
		/// The only keys the key command accepts; Key checks a parsed name against this list.
		/// </summary>
		static readonly KeyCode[] Keys = { KeyCode.A, KeyCode.S, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow };

		public static void Main(string[] args)
		{
			// Start registers the scene builders and builds Main before any command runs, since
			// datos and every scene's buttons look Main up by name.
			Start();
			string line;
			// Lines run until the end of input; Run's false result is not checked, so a failing
			// command prints its reason and the next line still runs.
			while ((line = Console.ReadLine()) != null)
				Run(line);
		}

		// Builds the persistent scene and runs the frames in which mainControl.Start runs and Menu_0 loads.
		public static void Start()
		{
			Scenes.Register();
			Scenes.BuildPersistent();
			Frames(3);
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Host.Frame();
		}

		// Carries out one typed command; false (with one line saying why) if it could not.
		public static bool Run(string line)
		{
			line = line.Trim();
			// Blank lines and # lines count as success and are not echoed.
			if (line.Length == 0 || line.StartsWith("#"))
				return true;
			Console.WriteLine("> " + line);
			// Example: "  wait 1.5 " is trimmed, then split into word "wait" and arg "1.5";
			// "click" alone gives arg "".
			int space = line.IndexOf(' ');
			string word = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			// An exception from a command, or from game scripts run during its frames, ends only
			// that command and becomes one error line.
			try
			{
				switch (word)
				{
					case "click": return Click(arg);
					case "key": return Key(arg);
					case "swipe": return Swipe(arg);
					case "wait": return Wait(arg);
					case "datos": return Datos(arg);
					case "show": return Show(arg);
				}
				// Command words are matched case-sensitively, so "Click" lands here.
				return Fail("unknown command: " + word + " (click NAME, key KEY, swipe DIR, wait SECONDS, datos ID|TOKEN, show NAME)");
			}
			catch (Exception e)
			{
				return Fail("error: " + e.GetType().Name + ": " + e.Message);
			}
		}

		static bool Fail(string message)
		{
			Console.WriteLine(message);
			return false;
		}

		static bool Click(string name)
		{
			if (!Host.Press(name))
				return Fail("no shown object named " + name);
			// No frame runs when the press finds nothing, so game time moves only on success.
			Frames(1);
			return true;
		}

		static bool Key(string name)
		{
			KeyCode key;
			// Enum.TryParse also takes numbers and is case-sensitive here, so "0" parses to
			// KeyCode.None, whose name "None" differs from "0", and is refused by the round-trip
			// check; "a" does not parse; "Space" parses but is not in Keys.
			if (!Enum.TryParse(name, out key) || key.ToString() != name || Array.IndexOf(Keys, key) < 0)
				return Fail("bad key: " + name + " (A, S, LeftArrow, RightArrow, UpArrow, DownArrow)");
			Host.KeyDown(key);
			Frames(1);
			return true;
		}

		// A mouse drag across TouchZone from the screen centre, 40 px a frame for 3 frames (screen y grows upward).
		static bool Swipe(string direction)
		{
			Vector3 step;
			switch (direction)
			{
				case "left": step = new Vector3(-40, 0, 0); break;
				case "right": step = new Vector3(40, 0, 0); break;
				case "up": step = new Vector3(0, 40, 0); break;
				case "down": step = new Vector3(0, -40, 0); break;
				default: return Fail("bad direction: " + direction + " (left, right, up, down)");
			}
			// Trace for right: pressed at (320, 240) for one frame, then (360, 240), (400, 240)
			// and (440, 240) one frame each, then released at (440, 240), so five frames and a 120
			// px drag.
			Vector3 position = new Vector3(320, 240, 0);
			Host.SetMouse(true, position);
			Frames(1);
			for (int i = 0; i < 3; i++)
			{
				position += step;
				Host.SetMouse(true, position);
				Frames(1);
			}
			Host.SetMouse(false, position);
			Frames(1);
			return true;
		}

		static bool Wait(string text)
		{
			double seconds;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				return Fail("bad number of seconds: " + text);
			// Example: 0.5 s gives 30 frames; 0.01 s gives 0.6, rounded to 1; 0.005 s gives 0.3
			// and runs no frame.
			Frames((int)Math.Round(seconds * FramesPerSecond));
			return true;
		}

		static bool Datos(string datos)
		{
			GameObject main = GameObject.Find("Main");
			if (main == null)
				return Fail("no Main object");
			// The whole argument goes to Main's Datos method as one string, which is empty when
			// none was typed.
			main.SendMessage("Datos", datos);
			Frames(1);
			return true;
		}

		// Prints whether NAME is shown, then one line per component with its simple public members.
		static bool Show(string name)
		{
			GameObject found = null;
			// Names need not be unique: the first match is kept unless it is hidden and a later
			// one is shown. With A hidden, B shown and C shown, B is printed.
			foreach (GameObject go in Host.SceneObjects)
				if (go.name == name && (found == null || (!found.activeInHierarchy && go.activeInHierarchy)))
					found = go;
			if (found == null)
				return Fail("no scene object named " + name);
			Console.WriteLine(name + " shown=" + found.activeInHierarchy);
			// Every component is listed, Transform included.
			foreach (Component c in found.GetComponents(typeof(Component)))
				Console.WriteLine("  " + Describe(c));
			return true;
		}

		public static string Describe(Component c)
		{
			List<string> parts = new List<string>();
			Type type = c.GetType();
			// Only public instance members; Wanted then drops those declared by Object, Component
			// or MonoBehaviour, while members declared on other classes, such as the component's
			// own type, stay.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (Wanted(f.DeclaringType))
					Add(parts, f.Name, f.FieldType, () => f.GetValue(c));
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (Wanted(p.DeclaringType) && p.CanRead && p.GetGetMethod() != null && p.GetIndexParameters().Length == 0)
					Add(parts, p.Name, p.PropertyType, () => p.GetValue(c));
			// A Renderer's material is of type Material, which Add leaves out, so its texture is
			// added here as mainTexture.
			Renderer renderer = c as Renderer;
			if (renderer != null)
				Add(parts, "mainTexture", typeof(Texture), () => renderer.material == null ? null : renderer.material.mainTexture);
			return type.Name + ": " + string.Join(", ", parts);
		}

		// Leaves out what every component has (name, tag, gameObject, transform and the like).
		static bool Wanted(Type declaring)
		{
			return declaring != typeof(UnityEngine.Object) && declaring != typeof(Component) && declaring != typeof(MonoBehaviour);
		}

		static void Add(List<string> parts, string name, Type type, Func<object> get)
		{
			// Textures, GameObjects and components print by name; primitives, enums, strings,
			// Vector3 and Color print by value; any other member type, such as a list or a
			// Material, is left out.
			bool named = typeof(Texture).IsAssignableFrom(type) || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type);
			bool simple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3) || type == typeof(Color);
			if (!named && !simple)
				return;
			object value;
			// A getter that throws drops only its own member from the line.
			try { value = get(); }
			catch (Exception) { return; }
			parts.Add(name + "=" + Format(value));
		}

		static string Format(object value)
		{
			if (value == null)
				return "null";
			if (value is UnityEngine.Object)
				return ((UnityEngine.Object)value) == null ? "null" : ((UnityEngine.Object)value).name;
			if (value is Vector3)
			{
				Vector3 v = (Vector3)value;
				return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";
			}
			if (value is Color)
			{
				Color k = (Color)value;
				return "(" + Number(k.r) + ", " + Number(k.g) + ", " + Number(k.b) + ", " + Number(k.a) + ")";
			}
			if (value is string)
				return "\"" + value + "\"";
			return Number(value);
		}

		static string Number(object value)
		{
			// A negative zero would print "-0" in the invariant culture; this makes both zeros
			// print "0".
			if ((value is float || value is double) && Convert.ToDouble(value) == 0)
				return "0";
			IFormattable f = value as IFormattable;
			// The invariant culture keeps the decimal point, so 0.5 prints "0.5" on any machine;
			// types that are not IFormattable, such as bool, fall back to ToString and give
			// "True".
			return f == null ? value.ToString() : f.ToString(null, CultureInfo.InvariantCulture);
		}
	}
}
