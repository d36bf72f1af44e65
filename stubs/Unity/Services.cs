// Stand-in for Unity's player services: Application, Screen, Debug, PlayerPrefs, Input, Time and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Adds the registered scene at the end of the frame, after that frame's Destroy calls.</summary>
		public static void LoadLevelAdditiveAsync(string name) { Host.RequestLoad(name); }

		/// <summary>A call to the web page around the game: printed.</summary>
		public static void ExternalCall(string functionName, params object[] args)
		{
			Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args.Select(a => "\"" + a + "\"")) + ")");
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			Console.WriteLine("Screen " + width + "x" + height + " fullScreen " + fullscreen);
		}

		internal static void Reset()
		{
			width = 640;
			height = 480;
			fullScreen = false;
		}

		static Screen() { Reset(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder (git ignores it), one key=value a line.</summary>
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, string> Read()
		{
			var prefs = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (string line in File.ReadAllLines(FileName))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return prefs;
		}

		public static bool HasKey(string key) { return Read().ContainsKey(key); }

		public static int GetInt(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { A, S, LeftArrow, RightArrow, UpArrow, DownArrow }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>As the host sets it for the frame; no touch screen here.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		internal static bool mouseHeld;

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static Touch GetTouch(int index) { return default(Touch); }
	}

	public static class Time
	{
		/// <summary>One frame of 1/60 s times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Sends a real HTTP or HTTPS GET (HttpClient honours the http_proxy and https_proxy settings, and trusts the certificates in SSL_CERT_FILE) and holds the frame until the answer is in, so a run that ends right after a stat has still sent it.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;

		public WWW(string url)
		{
			request = client.GetAsync(url);
			try
			{
				request.Wait();
			}
			catch (AggregateException)
			{
			}
		}

		public bool isDone { get { return request.IsCompleted; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
