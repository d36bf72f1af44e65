/*
 * Checks the menu flow by driving the game with text commands through World and reading scene
 * objects by name. Each test calls Begin first, sometimes with a saved progress value, then issues
 * click and wait commands through Run. It asserts on the loaded scene, the main controller's
 * counters, sprite names, volumes and button flags. Begin resets shared static host state and the
 * prefs file, so the tests depend on the assembly-wide ban on parallel runs declared in World.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : World
	{
		[Fact]
		public void StartReadsSavedProgressAndLoadsTheTitle()
		{
			// Begin(3) writes 3 under "PantallesPasades" before the scenes are built, so both of
			// the main controller's counters and the logged cookie line are expected to show 3.
			Begin(3);
			Assert.Equal("Menu_0", Scene);
			Assert.Equal(3, Main.partitsPassats);
			Assert.Equal(3, Main.IniciPantallesPassades);
			Assert.Contains("HI ha cookie 3", Log);
			Assert.NotNull(Get<MiniJuegos>("Main"));
			Assert.Contains("ExternalCall datos_get()", Log);
			Assert.NotNull(Obj("centre_bts"));
		}

		[Fact]
		public void ScreenButtonsClearTheScreenAndLoadTheNext()
		{
			Begin();
			// Each tuple holds the button to click, the scene expected next, and an object from
			// the previous screen that must no longer be found. The sequence walks from the title
			// screen, into the instructions and back, and on to the match.
			var steps = new[]
			{
				("instrucciones", "Instrucciones", "centre_bts"),
				("atras", "Menu_0", "controlInstrus"),
				("continuar1", "Menu_1", "centre_bts"),
				("continuar2", "Menu_2", "cont_players"),
				("toIngame", "Ingame", "pantallesSelect"),
			};
			foreach (var (button, scene, gone) in steps)
			{
				Run("click " + button);
				Assert.Equal(scene, Scene);
				Assert.Null(Obj(gone));
			}
			// After the last step reaches Ingame, the screen index is expected to be 4.
			Assert.Equal(4, Main.PantallaActual);
		}

		[Theory]
		[InlineData("continuar1", "Menu_0", 0)]
		[InlineData("continuar1,continuar2", "Menu_1", 2)]
		[InlineData("match", "Menu_1", 2)]
		public void BackFollowsTheScreenRules(string path, string scene, int screen)
		{
			Begin();
			if (path == "match")
			{
				// This case takes level one with no input and waits up to 12 seconds of frames for
				// the Perdido scene. The menu click then returns to screen index 4 before back is
				// pressed.
				ToMatch(0);
				Until(() => Scene == "Perdido", 12);
				Run("click menu", "wait 0.05");
				Assert.Equal(4, Main.PantallaActual);
			}
			else
				Run(path.Split(',').Select(b => "click " + b).ToArray());
			Run("click atras");
			Assert.Equal(scene, Scene);
			Assert.Equal(screen, Main.PantallaActual);
		}

		[Fact]
		public void OptionsPanelShowsSavedStatesAndHoldsTheMainButtons()
		{
			Begin();
			// Sound is switched off, then the panel is closed and the instructions screen is
			// visited and left, before the panel is reopened. This checks that the switch state
			// survives a trip across screens.
			Run("click opciones", "wait 0.05", "click sound", "click close", "click instrucciones", "click atras", "click opciones", "wait 0.05");
			Assert.Equal(new[] { "pant_comp", "music", "sound_on" }, new[] { "pant_comp", "music", "sound" }.Select(b => Get<tk2dSprite>(b).CurrentSpriteName));
			// While the panel is open, every title button has actiu false, so clicking continuar1
			// next must leave the scene at Menu_0.
			Assert.All(Children("centre_bts"), b => Assert.False(b.GetComponent<ClickSimple>().actiu));
			Run("click continuar1");
			Assert.Equal("Menu_0", Scene);
			Run("click close");
			// Closing hides every child of the panel container and sets actiu back on every title
			// button.
			Assert.All(Children("opciones_contenidor"), o => Assert.False(o.activeInHierarchy));
			Assert.All(Children("centre_bts"), b => Assert.True(b.GetComponent<ClickSimple>().actiu));
		}

		[Fact]
		public void SoundMusicAndFullScreenSwitch()
		{
			Begin();
			// Volumes are captured before muting so that the second sound click can be checked to
			// restore each exact value, not just a non-zero one.
			AudioSource[] sounds = Children("Sounds").Select(s => s.GetComponent<AudioSource>()).ToArray();
			float[] saved = sounds.Select(s => s.volume).ToArray();
			AudioSource menu = Get<AudioSource>("offgame_sd"), match = Get<AudioSource>("ingame_sd");
			Run("click opciones", "wait 0.05", "click sound");
			Assert.All(sounds, s => Assert.Equal(0, s.volume));
			Run("click sound");
			Assert.Equal(saved, sounds.Select(s => s.volume));
			Run("click music");
			// In the menu, the music switch moves only offgame_sd, and ingame_sd stays at 0 either
			// way.
			Assert.Equal((0f, 0f), (menu.volume, match.volume));
			Run("click music");
			Assert.Equal((1f, 0f), (menu.volume, match.volume));
			Run("click pant_comp");
			Assert.True(Screen.fullScreen);
			Assert.Contains("Screen 640x480 fullScreen True", Log);
			Run("click pant_comp");
			Assert.False(Screen.fullScreen);
			Run("click close");
			ToMatch(0);
			// Once the match starts, the tracks swap to 0 and 1, and the in-match music_in button
			// toggles only the match track.
			Assert.Equal((0f, 1f), (menu.volume, match.volume));
			Run("click pausegui", "click music_in");
			Assert.Equal((0f, 0f), (menu.volume, match.volume));
			Run("click music_in");
			Assert.Equal((0f, 1f), (menu.volume, match.volume));
		}

		[Fact]
		public void KitChoiceDressesThePlayersAndNotTheRivals()
		{
			Begin();
			Run("click continuar1", "click player5", "click player3");
			// Clicking player5 and then player3 leaves only player3 marked, so the kit choice is
			// exclusive.
			Assert.Equal(new[] { "player3" }, Children("cont_players").Where(p => p.GetComponent<ClickSimplePlayers>().clicat).Select(p => p.name));
			Assert.Equal("player3", Obj("Player_example").renderer.material.mainTexture.name);
			Run("click continuar2", "wait 0.05", "click toIngame", "wait 0.05");
			// Exactly three figures under Jugadors must wear the chosen kit. The keeper named
			// porter is left out of the rival check.
			Assert.Equal(3, Children("Jugadors").Count(j => Kit(j) == "player3"));
			Assert.All(Children("Rivals").Where(r => r.name != "porter"), r => Assert.NotEqual("player3", Kit(r)));
		}

		[Fact]
		public void LevelButtonsFollowSavedProgress()
		{
			Begin(2);
			Run("click continuar1", "click continuar2", "wait 0.05");
			// With saved progress 2, buttons 1 to 3 are active and buttons 4 to 9 are not.
			Assert.Equal(new[] { true, true, true, false, false, false, false, false, false }, Enumerable.Range(1, 9).Select(i => Get<ClickSimplePantalles>("campet_bt_" + i).activo));
			Run("click campet_bt_1", "click campet_bt_3");
			// Button 3 gives PartidaActual 2, one less than the button number, and selecting it
			// clears the mark on button 1.
			Assert.Equal(2, Main.PartidaActual);
			Assert.False(Get<ClickSimplePantalles>("campet_bt_1").clicat);
			Assert.True(Get<ClickSimplePantalles>("campet_bt_3").clicat);
			// Clicking the inactive button 4 changes neither the level nor its own mark.
			Run("click campet_bt_4");
			Assert.Equal(2, Main.PartidaActual);
			Assert.False(Get<ClickSimplePantalles>("campet_bt_4").clicat);
		}

		[Fact]
		public void InstructionPagesTurnWithinOneToEight()
		{
			Begin();
			Run("click instrucciones", "wait 0.05");
			instrusControl pages = Get<instrusControl>("controlInstrus");
			string shown() => Children("frames_cont").Single(f => f.active).name;
			// Program.Run is called directly here because Run would assert success. On page 1 the
			// left arrow is expected to report failure.
			Assert.False(Program.Run("click fletxa_esquerra"));
			Run("click fletxa_dreta");
			Assert.Equal((2.0, "frame_02"), (pages.frameAra, shown()));
			Assert.True(Get<ClickSimpleInstrus>("boleta_02").clicat);
			Run("click boleta_08");
			Assert.Equal((8.0, "frame_08"), (pages.frameAra, shown()));
			// On the last page, 8, the right arrow also reports failure.
			Assert.False(Program.Run("click fletxa_dreta"));
			Vector3 ball = Obj("pelota_05").transform.position;
			// After about 2.5 seconds on page 8, the kick clip has been set and the ball object
			// has moved.
			Run("wait 2.5");
			Assert.Equal("Xut_dreta_centrat", Get<Animation>("jugador_xutar").clip);
			Assert.NotEqual(ball, Obj("pelota_05").transform.position);
			Run("click fletxa_esquerra");
			Assert.Equal((7.0, "frame_07"), (pages.frameAra, shown()));
			// Jumping from dot 8 to dot 1 and then pressing right lands on page 2, so the arrows
			// step from whichever page the dots selected.
			Run("click boleta_08", "click boleta_01", "click fletxa_dreta");
			Assert.Equal((2.0, "frame_02"), (pages.frameAra, shown()));
		}
	}
}
