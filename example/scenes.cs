/*
 * Builds the objects of the start, menu and game scenes in code. register stores the three builder
 * methods in Player.scenes under the names that GAME_STATE passes to Application.LoadLevel. make
 * is the common step: it gives each object the GUI layer, an optional parent, a position and a
 * scale. start_scene makes the objects that carry dont_destroy_on_load (global scripts and audio),
 * while the menu and game scenes also call common. Objects passed through Player.prefab are taken
 * out of the scene and handed to scripts as templates.
 */
using UnityEngine;

// The objects of the three scenes, made in code as Unity's scene files hold them: every object that a
// script finds, with the components that its finders use, under the parent that they need.
public static class scenes {

	// the layer that the GUI Camera draws; the rest is the ice, drawn by the Main Camera
	public const int GUI = 5;

	/// <summary>
	/// Run this before any Player.load call, because load indexes the dictionary by scene name and
	/// a name that was never stored throws KeyNotFoundException.
	/// </summary>
	public static void register () {
		Player.scenes["start_scene"] = start_scene;
		Player.scenes["menu_scene"] = menu_scene;
		Player.scenes["game_scene"] = game_scene;
	}

	/// <summary>
	/// Every object starts on the GUI layer, so callers that want the ice layer must reset it
	/// afterwards. The parent test uses the implicit bool of Object, so a null or destroyed parent
	/// leaves the object at the root. With the defaults the object sits at the origin with scale 1.
	/// </summary>
	static GameObject make (string name, GameObject parent, float x = 0f, float y = 0f, float width = 1f, float height = 1f) {
		GameObject g = new GameObject (name);
		g.layer = GUI;
		if (parent)
			g.transform.parent = parent.transform;
		g.transform.position = new Vector3 (x, y, 0f);
		g.transform.localScale = new Vector3 (width, height, 1f);
		return g;
	}

	static TextMesh text (string name, GameObject parent, string shown) {
		TextMesh t = make (name, parent).AddComponent<TextMesh> ();
		t.text = shown;
		return t;
	}

	/// <summary>
	/// Pads to two digits, so 3 gives "03" and 11 gives "11". Values of 100 or more keep all their
	/// digits, so 100 gives "100".
	/// </summary>
	static string number (int n) {
		return (n < 10 ? "0" : "") + n;
	}

	/// <summary>
	/// GAME_STATE and CONTROLS share one root object, which carries dont_destroy_on_load.
	/// </summary>
	static void start_scene () {
		GameObject global_scripts = new GameObject ("_GLOBAL_SCRIPTS");
		global_scripts.AddComponent<GAME_STATE> ();
		global_scripts.AddComponent<CONTROLS> ();
		global_scripts.AddComponent<dont_destroy_on_load> ();

		GameObject audio = new GameObject ("_AUDIO");
		audio.AddComponent<AudioSource> ();
		AUDIO sounds = audio.AddComponent<AUDIO> ();
		// The array has one slot per SOUNDS member, so the constants in AUDIO index it directly.
		// For example, slot 2 gets a clip named STONE_CLICK.
		sounds.sound = new AudioClip[System.Enum.GetValues (typeof (AUDIO.SOUNDS)).Length];
		for (int i = 0; i < sounds.sound.Length; i++)
			sounds.sound[i] = new AudioClip { name = ((AUDIO.SOUNDS)i).ToString () };
		sounds.music = new AudioClip { name = "music" };
		audio.AddComponent<dont_destroy_on_load> ();

		new GameObject ("start").AddComponent<go_to_main_menu> ();
	}

	// what the menu and the game scene both hold
	static void common () {
		new GameObject ("go_to_start_scene").AddComponent<go_to_start_scene> ();
		// This object is built with make, so it sits on the GUI layer.
		GameObject gui_camera = make ("GUI Camera", null);
		gui_camera.transform.position = new Vector3 (0f, 0f, -10f);
		gui_camera.AddComponent<Camera> ().orthographicSize = 5f;
		// At 20 by 12 it is scaled larger than the 10 by 10 menu background.
		GameObject fadeout = make ("screen_fadeout_picture", null, 0f, 0f, 20f, 12f);
		fadeout.AddComponent<Renderer> ();
		fadeout.AddComponent<screen_fadeout_script> ();
	}

	/// <summary>
	/// The two highlight children are created before the script is added. The script is attached
	/// last.
	/// </summary>
	static GameObject menu_button (string name, float width, float height, GameObject parent = null) {
		GameObject button = make (name, parent, 0f, 0f, width, height);
		make ("highlight_1", button);
		make ("highlight_2", button);
		button.AddComponent<menu_hud_button_script> ();
		return button;
	}

	/// <summary>
	/// The two hide markers sit at x = -1 and x = 1 with zero scale. The pictures are numbered from
	/// 00 to count - 1, and the center object that gets menu_image_changer is made after all of
	/// them.
	/// </summary>
	static void picture_changer (string name, string pictures, int count, GameObject panel) {
		make (name + "_hide_left", panel, -1f, 0f, 0f, 0f);
		make (name + "_hide_right", panel, 1f, 0f, 0f, 0f);
		for (int i = 0; i < count; i++)
			make (pictures + number (i), panel);
		make (name + "_center", panel).AddComponent<menu_image_changer> ();
	}

	/// <summary>
	/// The name text starts empty. The three bar pivots are siblings under the statistics object.
	/// </summary>
	static void bot_statistics (string team, GameObject panel) {
		GameObject statistics = make (team + "_bot_statistics", panel);
		text (team + "_bot_name", statistics, "");
		make (team + "_accuracy_bar_hider_pivot", statistics);
		make (team + "_tactics_bar_hider_pivot", statistics);
		make (team + "_difficulty_bar_hider_pivot", statistics);
	}

	static void menu_scene () {
		GameObject background = make ("menu_background", null, 0f, 0f, 10f, 10f);
		background.AddComponent<Renderer> ();
		background.AddComponent<menu_functions> ();
		background.AddComponent<stretch_to_screen> ();
		// The flash object is removed from the scene list at once, so MenuBackgroundAnim receives
		// it as a template and only copies of it appear in the scene.
		GameObject flash = Player.prefab (make ("flash", null));
		flash.AddComponent<FlashScrip> ();
		background.AddComponent<MenuBackgroundAnim> ().flashPref = flash;
		common ();
		make ("title", null).AddComponent<title_temp_script> ();
		GameObject highlight = make ("menu_highlight", null);
		make ("menu_highlight_glow", highlight);
		highlight.AddComponent<HighlightUpdater> ();

		// main menu
		menu_button ("menu0_play", 3f, 1f);
		menu_button ("menu0_instructions", 3f, 1f);
		menu_button ("menu0_quit", 3f, 1f);
		// The mute marker is made a child of the button that menu_button returns.
		make ("menu0_music_mute", menu_button ("menu0_music", 0.9f, 0.9f));
		make ("menu0_sound_mute", menu_button ("menu0_sound", 0.9f, 0.9f));

		// match setup
		GameObject setup = menu_button ("menu1_background", 16f, 10f);
		bot_statistics ("red", setup);
		bot_statistics ("yellow", setup);
		// Twelve faces, 00 to 11, match GAME_STATE.BOT_MAX = 11, just as the ten starting shapes,
		// 00 to 09, match STARTINGSHAPE_MAX = 9.
		picture_changer ("menu1_red", "menu1_red_face_", 12, setup);
		picture_changer ("menu1_yellow", "menu1_yellow_face_", 12, setup);
		picture_changer ("menu1_rounds", "menu1_rounds_text_", 5, setup);
		picture_changer ("menu1_startingshape", "menu1_startingshape_", 10, setup);
		menu_button ("menu1_play", 1.5f, 0.7f);
		menu_button ("menu1_back", 1.5f, 0.7f);
		menu_button ("menu1_register", 1.2f, 0.6f);
		// This makes eight root buttons, from menu1_redleft and menu1_redright through to
		// menu1_startingshaperight.
		foreach (string arrow in new string[] { "red", "yellow", "ends", "startingshape" }) {
			menu_button ("menu1_" + arrow + "left", 0.55f, 0.55f);
			menu_button ("menu1_" + arrow + "right", 0.55f, 0.55f);
		}
		make ("menu1_music_mute", menu_button ("menu1_music", 0.55f, 0.55f));
		make ("menu1_sound_mute", menu_button ("menu1_sound", 0.55f, 0.55f));
		make ("menu1_winnerstarts_check", menu_button ("menu1_winnerstarts", 0.55f, 0.55f));
		make ("menu1_smartpath_check", menu_button ("menu1_smartpath", 0.55f, 0.55f));

		// instructions, credits and registration
		menu_button ("menu2_background", 16f, 10f);
		menu_button ("menu3_background", 16f, 10f);
		menu_button ("menu4_background", 16f, 10f);
		menu_button ("menu4_register", 2f, 0.8f);
		menu_button ("menu4_cancel", 2f, 0.8f);

		// match finished
		GameObject finished = menu_button ("menu5_background", 16f, 10f);
		// Gives seven empty texts named like menu5_text_0_redname, all under the finished panel.
		foreach (string name in new string[] { "0_redname", "1_yellowname", "2_redpoints", "3_yellowpoints", "4_redwins", "5_yellowwins", "6_tie" })
			text ("menu5_text_" + name, finished, "");
		make ("match_finished_red", finished);
		make ("match_finished_yellow", finished);
		menu_button ("menu5_back", 2f, 0.8f);
	}

	/// <summary>
	/// The element is made at the root and gets hud_button_script.
	/// </summary>
	static GameObject hud_element (string name, float width, float height) {
		GameObject element = make (name, null, 0f, 0f, width, height);
		element.AddComponent<hud_button_script> ();
		return element;
	}

	/// <summary>
	/// The same layout serves as the stone template in game_scene and as the two swipe pad stones.
	/// </summary>
	static GameObject stone (string name) {
		GameObject s = make (name, null);
		make ("image_highlight", s);
		make ("image_shadowpivot", s);
		make ("image_red", s);
		make ("image_yellow", s);
		return s;
	}

	/// <summary>
	/// Makes six signs, numbered 0 to 5, per prefix. Each sign moves to layer 0 after make sets
	/// GUI, and its shadow child copies that 0.
	/// </summary>
	static void distance_signs (string name) {
		for (int n = 0; n < 6; n++) {
			TextMesh sign = text (name + n, null, "");
			sign.gameObject.layer = 0;
			// The chain returns the shadow's own GameObject, so the layer assignment applies to
			// the shadow and not to its parent sign.
			text (name + n + "_shadow", sign.gameObject, "").gameObject.AddComponent<distance_sign_shadow_script> ().gameObject.layer = sign.gameObject.layer;
		}
	}

	static void game_scene () {
		GameObject game_functions = new GameObject ("_game_functions");
		// The template stone is removed from the scene, so stone_updater gets an object that only
		// exists through its copies.
		game_functions.AddComponent<stone_updater> ().stone_prefab = Player.prefab (stone ("stone"));
		game_functions.AddComponent<game_functions> ();
		game_functions.AddComponent<bot> ();
		game_functions.AddComponent<stone_math> ();

		// This object is created without make, so its layer keeps the default value 0.
		GameObject main_camera = new GameObject ("Main Camera");
		main_camera.AddComponent<Camera> ();
		main_camera.AddComponent<game_camera_script> ();
		common ();

		// the ice
		distance_signs ("nearest_sign_text_");
		distance_signs ("second_sign_text_");
		new GameObject ("distance_signs").AddComponent<distance_sign_script> ();
		GameObject visualization = new GameObject ("swipe_visualization");
		visualization.AddComponent<LineRenderer> ();
		visualization.AddComponent<swipe_visualization_script> ().material = new Material ();

		// the HUD
		hud_element ("quit_button", 1f, 1f);
		GameObject stones_left = hud_element ("stones_left", 2f, 1f);
		// The red markers sit at y = 0.2 and the yellow ones at y = -0.2, with x values of 0, 0.4,
		// 0.8 and 1.2.
		for (int n = 0; n < 4; n++) {
			make ("stones_left_red_" + n, stones_left, 0.4f * n, 0.2f, 0.3f, 0.3f);
			make ("stones_left_yellow_" + n, stones_left, 0.4f * n, -0.2f, 0.3f, 0.3f);
		}
		make ("next_stone_circle", stones_left);
		stones_left.AddComponent<stones_left_script> ();
		text ("question_text", hud_element ("question_are_you_sure", 6f, 2f), "Are you sure?");
		hud_element ("question_quit_button", 2f, 1f);
		hud_element ("question_back_button", 2f, 1f);
		GameObject round_over = hud_element ("round_over_screen", 6f, 3f);
		for (int n = 0; n < 3; n++)
			text ("round_over_text_" + n, round_over, "");
		round_over.AddComponent<round_over_script> ();
		text ("hud_end_text", hud_element ("hud_end", 1.5f, 0.5f), "");
		foreach (string team in new string[] { "red", "yellow" }) {
			TextMesh points = text ("hud_points_" + team + "_number", hud_element ("hud_points_" + team, 0.5f, 0.5f), "");
			// The shadow text is a child of the number text and starts empty.
			text ("hud_points_" + team + "_shadow", points.gameObject, "").gameObject.AddComponent<copy_text_from_parent> ();
		}
		GameObject bot_element = hud_element ("bot_element", 3f, 1.5f);
		// Bot faces run from 01 to 11, eleven in all, unlike the menu faces, which start at 00.
		for (int n = 1; n <= 11; n++)
			make ("bot_face_" + number (n), bot_element);
		bot_element.AddComponent<bot_face_changer> ();
		make ("bot_thinking_bar", bot_element).AddComponent<bot_thinking_bar_updater> ();
		GameObject arrow = make ("bot_arrow", bot_element);
		make ("bot_arrow_straight", arrow);
		make ("bot_arrow_left", arrow);
		make ("bot_arrow_right", arrow);
		arrow.AddComponent<bot_arrow_script> ();
		make ("game_music_off", hud_element ("game_music_button", 1f, 1f));
		make ("game_sound_off", hud_element ("game_sound_button", 1f, 1f));

		// the swipe pad
		GameObject pad = make ("swipe_pad", null, 0f, -3.2f, 3f, 3f);
		GameObject shade = make ("swipe_pad_shade", pad);
		shade.AddComponent<Renderer> ();
		shade.AddComponent<make_transparent> ();
		// Both UI stones are made at the root, not under the pad.
		stone ("ui_stone_red");
		stone ("ui_stone_yellow");
		pad.AddComponent<swipe_start> ();
	}
}
