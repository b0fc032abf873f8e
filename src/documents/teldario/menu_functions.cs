/*
 * Drives the main menu as a per-frame state machine keyed by submenu. Value 0 is the top level and
 * 1 is the match setup screen. Values 2 and 3 are reached in turn from the top level, 4 is reached
 * from setup, and 5 shows the finished match. Each Update first refreshes the shared screen size,
 * the check-button objects and the bot statistic bars from GAME_STATE. It then acts on
 * clicked_button and CONTROLS.single_click(0) for the current submenu, writing options back into
 * GAME_STATE and starting transitions through screen_fadeout_script. Every scene object is looked
 * up by name once in Start, and GameObject.Find only returns active objects, so they must be
 * active then.
 */
using UnityEngine;

public class menu_functions : MonoBehaviour {

	/// <summary>
	/// Current screen, 0 to 5. Update tests it with separate ifs, so a block that raises it lets
	/// the block for the new value run later in the same frame.
	/// </summary>
	public int submenu;

	/// <summary>
	/// Button code acted on by the next Update and reset to 0 at its end, so each value is handled
	/// in one frame only.
	/// </summary>
	public int clicked_button;

	private AUDIO sounds;
	private GameObject on_button_menu1_winner;
	private GameObject on_button_menu1_smart;

	private GameObject on_button_menu0_music;
	private GameObject on_button_menu0_sound;
	
	private GameObject on_button_menu1_music;
	private GameObject on_button_menu1_sound;

	private GameObject red_bot_statistics;
	private GameObject yellow_bot_statistics;
	private GameObject red_name;
	private GameObject red_acc;
	private GameObject red_tact;
	private GameObject red_diff;
	private GameObject yellow_name;
	private GameObject yellow_acc;
	private GameObject yellow_tact;
	private GameObject yellow_diff;

	/// <summary>
	/// Static so stretch_to_screen can read them. They are first taken at class initialization,
	/// then refreshed at the start of every Update by get_screen_size.
	/// </summary>
	public static float screen_width = Screen.width;
	public static float screen_height = Screen.height;
	/// <summary>
	/// Starts on the top-level submenu with no click pending and caches every object this script
	/// shows, hides or resizes.
	/// </summary>
	void Start () {
		submenu = 0;
		clicked_button = 0;

		on_button_menu0_music = GameObject.Find("menu0_music_mute");
		on_button_menu1_music = GameObject.Find("menu1_music_mute");
		on_button_menu0_sound = GameObject.Find("menu0_sound_mute");
		on_button_menu1_sound = GameObject.Find("menu1_sound_mute");
		on_button_menu1_winner = GameObject.Find("menu1_winnerstarts_check");
		on_button_menu1_smart = GameObject.Find("menu1_smartpath_check");
		// Needs an _AUDIO object carrying an AUDIO component, since GetComponent is called
		// directly on the Find result.
		sounds = GameObject.Find("_AUDIO").GetComponent<AUDIO>();

		red_bot_statistics = GameObject.Find("red_bot_statistics");
		yellow_bot_statistics = GameObject.Find("yellow_bot_statistics");
		red_name = GameObject.Find("red_bot_name");
		red_acc = GameObject.Find("red_accuracy_bar_hider_pivot");
		red_tact = GameObject.Find("red_tactics_bar_hider_pivot");
		red_diff = GameObject.Find("red_difficulty_bar_hider_pivot");
		yellow_name = GameObject.Find("yellow_bot_name");
		yellow_acc = GameObject.Find("yellow_accuracy_bar_hider_pivot");
		yellow_tact = GameObject.Find("yellow_tactics_bar_hider_pivot");
		yellow_diff = GameObject.Find("yellow_difficulty_bar_hider_pivot");
	}

	void get_screen_size() {
		screen_width = Screen.width;
		screen_height = Screen.height;
	}

	/// <summary>
	/// Music and sound objects are shown while their option is off, and the winner-starts and
	/// smart-path objects while their option is on. The menu0 and menu1 copies are set from the
	/// same flag, so they always agree.
	/// </summary>
	void update_checkbuttons() {
		on_button_menu0_music.SetActive(!GAME_STATE.options_music);
		on_button_menu1_music.SetActive(!GAME_STATE.options_music);

		on_button_menu0_sound.SetActive(!GAME_STATE.options_sounds);
		on_button_menu1_sound.SetActive(!GAME_STATE.options_sounds);

		on_button_menu1_winner.SetActive(GAME_STATE.options_winnerstarts);
		on_button_menu1_smart.SetActive(GAME_STATE.options_smartpath);
	}
	
	void Update () {

		get_screen_size();
		update_checkbuttons();

		// Runs every frame whatever the submenu, so names and bars follow options_redplayer and
		// options_yellowplayer as soon as they change.
		update_statistic_bars();

		// The flag is consumed here and cleared at once, so the finished screen is filled, and its
		// sound played, once per raised flag.
		if (GAME_STATE.show_game_finished_screen) {
			submenu = 5;
			GAME_STATE.show_game_finished_screen = false;
			update_gamefinished_screen();
		}
		if (submenu == 0) {
			if (clicked_button == menu_hud_button_script.MENU0_MUSIC) {
				GAME_STATE.set_options_music(!GAME_STATE.options_music, "menu0");
				sounds.play_music();
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);

			}
			if (clicked_button == menu_hud_button_script.MENU0_SOUND) {
				GAME_STATE.options_sounds = !GAME_STATE.options_sounds;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}
			if (clicked_button == menu_hud_button_script.MENU0_PLAY) {
				submenu = 1;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);

			}
			if (clicked_button == menu_hud_button_script.MENU0_INSTRUCTIONS) {
				submenu = 2;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}
			// Quitting only starts the fade; screen_fadeout_script sets GAME_QUITTING once the
			// fade reaches full.
			if (clicked_button == menu_hud_button_script.MENU0_QUIT) {
				screen_fadeout_script.fadeout(screen_fadeout_script.QUITTING_GAME);
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			// On the top level, a true single_click(0) starts the same quit fade as the button,
			// without the click sound.
			if (CONTROLS.single_click(0)) {
				screen_fadeout_script.fadeout(screen_fadeout_script.QUITTING_GAME);
				CONTROLS.taken = 0;
			}
		}
		if (submenu == 1) {
			if (clicked_button == menu_hud_button_script.MENU1_MUSIC) {
				GAME_STATE.set_options_music(!GAME_STATE.options_music, "menu1");
				sounds.play_music();
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);

			}
			if (clicked_button == menu_hud_button_script.MENU1_SOUND) {
				GAME_STATE.options_sounds = !GAME_STATE.options_sounds;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}
			if (clicked_button == menu_hud_button_script.MENU1_BACK) {
				submenu = 0;
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			// The same single_click(0) test backs out of every other submenu: 1, 2, 3 and 5 go to
			// 0, and 4 goes to 1.
			if (CONTROLS.single_click(0)) {
				submenu = 0;
				CONTROLS.taken = 0;
			}

			// Moving to 4 lets the submenu 4 block run this same frame. If options_registered is
			// already true, that block returns straight to 1, so the screen never shows.
			if (clicked_button == menu_hud_button_script.MENU1_REGISTER) {
				submenu = 4;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}
			if (clicked_button == menu_hud_button_script.MENU1_WINNERSTARTS) {
				GAME_STATE.options_winnerstarts = !GAME_STATE.options_winnerstarts;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}
			if (clicked_button == menu_hud_button_script.MENU1_SMARTPATH) {
				GAME_STATE.options_smartpath = !GAME_STATE.options_smartpath;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			// Selector steps change the stored value first. The clamps further down this block
			// pull it back into range in the same frame.
			if (clicked_button == menu_hud_button_script.MENU1_REDLEFT) {
				GAME_STATE.options_redplayer--;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}
			if (clicked_button == menu_hud_button_script.MENU1_REDRIGHT) {
				GAME_STATE.options_redplayer++;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}

			if (clicked_button == menu_hud_button_script.MENU1_YELLOWLEFT) {
				GAME_STATE.options_yellowplayer--;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}
			if (clicked_button == menu_hud_button_script.MENU1_YELLOWRIGHT) {
				GAME_STATE.options_yellowplayer++;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}

			// Rounds move in steps of 2, so the parity of the starting value is kept unless a
			// clamp to ENDS_MIN or ENDS_MAX changes it.
			if (clicked_button == menu_hud_button_script.MENU1_ENDSLEFT) {
				GAME_STATE.options_rounds -= 2;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}
			if (clicked_button == menu_hud_button_script.MENU1_ENDSRIGHT) {
				GAME_STATE.options_rounds += 2;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}
			if (clicked_button == menu_hud_button_script.MENU1_STARTINGSHAPELEFT) {
				GAME_STATE.options_startingshape--;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}
			if (clicked_button == menu_hud_button_script.MENU1_STARTINGSHAPERIGHT) {
				GAME_STATE.options_startingshape++;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_HIGH);
			}

			// Scores and round are reset at once, but the game state only changes when the fade
			// finishes. If a fade is already running, fadeout ignores the request while these
			// resets still happen.
			if (clicked_button == menu_hud_button_script.MENU1_PLAY) {
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
				GAME_STATE.score_red = 0;
				GAME_STATE.score_yellow = 0;
				GAME_STATE.round = 1;
				GAME_STATE.randomize_starter = true;

				screen_fadeout_script.fadeout(screen_fadeout_script.FROM_MENU_TO_GAME);
			}
			
			// Clamps run every frame on submenu 1, not only after a click. For example,
			// options_redplayer 0 with REDLEFT becomes -1 above and is set back to 0 here before
			// the frame ends.
			if (GAME_STATE.options_redplayer < 0) {
				GAME_STATE.options_redplayer = 0;
			}
			if (GAME_STATE.options_redplayer > GAME_STATE.BOT_MAX) {
				GAME_STATE.options_redplayer = GAME_STATE.BOT_MAX;
			}

			if (GAME_STATE.options_yellowplayer < 0) {
				GAME_STATE.options_yellowplayer = 0;
			}
			if (GAME_STATE.options_yellowplayer > GAME_STATE.BOT_MAX) {
				GAME_STATE.options_yellowplayer = GAME_STATE.BOT_MAX;
			}
			if (GAME_STATE.options_rounds > GAME_STATE.ENDS_MAX) {
				GAME_STATE.options_rounds = GAME_STATE.ENDS_MAX;
			}
			if (GAME_STATE.options_rounds < GAME_STATE.ENDS_MIN) {
				GAME_STATE.options_rounds = GAME_STATE.ENDS_MIN;
			}
			if (GAME_STATE.options_startingshape < GAME_STATE.STARTINGSHAPE_MIN) {
				GAME_STATE.options_startingshape = GAME_STATE.STARTINGSHAPE_MIN;
			}
			if (GAME_STATE.options_startingshape > GAME_STATE.STARTINGSHAPE_MAX) {
				GAME_STATE.options_startingshape = GAME_STATE.STARTINGSHAPE_MAX;
			}

		}
		// Reached from MENU0_INSTRUCTIONS. Moving to 3 lets the submenu 3 block run later this
		// frame with the same clicked_button.
		if (submenu == 2) {
			if (clicked_button == menu_hud_button_script.MENU2_BACKGROUND) {
				submenu = 3;
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			if (CONTROLS.single_click(0)) {
				submenu = 0;
				CONTROLS.taken = 0;
			}
		}
		if (submenu == 3) {
			if (clicked_button == menu_hud_button_script.MENU3_BACKGROUND) {
				submenu = 0;
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			if (CONTROLS.single_click(0)) {
				submenu = 0;
				CONTROLS.taken = 0;
			}
		}

		// Leaves at once when options_registered is true, before any button is checked.
		if (submenu == 4) {
			if (GAME_STATE.options_registered) {
				submenu = 1;
			}

			if (clicked_button == menu_hud_button_script.MENU4_CANCEL) {
				submenu = 1;
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);

			}
			if (CONTROLS.single_click(0)) {
				submenu = 1;
				CONTROLS.taken = 0;
			}
			// Returns to setup right after calling register, without waiting for
			// options_registered to change.
			if (clicked_button == menu_hud_button_script.MENU4_REGISTER) {
				android_in_app_purchase.register();
				submenu = 1;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
				
			}
		}

		if (submenu == 5) {
			if (clicked_button == menu_hud_button_script.MENU5_BACK) {
				submenu = 0;
				CONTROLS.taken = 0;
				sounds.play_sound((int)AUDIO.SOUNDS.UI_BUTTON_CLICK);
			}

			if (CONTROLS.single_click(0)) {
				submenu = 0;
				CONTROLS.taken = 0;
			}
		}



		// Clearing here drops a click the current submenu did not match, instead of carrying it
		// into a later frame.
		clicked_button = 0;
	}
	/// <summary>
	/// Statistics groups are shown only for a nonzero player index. Each name and bar below is
	/// updated only while activeInHierarchy is true, which Unity reports as false when the object
	/// or any parent is inactive.
	/// </summary>
	void update_statistic_bars() {
		if (GAME_STATE.options_redplayer == 0) {
			red_bot_statistics.SetActive(false);
		} else {
			red_bot_statistics.SetActive(true);
		}
		if (GAME_STATE.options_yellowplayer == 0) {
			yellow_bot_statistics.SetActive(false);
		} else {
			yellow_bot_statistics.SetActive(true);
		}


		if (red_name.activeInHierarchy) {
			red_name.GetComponent<TextMesh>().text = bot.get_bot_name(GAME_STATE.options_redplayer);
		}
		if (red_acc.activeInHierarchy) {
			var scale = red_acc.transform.localScale;
			// Width shrinks as the stat grows: scale.x = 1 - 0.1 * value, so accuracy 3 gives 0.7
			// and 10 gives 0. The y and z scale keep their values.
			scale.x = 1.0f - 0.10f * bot.get_bot_accuracy(GAME_STATE.options_redplayer);
			red_acc.transform.localScale = scale;
		}
		if (red_tact.activeInHierarchy) {
			var scale = red_tact.transform.localScale;
			scale.x = 1.0f - 0.10f * bot.get_bot_tactics(GAME_STATE.options_redplayer);
			red_tact.transform.localScale = scale;
		}
		if (red_diff.activeInHierarchy) {
			var scale = red_diff.transform.localScale;
			scale.x = 1.0f - 0.10f * bot.get_bot_difficulty(GAME_STATE.options_redplayer);
			red_diff.transform.localScale = scale;
		}

		if (yellow_name.activeInHierarchy) {
			yellow_name.GetComponent<TextMesh>().text = bot.get_bot_name(GAME_STATE.options_yellowplayer);
		}
		if (yellow_acc.activeInHierarchy) {
			var scale = yellow_acc.transform.localScale;
			scale.x = 1.0f - 0.10f * bot.get_bot_accuracy(GAME_STATE.options_yellowplayer);
			yellow_acc.transform.localScale = scale;
		}
		if (yellow_tact.activeInHierarchy) {
			var scale = yellow_tact.transform.localScale;
			scale.x = 1.0f - 0.10f * bot.get_bot_tactics(GAME_STATE.options_yellowplayer);
			yellow_tact.transform.localScale = scale;
		}
		if (yellow_diff.activeInHierarchy) {
			var scale = yellow_diff.transform.localScale;
			scale.x = 1.0f - 0.10f * bot.get_bot_difficulty(GAME_STATE.options_yellowplayer);
			yellow_diff.transform.localScale = scale;
		}
	}

	/// <summary>
	/// Fills the finished-match texts from GAME_STATE. Names and scores are always written, then
	/// one result line is chosen by comparing score_red with score_yellow.
	/// </summary>
	void update_gamefinished_screen() {
		var red_text = GameObject.Find("menu5_text_0_redname").GetComponent<TextMesh>();
		var yellow_text = GameObject.Find("menu5_text_1_yellowname").GetComponent<TextMesh>();
		var red_points = GameObject.Find("menu5_text_2_redpoints").GetComponent<TextMesh>();
		var yellow_points = GameObject.Find("menu5_text_3_yellowpoints").GetComponent<TextMesh>();
		var red_win = GameObject.Find("menu5_text_4_redwins").GetComponent<TextMesh>();
		var yellow_win = GameObject.Find("menu5_text_5_yellowwins").GetComponent<TextMesh>();
		var tie = GameObject.Find("menu5_text_6_tie").GetComponent<TextMesh>();

		var match_finished_red = GameObject.Find("match_finished_red");
		var match_finished_yellow = GameObject.Find("match_finished_yellow");
		match_finished_red.SetActive(false);
		match_finished_yellow.SetActive(false);


		// Result texts are cleared first, so only the lines set below for this outcome remain.
		red_win.text = string.Empty;
		yellow_win.text = string.Empty;
		tie.text = string.Empty;

		red_text.text = bot.get_bot_name(GAME_STATE.options_redplayer);
		yellow_text.text = bot.get_bot_name(GAME_STATE.options_yellowplayer);
		red_points.text = GAME_STATE.score_red.ToString();
		yellow_points.text = GAME_STATE.score_yellow.ToString();

		// A tie plays one ending sound and shows only the tie text; any other result plays the
		// other sound.
		if (GAME_STATE.score_red == GAME_STATE.score_yellow) {
			sounds.play_sound((int)AUDIO.SOUNDS.ENDING_BACKUP_SWITCH_WAR);
			tie.text = "It's a tie!";
		} else {
			sounds.play_sound((int)AUDIO.SOUNDS.ENDING_BACKUP_SWITCH_PEACE);
		}

		// With red ahead, red shows RED WINS!. Index 0 on red against a nonzero yellow turns this
		// into YOU WIN!. Index 0 on yellow against a nonzero red moves the message to yellow as
		// YOU LOSE!. When both or neither index is 0, RED WINS! stays.
		if (GAME_STATE.score_red > GAME_STATE.score_yellow) {
			match_finished_red.SetActive(true);
			red_win.text = "RED WINS!";
			if (GAME_STATE.options_redplayer == 0 && GAME_STATE.options_yellowplayer > 0) {
				red_win.text = "YOU WIN!";
			} 
			if (GAME_STATE.options_yellowplayer == 0 && GAME_STATE.options_redplayer > 0) {
				yellow_win.text = "YOU LOSE!";
				red_win.text = string.Empty;
			}
		}
		// Mirror of the red case. For example, options_redplayer 0 and options_yellowplayer 2 with
		// a score of 3 to 5 clears yellow's text and shows YOU LOSE! on red.
		if (GAME_STATE.score_red < GAME_STATE.score_yellow) {
			yellow_win.text = "YELLOW WINS!";
			match_finished_yellow.SetActive(true);
			if (GAME_STATE.options_redplayer == 0 && GAME_STATE.options_yellowplayer > 0) {
				red_win.text = "YOU LOSE!";
				yellow_win.text = string.Empty;
			} 
			if (GAME_STATE.options_yellowplayer == 0 && GAME_STATE.options_redplayer > 0) {
				yellow_win.text = "YOU WIN!";
			}
		}
	}

}
