// The host's part: builds in code the objects each scene would hold (see SCENES.md).
using UnityEngine;

namespace Example
{
	public static class Scenes
	{
		/// <summary>
		/// SoundNames and SoundVolumes are parallel: volume i goes to sound i, so both must keep
		/// the same length, because the loop runs over SoundNames.
		/// </summary>
		static readonly string[] SoundNames = { "pitofinal", "ambient_fons", "correr", "respira", "emocio", "finalZone", "perdua", "xut_pase", "gol", "woo" };
		static readonly float[] SoundVolumes = { 1f, 0.5f, 0.8f, 0.5f, 1f, 0.8f, 1f, 0.5f, 1f, 0.8f };
		/// <summary>
		/// Poses[i - 2] is used for panels 2 to 6, so the five clips go to jugador_02 to jugador_06
		/// in order.
		/// </summary>
		static readonly string[] Poses = { "Correr_sprint", "pase_dreta", "Dribling_baix", "Robar_dreta", "Xut_dreta_centrat" };

		// Registers a builder for every scene the scripts load.
		public static void Register()
		{
			Host.RegisterScene("Menu_0", Menu0);
			Host.RegisterScene("Instrucciones", Instrucciones);
			Host.RegisterScene("Menu_1", Menu1);
			Host.RegisterScene("Menu_2", Menu2);
			Host.RegisterScene("Ingame", Ingame);
			Host.RegisterScene("Ganado", Ganado);
			Host.RegisterScene("Perdido", Perdido);
			Host.RegisterScene("FinJuego", FinJuego);
		}

		// The objects present before mainControl.Start; ClearAll spares their names.
		public static void BuildPersistent()
		{
			// Main is built before any scene builder runs, since each of them finds it with
			// GameObject.Find and makes it the receptor of its buttons.
			mainControl control = Obj("Main", null).AddComponent<mainControl>();
			control.player1_txt = new Texture { name = "player1" };
			control.player2_txt = new Texture { name = "player2" };
			control.player3_txt = new Texture { name = "player3" };
			control.player4_txt = new Texture { name = "player4" };
			control.player5_txt = new Texture { name = "player5" };
			control.player6_txt = new Texture { name = "player6" };

			GameObject cam = Obj("cam", null);
			// The camera at z = -10 casts its rays along +z, so they pass through boxes at z = 0
			// such as TouchZone's.
			cam.transform.position = new Vector3(0, 0, -10);
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			// Half the view height is 240 units, so the camera sees 480 units top to bottom; on a
			// 480-pixel-high screen one pixel is one unit.
			camera.orthographicSize = 240;

			GameObject sounds = Obj("Sounds", null);
			for (int i = 0; i < SoundNames.Length; i++)
				Audio(Obj(SoundNames[i], sounds), SoundVolumes[i]);

			// Both music tracks carry SoundGestor, which sets the volume to 1 or 0; the menu track
			// starts audible and the match track silent.
			Audio(Obj("offgame_sd", null), 1).gameObject.AddComponent<SoundGestor>();
			Audio(Obj("ingame_sd", null), 0).gameObject.AddComponent<SoundGestor>();

			GameObject carga = Obj("FondoCarga", null);
			Sprite(Obj("loading_sp", carga));
			Sprite(Obj("loading_logo", carga));
		}

		static void Menu0()
		{
			GameObject main = GameObject.Find("Main");
			// Each button sends its own name to Main's clicked method.
			Buttons<ClickSimple>(Obj("centre_bts", null), main, "clicked", "continuar1", "instrucciones", "opciones");
			GameObject ops = Obj("opciones_contenidor", null);
			Buttons<ClickSimple>(ops, main, "clicked", "music", "sound", "pant_comp", "close");
			Obj("controlador", ops).AddComponent<controladorMenus>();
			// Every direct child of the options panel, controlador included, is hidden, so the
			// panel starts closed.
			foreach (Transform child in ops.transform)
				child.gameObject.active = false;
			GameObject blink = Obj("pulsa_sp", null);
			blink.AddComponent<Renderer>();
			blink.AddComponent<parpadeoScript>();
		}

		static void Instrucciones()
		{
			GameObject control = Obj("controlInstrus", null);
			control.AddComponent<instrusControl>();
			// A null parent makes Pages build the demo version with top-level containers.
			Pages(control, null);
			Button<ClickSimple>("atras", null, GameObject.Find("Main"), "clicked");
		}

		// Panels, dots and arrows, shared by the Instrucciones scene and the in-game instructions.
		// Outside the match, panels 2..6 hold posed figures and 7, 8 run their demos.
		static void Pages(GameObject control, GameObject parent)
		{
			// demos is true only for the Instrucciones scene, which passes no parent; the in-game
			// pages hang under instrus.
			bool demos = parent == null;
			GameObject frames = Obj("frames_cont", parent);
			for (int i = 1; i <= 8; i++)
			{
				GameObject frame = Obj("frame_0" + i, frames);
				// Example: i = 3 makes jugador_03 under frame_03, posed at 0.5 in "pase_dreta"
				// (Poses[1]).
				if (demos && i >= 2 && i <= 6)
					Pose("jugador_0" + i, frame, Poses[i - 2], 0.5);
				if (demos && i == 7)
				{
					frame.AddComponent<frame_07>();
					Obj("jugador_tunel", frame).AddComponent<Animation>();
				}
				if (demos && i == 8)
				{
					frame.AddComponent<frame_08>();
					Obj("jugador_xutar", frame).AddComponent<Animation>();
					Obj("pelota_05", frame);
					PowerBar("potencia_ins", frame);
					Obj("animSegons_ins", frame).AddComponent<tk2dAnimatedSprite>();
					Sprite(Obj("numberTime_ins", frame));
				}
				// Only frame_01 starts shown; each other panel is hidden after its content is
				// built.
				if (i > 1)
					frame.active = false;
			}
			GameObject dots = Obj("boletes_cont", parent);
			for (int i = 1; i <= 8; i++)
				Button<ClickSimpleInstrus>("boleta_0" + i, dots, control, "bolitasClick").numero = i;
			// In the scene the arrows get their own container; in the match they go straight under
			// the instructions object.
			GameObject arrows = demos ? Obj("fletxes_cont", null) : parent;
			Buttons<ClickSimpleInstrus>(arrows, control, "gestioFletxas", "fletxa_esquerra", "fletxa_dreta");
		}

		static void Menu1()
		{
			GameObject main = GameObject.Find("Main");
			// Each kit button sends its name to Main's clickedPlayer.
			Buttons<ClickSimplePlayers>(Obj("cont_players", null), main, "clickedPlayer", "player1", "player2", "player3", "player4", "player5", "player6");
			Obj("Player_example", null).AddComponent<Renderer>();
			Buttons<ClickSimple>(Obj("botons", null), main, "clicked", "continuar2", "atras");
		}

		static void Menu2()
		{
			GameObject select = Obj("pantallesSelect", null);
			// pantalla is built unparented and turned into pantallesSelect's prefab; in its Start,
			// its ClickSimplePantalles button renames itself from BtNumber, so BtNumber 0 gives
			// campet_bt_1.
			GameObject pantalla = new GameObject("pantalla");
			Button<ClickSimplePantalles>("campet_bt", pantalla, select, "clicked");
			select.AddComponent<pantallesSelect>().prefab = Host.Prefab(pantalla);
			Obj("pantallesCont", null);
			Buttons<ClickSimple>(Obj("botons", null), GameObject.Find("Main"), "clicked", "toIngame", "atras");
		}

		static void Ingame()
		{
			GameObject main = GameObject.Find("Main");
			ingameControl game = Obj("Controller", null).AddComponent<ingameControl>();
			// The four figures are prefabs made by Figure, not scene objects, and are kept in
			// ingameControl's fields.
			game.JugadorPf = Figure<jugadorControl>("JugadorPf");
			game.JugadorEsq = Figure<jugadorControl>("JugadorEsq");
			game.JugadorDre = Figure<jugadorControl>("JugadorDre");
			game.RivalPf = Figure<rivalControl>("RivalPf");
			game.texturaPorter = new Texture { name = "porter" };

			Obj("Camera3D", null);
			Camera camCamp = Obj("camCamp", null).AddComponent<Camera>();
			camCamp.orthographic = true;
			camCamp.orthographicSize = 5;
			Obj("pilota", null).AddComponent<rotateObj>();
			Obj("Jugadors", null);
			Obj("Rivals", null);

			// Before Opcions, so Gestos reads the swipe before optionsControl reads Gestos.
			GameObject touch = Obj("TouchZone", null);
			touch.transform.position = Vector3.zero;
			// Physics.Raycast tests a box only when the mask has the bit of its object's layer,
			// here 1 << 14.
			touch.layer = 14;
			Sprite(touch);
			touch.AddComponent<Gestos>();
			// The box spans -1000 to 1000 on x and y and -0.5 to 0.5 on z, far taller than cam's
			// 480-unit view, so a ray from any screen point hits it.
			BoxCollider box = touch.AddComponent<BoxCollider>();
			box.center = Vector3.zero;
			box.size = new Vector3(2000, 2000, 1);

			Obj("Opcions", null).AddComponent<optionsControl>();
			PowerBar("potencia", null);
			Sprite(Obj("copis_sp", Obj("copis", null)));
			GameObject segons = Obj("segons", null);
			Obj("animSegons", segons).AddComponent<tk2dAnimatedSprite>();
			Sprite(Obj("numberTime", segons));

			GameObject mandos = Obj("Mandos", null);
			mandos.AddComponent<mandosControl>();
			// The pass and dribla buttons report to Mandos's own mandoGestor.
			Buttons<ClickSimple>(mandos, mandos, "mandoGestor", "pass", "dribla");

			GameObject gui = Obj("gui_cons", null);
			gui.AddComponent<guiIngame>();
			Button<ClickSimple>("pausegui", gui, gui, "guiGestor");
			GameObject menu = Obj("menuIngame", gui);
			// The pause menu's buttons go to gui's guiGestor, except music_in and sound, which go
			// to Main's clicked like the menu options.
			Buttons<ClickSimple>(menu, gui, "guiGestor", "continuargui", "menugui", "instrusgui");
			Buttons<ClickSimple>(menu, main, "clicked", "music_in", "sound");
			// menuIngame starts hidden, and its buttons with it.
			menu.active = false;
			GameObject seguro = Obj("Seguro_cont", gui);
			Buttons<ClickSimple>(seguro, gui, "guiGestor", "Si", "No");
			seguro.active = false;

			// instruccions_ingame sits under instruccions_cont and holds the controller, the pages
			// and the back button; it is hidden once they are built.
			GameObject instrus = Obj("instruccions_ingame", Obj("instruccions_cont", null));
			GameObject control = Obj("controlInstrus", instrus);
			control.AddComponent<instrusControl_ingame>();
			// Passing instrus as the parent builds the pages without demos, with the dots and
			// arrows under instrus.
			Pages(control, instrus);
			Button<ClickSimple>("atras_ingame", instrus, gui, "guiGestor");
			instrus.active = false;
		}

		static void Ganado()
		{
			// Ganado offers continuarFin besides repetir and menu; Perdido below has only the last
			// two. All of them go to Main's clickedEnd.
			Buttons<ClickSimple>(Obj("fin_bts", null), GameObject.Find("Main"), "clickedEnd", "continuarFin", "repetir", "menu");
		}

		static void Perdido()
		{
			Buttons<ClickSimple>(Obj("fin_bts", null), GameObject.Find("Main"), "clickedEnd", "repetir", "menu");
		}

		static void FinJuego()
		{
			// A single button, named after the scene.
			Button<ClickSimple>("FinJuego", null, GameObject.Find("Main"), "clickedEnd");
		}

		// A new shown object, under parent when given.
		static GameObject Obj(string name, GameObject parent)
		{
			// A new object starts shown; several may share a name.
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.parent = parent.transform;
			return go;
		}

		static AudioSource Audio(GameObject go, float volume)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.volume = volume;
			return source;
		}

		// A blank sprite showing the image named like its object.
		static tk2dSprite Sprite(GameObject go)
		{
			tk2dSprite sprite = go.AddComponent<tk2dSprite>();
			// The sprite id comes from the object's name, so a button named music starts on the
			// music sprite until ClickSimple switches it to music_on.
			sprite.spriteId = sprite.GetSpriteIdByName(go.name);
			return sprite;
		}

		// A button: pressing it sends its own name to receptor.funcio.
		static T Button<T>(string name, GameObject parent, GameObject receptor, string funcio) where T : ClickSimple
		{
			GameObject go = Obj(name, parent);
			Sprite(go);
			// The sprite is added before T, so ClickSimple.posaGrafica finds a tk2dSprite on the
			// same object.
			T click = go.AddComponent<T>();
			click.receptor = receptor;
			click.funcio = funcio;
			return click;
		}

		static void Buttons<T>(GameObject parent, GameObject receptor, string funcio, params string[] names) where T : ClickSimple
		{
			foreach (string name in names)
				Button<T>(name, parent, receptor, funcio);
		}

		// The ten segments ruleta_00..ruleta_09 of a power bar.
		static void PowerBar(string name, GameObject parent)
		{
			GameObject bar = Obj(name, parent);
			for (int i = 0; i < 10; i++)
				Sprite(Obj("ruleta_0" + i, bar));
		}

		// A figure frozen in one pose of a clip (instructions panels).
		static void Pose(string name, GameObject parent, string clip, double time)
		{
			GameObject go = Obj(name, parent);
			go.AddComponent<Animation>();
			frames_instrus pose = go.AddComponent<frames_instrus>();
			// Str names the clip and times the moment in it, 0.5 for every instruction panel.
			pose.Str = clip;
			pose.times = time;
		}

		// A player or rival prefab: its controller, SmoothLookAt, Animation and a textured child Player_txt.
		static GameObject Figure<T>(string name) where T : Component
		{
			// Built unparented and handed to Host.Prefab; the returned object is what goes into
			// ingameControl's fields.
			GameObject go = new GameObject(name);
			go.AddComponent<T>();
			go.AddComponent<SmoothLookAt>();
			go.AddComponent<Animation>();
			// The Renderer sits on the child Player_txt, not on the figure itself.
			Obj("Player_txt", go).AddComponent<Renderer>();
			return Host.Prefab(go);
		}
	}
}
