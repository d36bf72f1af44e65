/*
 * xUnit tests of the match, built on the World base class. Each test calls Begin and ToMatch to
 * reach a stage's match. It then drives the match with text steps given to Run ("wait", "click",
 * "key", "swipe"), with Choose and Shoot, or with Host.SetMouse and Program.Frames directly. Until
 * waits, up to a limit, for a condition or a scene name. The checks read scene objects, the static
 * Match and Options state, the printed Log and the saved PlayerPrefs. Where UseStats is called,
 * they also read the text the stats server received.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MatchTests : World
	{
		/// <summary>
		/// Each row gives a stage, the number of children expected under "Rivals" and "Jugadors"
		/// for it, and its Match.numZones.
		/// </summary>
		[Theory]
		[InlineData(0, 4, 3, 3)]
		[InlineData(2, 6, 2, 4)]
		[InlineData(8, 9, 1, 5)]
		public void MatchIsBuiltFromTheStageTables(int stage, int rivals, int players, int zones)
		{
			Begin(stage);
			ToMatch(stage);
			Assert.Equal(rivals, Children("Rivals").Count());
			Assert.Equal(players, Children("Jugadors").Count());
			Assert.Equal(zones, Match.numZones);
			Assert.Equal("jugadormig", Match.jugadorActiu.name);
			Transform player = Match.jugadorActiu.transform;
			float z = player.position.z;
			// The active player keeps its z through the first 0.4 of waiting and has moved forward
			// in z after 0.3 more, so it starts running between the two checks.
			Run("wait 0.4");
			Assert.Equal(z, player.position.z);
			Run("wait 0.3");
			Assert.True(player.position.z > z);
		}

		/// <summary>
		/// Each row gives the action step, how the direction is then given ("key" or "swipe") and
		/// whether that direction beats the rival; a null action makes no choice at all and must
		/// lose.
		/// </summary>
		[Theory]
		[InlineData("key A", "key", true)]
		[InlineData("key S", "key", true)]
		[InlineData("click dribla", "swipe", true)]
		[InlineData("click pass", "swipe", true)]
		[InlineData("key A", "key", false)]
		[InlineData(null, null, false)]
		public void ZoneChoiceMovesOnOrLoses(string action, string input, bool beat)
		{
			Begin();
			ToMatch(0);
			AwaitChoice();
			// "key S" and "click pass" are the pass actions ("pase"); the other actions dribble
			// ("regate").
			string kind = action == "key S" || action == "click pass" ? "pase" : "regate";
			// A losing direction is read from the rival's name: against "regatemig" it is "baix";
			// against another "regate" rival it is the name after its first six letters
			// ("regatebaix" gives "baix"); otherwise it is "mig".
			string dir = beat ? Beating(Rival, kind) : Rival == "regatemig" ? "baix" : Rival.StartsWith("regate") ? Rival.Substring(6) : "mig";
			if (action != null)
			{
				Run("wait 0.1", action);
				Until(() => Options.escullDireccio, 1);
				Run(input == "key" ? Key(dir) : Swipe(dir));
			}
			// Stage 0 has three zones, and zonaActual still shows 3 when the first choice is lost
			// but 2 once it is beaten.
			Assert.Equal(beat ? 2 : 3, Match.zonaActual);
			if (beat)
				Assert.Equal(kind == "pase" ? "jugador" + dir : "jugadormig", Match.jugadorActiu.name);
			else
				Until(() => Scene == "Perdido", 8);
		}

		[Fact]
		public void SwipesFireOnceOnReleaseWhateverCameBefore()
		{
			Begin();
			ToMatch(0);
			// The swipe events are the Log lines that start with "touch_", kept in order.
			string[] fired() => Log.Split('\n').Where(l => l.StartsWith("touch_")).ToArray();
			void drag(Vector3 step, int frames)
			{
				// Each drag starts at (320, 240), the middle of the stub's 640x480 screen, and
				// moves by step after each held frame; one released frame follows.
				Vector3 at = new Vector3(320, 240, 0);
				for (int i = 0; i < frames; i++, at += step)
				{
					Host.SetMouse(true, at);
					Program.Frames(1);
				}
				Host.SetMouse(false, at);
				Program.Frames(1);
			}
			Run("swipe left", "swipe left", "swipe left", "swipe left");
			// After 20 held frames the loop has moved the pointer to y = 240 - 6*20 = 120, so
			// release comes 120 pixels lower, and exactly one "touch_abajo" must follow the four
			// keyed left swipes.
			drag(new Vector3(0, -6, 0), 20);
			Assert.Equal(new[] { "touch_izquierda", "touch_izquierda", "touch_izquierda", "touch_izquierda", "touch_abajo" }, fired());
			// A held drag that never moves may fire anything; only the count is kept, so that the
			// next check sees just what the right swipe adds.
			drag(Vector3.zero, 40);
			int held = fired().Length;
			Run("swipe right");
			Assert.Equal(new[] { "touch_derecha" }, fired().Skip(held));
		}

		/// <summary>
		/// Each row gives the forced rival, the action, the direction and whether the play gets
		/// through the zone.
		/// </summary>
		[Theory]
		[InlineData("regatemig", "regate", "mig", true)]
		[InlineData("regatemig", "pase", "dreta", true)]
		[InlineData("regatemig", "regate", "esquerra", false)]
		[InlineData("regatebaix", "regate", "mig", false)]
		public void ChoiceAgainstEachKindOfRivalAction(string rival, string action, string dir, bool passes)
		{
			Begin();
			ToMatch(0);
			SetRivals(rival);
			AwaitChoice();
			Choose(action, dir);
			Assert.Equal(passes ? 2 : 3, Match.zonaActual);
			if (!passes)
				Until(() => Scene == "Perdido", 8);
		}

		[Theory]
		[InlineData(1, "rival4")]
		[InlineData(0, null)]
		public void NextZoneTakesTheNearestLaneRivalWithinTheZone(int stage, string rival)
		{
			Begin(stage);
			ToMatch(stage);
			AwaitChoice();
			Choose("regate", Beating(Rival, "regate"));
			// The ?. operator gives null when jugadormig has no current rival, which matches the
			// stage-0 row.
			Assert.Equal(rival, Get<jugadorControl>("jugadormig").rivalActual?.name);
		}

		[Fact]
		public void ZoneWithoutRivalEndsByItself()
		{
			Begin();
			ToMatch(0);
			AwaitChoice();
			Choose("regate", Beating(Rival, "regate"));
			Until(() => Match.zonaActual == 1, 6);
			// Both Log lines show that no rival was chosen for the new zone and that the movement
			// ended with none, after which zonaActual has reached 1.
			Assert.Contains("rivalEscollit noRival", Log);
			Assert.Contains("finMovement \tnoRival", Log);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ShotWinsOrLosesOnTheClock(bool shoot)
		{
			Begin();
			ToMatch(0);
			ReachShot();
			if (shoot)
				Shoot(300, Other(KeeperSide));
			Until(() => Scene == (shoot ? "Ganado" : "Perdido"), 12);
			Assert.Equal(shoot, Log.Contains("GGOOOL"));
		}

		/// <summary>
		/// Each row gives the shot power, the aim (a side, or "keeper" or "other" resolved against
		/// KeeperSide), the text expected in the Log and whether the unlock_fuerza stat goes out.
		/// </summary>
		[Theory]
		[InlineData(124, "mig", "bolaXao", false)]
		[InlineData(125, "keeper", "ATURA PAGLIUCA!", false)]
		[InlineData(430, "other", "FORAAAAAAAA", true)]
		[InlineData(500, "baix", "FORAAAAAAAA", false)]
		public void ShotPowerBands(double power, string aim, string logged, bool over)
		{
			StringWriter server = UseStats();
			Begin();
			// The "datos 7|abc" step supplies the user 7 that the server line must name.
			Run("datos 7|abc");
			ToMatch(0);
			ReachShot();
			Shoot(power, aim == "keeper" ? KeeperSide : aim == "other" ? Other(KeeperSide) : aim);
			Until(() => Scene == "Perdido", 8);
			// Whatever the power, exactly one of the three shot-result messages may appear.
			Assert.Single(new[] { "ATURA PORTER XUT FLUIX", "TIR A PORTERIA", "FORAAAAAAAA" }, band => Log.Contains(band));
			Assert.Contains(logged, Log);
			Assert.Equal(over, Log.Contains("stat: unlock_fuerza|1"));
			// The stat must reach both the Log and the server text, and only in the 430 row.
			Assert.Equal(over, server.ToString().Contains("stat unlock_fuerza 1 user 7"));
		}

		/// <summary>
		/// Each row gives the saved progress, the stage won, the PantallesPasades value expected
		/// after the win and the scene. Saved 2 after winning stage 0 stays 2, winning stage 1 from
		/// saved 1 gives 2, and stage 8 stays 8 and ends in "FinJuego".
		/// </summary>
		[Theory]
		[InlineData(1, 1, 2, "Ganado")]
		[InlineData(2, 0, 2, "Ganado")]
		[InlineData(8, 8, 8, "FinJuego")]
		public void WinSavesProgressOnlyForward(int saved, int stage, int after, string scene)
		{
			Begin(saved);
			ToMatch(stage);
			Win();
			Assert.Equal(scene, Scene);
			Assert.Equal(after, PlayerPrefs.GetInt("PantallesPasades"));
		}

		[Theory]
		[InlineData(0, "regate", "MAGO,CHUPON", "TUNELES,TIKI TAKA")]
		[InlineData(0, "regate baix", "TUNELES,CHUPON", "MAGO,TIKI TAKA")]
		[InlineData(0, "pase,pase", "TIKI TAKA", "CHUPON,MAGO,TUNELES")]
		[InlineData(1, "regate mig,regate mig,regate mig", "RANA,CHUPON", "MAGO,TUNELES,TIKI TAKA")]
		[InlineData(8, "", "", "CHUPON,TIKI TAKA")]
		public void WinUnlocksAchievementsByTheActionsMade(int stage, string moves, string unlocked, string locked)
		{
			Begin(stage);
			ToMatch(stage);
			// Any move naming "mig" forces the rival "regatemig", so its beating direction is
			// known.
			if (moves.Contains("mig"))
				SetRivals("regatemig");
			foreach (string[] play in moves.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(' ')))
			{
				AwaitChoice();
				string side = Match.onEstic;
				// The direction is the play's second word if it has one. Otherwise it is the
				// beating direction from the middle lane, or the opposite side from a side lane
				// ("esquerra" gives "dreta" and "dreta" gives "esquerra").
				string dir = play.Length > 1 ? play[1] : side == "mig" ? Beating(Rival, play[0]) : side == "esquerra" ? "dreta" : "esquerra";
				Choose(play[0], dir);
			}
			Win();
			Assert.All(unlocked.Split(',', StringSplitOptions.RemoveEmptyEntries), u => Assert.Contains(u + " UNLOCKED", Log));
			Assert.All(locked.Split(','), l => Assert.DoesNotContain(l + " UNLOCKED", Log));
		}

		[Theory]
		[InlineData(0, "continuarFin", "Ingame", 1)]
		[InlineData(-1, "repetir", "Ingame", 0)]
		[InlineData(-1, "menu", "Menu_2", 0)]
		[InlineData(8, "FinJuego", "Menu_2", 8)]
		public void EndScreenButtonsLeadOn(int won, string button, string scene, int number)
		{
			// A negative won means losing by waiting; Math.Max keeps stage 0 for Begin and ToMatch
			// in that case.
			Begin(Math.Max(won, 0));
			ToMatch(Math.Max(won, 0));
			if (won < 0)
				Until(() => Scene == "Perdido", 12);
			else
				Win();
			Run("click " + button, "wait 0.05");
			Assert.Equal(scene, Scene);
			if (scene == "Ingame")
				Assert.Equal(number, Match.PartitActual);
			else
			{
				Assert.Equal(number, Main.partitsPassats);
				// Back at the menu, the offgame sound plays at full volume and the ingame sound is
				// silent.
				Assert.Equal((1f, 0f), (Get<AudioSource>("offgame_sd").volume, Get<AudioSource>("ingame_sd").volume));
			}
		}

		[Fact]
		public void PauseMenuFreezesResumesAndLeaves()
		{
			Begin();
			ToMatch(0);
			Run("wait 0.6", "click pausegui");
			Transform player = Obj("jugadormig").transform;
			float z = player.position.z;
			Run("wait 0.5");
			// While paused, timeScale is 0, so half a second of waiting leaves the player's z
			// unchanged.
			Assert.Equal((0f, z), (Time.timeScale, player.position.z));
			Assert.True(Obj("menuIngame").activeInHierarchy);
			Assert.False(Get<AudioSource>("correr").isPlaying);
			Assert.All(Children("Jugadors"), j => Assert.False(j.GetComponent<jugadorControl>().Nopaused));
			Run("click instrusgui");
			Assert.True(Obj("instruccions_ingame").activeInHierarchy);
			Run("click atras_ingame");
			Assert.False(Obj("instruccions_ingame").activeInHierarchy);
			Run("click continuargui", "wait 0.2");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(Obj("menuIngame").activeInHierarchy);
			Assert.True(player.position.z > z);
			Assert.All(Children("Jugadors"), j => Assert.True(j.GetComponent<jugadorControl>().Nopaused));
			// The menu button asks for confirmation first: "No" returns to the pause menu, and
			// "Si" leaves for "Menu_0" with timeScale set back to 1.
			Run("click pausegui", "click menugui");
			Assert.Equal((false, true), (Obj("menuIngame").activeInHierarchy, Obj("Seguro_cont").activeInHierarchy));
			Run("click No");
			Assert.Equal((true, false), (Obj("menuIngame").activeInHierarchy, Obj("Seguro_cont").activeInHierarchy));
			Run("click menugui", "click Si");
			Assert.Equal("Menu_0", Scene);
			Assert.Equal(1f, Time.timeScale);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void WinSendsTheStageStatOnlyWithDatos(bool datos)
		{
			StringWriter server = UseStats();
			Begin();
			if (datos)
				Run("datos 7|abc");
			ToMatch(0);
			Win();
			// Without datos, the condition is true at once; with datos, it waits for the server to
			// log the stat for user 7.
			Until(() => !datos || server.ToString().Contains("stat unlock_primerpaso 1 user 7"), 3);
			Assert.Equal(datos, Log.Contains("ExternalCall console.log(\"stat: unlock_primerpaso|1\")"));
			Assert.Equal(datos, server.ToString().Contains("stat "));
		}

		[Fact]
		public void SmallBehavioursRun()
		{
			Begin();
			Renderer blink = Obj("pulsa_sp").renderer;
			// The "pulsa_sp" renderer must switch off and back on, each within 0.5 of waiting.
			Until(() => !blink.enabled, 0.5);
			Until(() => blink.enabled, 0.5);
			Run("click instrucciones", "wait 0.05", "click fletxa_dreta", "wait 1.5");
			Animation pose = Get<Animation>("jugador_02");
			Assert.Equal(("Correr_sprint", 0.5f), (pose.clip, pose["Correr_sprint"].time));
			Run("click atras");
			ToMatch(0);
			AwaitChoice();
			Choose("regate", Beating(Rival, "regate"));
			Until(() => Match.zonaActual == 1, 6);
			Transform ball = Obj("pilota").transform, keeper = Obj("porter").transform;
			Quaternion spin = ball.rotation;
			Run("wait 0.5");
			Assert.NotEqual(spin, ball.rotation);
			Quaternion look = Quaternion.LookRotation(Obj("jugadormig").transform.position - keeper.position);
			Quaternion turned = keeper.rotation;
			// The absolute dot product treats q and -q as the same rotation, and a value above
			// 0.99 means the keeper faces the player to within about 16 degrees (2 × acos 0.99 ≈
			// 16.2°).
			Assert.True(Math.Abs(turned.x * look.x + turned.y * look.y + turned.z * look.z + turned.w * look.w) > 0.99);
		}
	}
}
