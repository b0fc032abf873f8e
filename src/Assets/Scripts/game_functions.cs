/*
 * Runs the in-game HUD and buttons. It looks up scene objects by name at start, retries the
 * lookups that can fail during the first frames, and every frame writes the end and score text and
 * shows the sound-off and music-off markers. Mouse clicks are hit-tested against each button
 * through the main camera's mouse_on_gui_button. Handled clicks update GAME_STATE flags or
 * options, start a screen fade, and mark the mouse as taken in CONTROLS. A separate
 * CONTROLS.single_click(0) event toggles the quit question and, on a second click, leaves for the
 * menu.
 */
using UnityEngine;

public class game_functions : MonoBehaviour {
	
	Transform quit_button;
	Transform question_quit_button;
	Transform question_back_button;
	Transform round_over_button;
	game_camera_script camera;
	GameObject hudtext_end;
	GameObject hudtext_score_red;
	GameObject hudtext_score_yellow;
	Transform game_music_button;
	Transform game_sound_button;
	Transform game_music_off;
	Transform game_sound_off;
	AUDIO sounds;
	
	/// <summary>
	/// Counts frames so the lookup retries below stop after the ninth frame.
	/// </summary>
	int frame_counter;
	
	// Use this for initialization
	void Start () {
		find_quit_button ();		
		find_question_quit_button ();	
		find_question_back_button ();	
		find_round_over_button ();	
		find_camera ();
		find_hudtext_end ();
		find_hudtext_score_red ();
		find_hudtext_score_yellow ();
		find_game_music_button ();
		find_game_sound_button ();
		find_game_music_off ();
		find_game_sound_off ();
		// Needs "_AUDIO" at start; unlike the buttons, this lookup is never retried.
		sounds = GameObject.Find ("_AUDIO").GetComponent<AUDIO>();
	}
	
	void find_quit_button () {
		quit_button = GameObject.Find("quit_button")?.transform;
	}

	void find_question_quit_button () {
		question_quit_button = GameObject.Find("question_quit_button")?.transform;
	}

	void find_question_back_button () {
		question_back_button = GameObject.Find("question_back_button")?.transform;
	}
	
	void find_round_over_button () {
		round_over_button = GameObject.Find("round_over_screen")?.transform;
	}
	
	void find_camera () {
		camera = GameObject.Find("Main Camera")?.GetComponent<game_camera_script>();
	}

	void find_hudtext_end () {
		hudtext_end = GameObject.Find("hud_end_text");
	}

	void find_hudtext_score_red () {
		hudtext_score_red = GameObject.Find("hud_points_red_number");
	}

	void find_hudtext_score_yellow () {
		hudtext_score_yellow = GameObject.Find("hud_points_yellow_number");
	}
	
	void find_game_music_button () {
		game_music_button = GameObject.Find("game_music_button")?.transform;
	}

	void find_game_sound_button () {
		game_sound_button = GameObject.Find("game_sound_button")?.transform;
	}

	void find_game_music_off () {
		game_music_off = GameObject.Find("game_music_off")?.transform;
	}

	void find_game_sound_off () {
		game_sound_off = GameObject.Find("game_sound_off")?.transform;
	}

	// Update is called once per frame
	void Update () {
		frame_counter++;

		// sometimes the gameobjects are not yet found at start()
		if (frame_counter < 10) {
			// Only these objects are looked up again; the HUD text objects and sounds are found
			// just once, at start.
			if (!question_quit_button)
				find_question_quit_button ();
			if (!question_back_button)
				find_question_back_button ();
			if (!quit_button)
				find_quit_button ();
			if (!round_over_button)
				find_round_over_button ();
			if (!camera)
				find_camera();
			if (!game_music_button)
				find_game_music_button();
			if (!game_sound_button)
				find_game_sound_button();
			if (!game_music_off)
				find_game_music_off();
			if (!game_sound_off)
				find_game_sound_off();
		}

		// Rewritten every frame from GAME_STATE, so the HUD follows changes made anywhere.
		hudtext_end.GetComponent<TextMesh>().text = "End " + GAME_STATE.round + "/" + GAME_STATE.options_rounds;
		hudtext_score_red.GetComponent<TextMesh>().text = GAME_STATE.score_red + "";
		hudtext_score_yellow.GetComponent<TextMesh>().text = GAME_STATE.score_yellow + "";
		// A marker is shown when its option is off.
		game_music_off.gameObject.SetActive(!GAME_STATE.options_music);
		game_sound_off.gameObject.SetActive(!GAME_STATE.options_sounds);
		
		// Each button is tested independently, so a click over overlapping buttons triggers every
		// matching action in this order.
		if (CONTROLS.mouse_single_click(0)) {
				// Asking to quit only raises the question flag; the quit and back buttons then
				// confirm or cancel it.
				if (camera.mouse_on_gui_button (quit_button)) {
					sounds.play_sound(AUDIO.S_CLICK);
					GAME_STATE.quit_game_question = true;
					CONTROLS.mouse_set_taken(0);
				}
				if (camera.mouse_on_gui_button (question_back_button)) {
					sounds.play_sound(AUDIO.S_CLICK);
					GAME_STATE.quit_game_question = false;
					CONTROLS.mouse_set_taken(0);
				}
				if (camera.mouse_on_gui_button (question_quit_button)) {
					sounds.play_sound(AUDIO.S_CLICK);
					GAME_STATE.quit_game_question = false;
					screen_fadeout_script.fadeout(screen_fadeout_script.FROM_GAME_TO_MENU);
					CONTROLS.mouse_set_taken(0);
				}
	
			// Clears any pending quit question before fading to the round-over transition.
			if (camera.mouse_on_gui_button (round_over_button)) {
				sounds.play_sound(AUDIO.S_CLICK);
				GAME_STATE.quit_game_question = false;
				screen_fadeout_script.fadeout(screen_fadeout_script.ROUND_OVER);
				CONTROLS.mouse_set_taken(0);
			}
	
			if (camera.mouse_on_gui_button (game_music_button)) {
				sounds.play_sound(AUDIO.S_CLICK);
				// Music state changes through GAME_STATE.set_options_music before play_music is
				// called; sounds are toggled directly on the field.
				GAME_STATE.set_options_music (!GAME_STATE.options_music, "menu0");
				sounds.play_music();
				CONTROLS.mouse_set_taken(0);
			}
			if (camera.mouse_on_gui_button (game_sound_button)) {
				sounds.play_sound(AUDIO.S_CLICK);
				GAME_STATE.options_sounds = ! GAME_STATE.options_sounds;
				CONTROLS.mouse_set_taken(0);
			}
		}
		
		// Toggle for quitting: the first event raises the question, and a second event while it is
		// raised confirms and fades to the menu.
		if (CONTROLS.single_click(0)) {
			CONTROLS.taken=0;
			
			// CONTROLS.taken is cleared before this check, and the mouse is marked taken only on
			// confirmation.
			if (GAME_STATE.quit_game_question) {
				GAME_STATE.quit_game_question = false;
				screen_fadeout_script.fadeout(screen_fadeout_script.FROM_GAME_TO_MENU);
				CONTROLS.mouse_set_taken(0);
			}

			else {
				GAME_STATE.quit_game_question = true;
			}
		}
	}
}
