/*
 * Test base that resets the host, prefs file and user id and token on Begin, redirects Console
 * into a recorder, and builds the persistent scenes. Tests then drive the game with text commands
 * through Program.Run and step frames with Until. The recorder keeps the whole log and the name
 * from the latest "Loaded scene " line, which tests read as Scene. Name-based lookups reach
 * controllers in the scene, and the match helpers chain commands to reach a level, dribble past
 * rivals and shoot. Dispose restores the console and, when UseStats ran, the default proxy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// One world per test, started the way the example starts it; driven by the example's commands.
	public abstract class World : IDisposable
	{
		/// <summary>
		/// These are parallel arrays: a direction's index in Dirs picks its key and swipe names, so
		/// "dreta" at index 1 maps to "RightArrow" and "right".
		/// </summary>
		static readonly string[] Dirs = { "esquerra", "dreta", "mig", "baix" };
		static readonly string[] Arrows = { "LeftArrow", "RightArrow", "UpArrow", "DownArrow" };
		static readonly string[] Swipes = { "left", "right", "up", "down" };

		readonly TextWriter console = Console.Out;
		readonly Recorder log = new Recorder();
		/// <summary>
		/// The previous default proxy is saved only when UseStats runs, and proxied tells Dispose
		/// whether to put it back.
		/// </summary>
		IWebProxy proxy;
		bool proxied;

		sealed class Recorder : StringWriter
		{
			public string Scene;

			public override void WriteLine(string line)
			{
				// "Loaded scene " is 13 characters long, so "Loaded scene Menu_0" yields "Menu_0".
				// The line is still written to the log afterwards.
				if (line != null && line.StartsWith("Loaded scene "))
					Scene = line.Substring(13);
				base.WriteLine(line);
			}
		}

		// The stats stand-in lives for the whole run: the WWW stand-in's HttpClient keeps the proxy it first saw.
		// Its certificate is trusted as the README's run trusts it, through SSL_CERT_FILE, set before the first TLS call.
		static class Stats
		{
			public static readonly StringWriter Output = new StringWriter();
			public static readonly int Port = Start();

			static int Start()
			{
				// The port actually bound is read back from the listener's LocalEndpoint and
				// returned for UseStats to build its proxy address.
				int port = ((IPEndPoint)StatsServer.StatsApi.Start(0, Output).LocalEndpoint).Port;
				// The overwrite argument 1 replaces any SSL_CERT_FILE value that is already set.
				setenv("SSL_CERT_FILE", Path.GetFullPath(StatsServer.StatsApi.CertificateFile), 1);
				return port;
			}

			[DllImport("libc")]
			static extern int setenv(string name, string value, int overwrite);
		}

		protected void Begin(int saved = -1)
		{
			// The host is reset and the prefs file deleted before seeding, so the default of -1
			// starts with no saved progress. Any value of 0 or more is written.
			Host.Reset();
			File.Delete(PlayerPrefs.FileName);
			if (saved >= 0)
				PlayerPrefs.SetInt("PantallesPasades", saved);
			MiniJuegos.user_id = string.Empty;
			MiniJuegos.user_token = string.Empty;
			// Console is redirected before the scenes are built so that the first scene-load line
			// reaches the recorder.
			Console.SetOut(log);
			Scenes.Register();
			Scenes.BuildPersistent();
			// Waits at most half a second of frames for the title scene.
			Until(() => Scene == "Menu_0", 0.5);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			if (proxied)
				HttpClient.DefaultProxy = proxy;
			File.Delete(PlayerPrefs.FileName);
		}

		protected StringWriter UseStats()
		{
			proxy = HttpClient.DefaultProxy;
			proxied = true;
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Stats.Port);
			lock (Stats.Output)
				Stats.Output.GetStringBuilder().Clear();
			return Stats.Output;
		}

		protected string Log { get { return log.ToString(); } }
		protected string Scene { get { return log.Scene; } }

		protected void Run(params string[] commands)
		{
			foreach (string command in commands)
				Assert.True(Program.Run(command), command + " failed:\n" + Tail());
		}

		protected void Until(Func<bool> done, double seconds = 10)
		{
			for (int frame = 0; !done(); frame++)
			{
				// The frame limit is seconds times FramesPerSecond, for example 0.5 seconds at 60
				// would allow 30 frames. The condition is checked before each frame, so a
				// condition that is already true advances nothing.
				Assert.True(frame < seconds * Program.FramesPerSecond, "timed out:\n" + Tail());
				Program.Frames(1);
			}
		}

		string Tail()
		{
			string text = Log;
			return text.Substring(Math.Max(0, text.Length - 1500));
		}

		protected static GameObject Obj(string name)
		{
			// When several objects share a name, an active one is preferred. If none match, the
			// result is null.
			return Host.SceneObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		}

		protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }

		protected static IEnumerable<GameObject> Children(string name)
		{
			// This returns direct children only, taken by enumerating the Transform.
			return Obj(name).transform.Cast<Transform>().Select(t => t.gameObject);
		}

		protected static string Kit(GameObject figure)
		{
			return figure.transform.FindChild("Player_txt").renderer.material.mainTexture.name;
		}

		protected static mainControl Main { get { return Get<mainControl>("Main"); } }
		protected static ingameControl Match { get { return Get<ingameControl>("Controller"); } }
		protected static optionsControl Options { get { return Get<optionsControl>("Opcions"); } }
		protected static string Rival { get { return Get<rivalControl>(Match.rivalActiu).decisio; } }
		/// <summary>
		/// Keeps the keeper's action after its first five characters, which Other then avoids as a
		/// side.
		/// </summary>
		protected static string KeeperSide { get { return Get<rivalControl>("porter").getAction().Substring(5); } }

		protected void ToMatch(int stage)
		{
			// The stage is zero-based, so stage 0 clicks campet_bt_1.
			Run("click continuar1", "click continuar2", "wait 0.05", "click campet_bt_" + (stage + 1), "click toIngame", "wait 0.05");
		}

		protected static void SetRivals(string decisio)
		{
			foreach (GameObject rival in Children("Rivals").Where(r => r.name != "porter"))
				rival.GetComponent<rivalControl>().decisio = decisio;
		}

		protected void AwaitChoice()
		{
			// Waits, by default up to 10 seconds, until the options are clickable and either an
			// action choice or a shot is pending.
			Until(() => Options.clicable && (Options.escullAccio || Options.xutActivo));
		}

		// A direction the rival's decisio does not read, for a player in the middle lane.
		protected static string Beating(string decisio, string action)
		{
			if (decisio == "regatemig")
				return action == "regate" ? "mig" : "esquerra";
			// Candidates are Dirs without "mig", and "baix" only counts for a dribble. For
			// example, decisio "regateesquerra" with "regate" skips "esquerra" and returns
			// "dreta".
			return Dirs.Where(d => d != "mig" && (action == "regate" || d != "baix")).First(d => action + d != decisio);
		}

		protected static string Key(string dir) { return "key " + Arrows[Array.IndexOf(Dirs, dir)]; }
		protected static string Swipe(string dir) { return "swipe " + Swipes[Array.IndexOf(Dirs, dir)]; }
		/// <summary>
		/// Returns the first of esquerra, dreta and mig that differs from the side, so "esquerra"
		/// gives "dreta" and "dreta" gives "esquerra".
		/// </summary>
		protected static string Other(string side) { return Dirs.First(d => d != side && d != "baix"); }

		protected void Choose(string action, string dir)
		{
			// S is pressed for a pass and A for any other action. The arrow key is sent only after
			// the direction prompt appears, within one second.
			Run(action == "pase" ? "key S" : "key A");
			Until(() => Options.escullDireccio, 1);
			Run(Key(dir));
		}

		protected void Shoot(double power, string dir)
		{
			Until(() => Options.xutActivo && Options.escullDireccio, 1);
			// Power is written straight into potencia before the arrow key fires the shot.
			Options.potencia = power;
			Run(Key(dir));
		}

		// Dribbles past every rival the run meets, up to the shot.
		protected void ReachShot()
		{
			// Each round waits for the next choice and dribbles past the active rival, stopping
			// once a shot is pending.
			for (AwaitChoice(); !Options.xutActivo; AwaitChoice())
				Choose("regate", Beating(Rival, "regate"));
		}

		protected void Win()
		{
			ReachShot();
			// Shoots at power 300 away from the keeper's side, then waits up to 12 seconds for
			// Ganado or FinJuego.
			Shoot(300, Other(KeeperSide));
			Until(() => Scene == "Ganado" || Scene == "FinJuego", 12);
		}
	}
}
