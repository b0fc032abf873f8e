/*
 * Holds the game's state as static fields: the current state number, the time spent in it, the
 * menu options and the match score. Scripts test the state with state and change it with
 * set_game_state. That method logs each change, resets the timer and, for the menu, round and quit
 * states, loads a scene or quits. Update advances the timed states.
 */
using UnityEngine;

public class GAME_STATE : MonoBehaviour {

	// states: the values are the numbers that the scripts compare with
	public const int GAME_MENU = 0;
	public const int GAME_PLACING_BLOCK = 1;
	public const int GAME_ROUND_OVER = 2;
	public const int GAME_QUITTING = 3;
	public const int CAMERA_TRANSLATION = 4;
	public const int STARTSWIPE = 5;
	public const int WAIT = 6;
	public const int PLAYER_THROWING = 7;
	public const int PHYSICS = 8;
	public const int GAME_OVER = 9;
	public const int SHOW_SCORE = 10;
	public const int ROUND_OVER = 11;
	public const int PREVIEWING_TRACK = 12;
	public const int QUIT_QUESTION = 13;

	// limits of the options, as many as the menus have pictures
	public const int BOT_MAX = 11;
	public const int ENDS_MIN = 2;
	public const int ENDS_MAX = 10;
	public const int STARTINGSHAPE_MIN = 0;
	public const int STARTINGSHAPE_MAX = 9;

	const float WAIT_TIME = 1.0f;
	const float CAMERA_TRANSLATION_TIME = 1.5f;

	static int game_state = GAME_MENU;
	static float state_timer;

	public static int options_redplayer = 0;
	public static int options_yellowplayer = 1;
	public static bool options_music = true;
	public static bool options_sounds = true;
	public static int options_rounds = 4;
	public static int options_startingshape = 0;
	public static bool options_winnerstarts;
	public static bool options_smartpath;
	public static bool options_registered;

	public static int score_red;
	public static int score_yellow;
	public static int round;
	public static int current_starter;
	public static bool randomize_starter;
	public static bool quit_game_question;
	public static bool show_game_finished_screen;

	public static bool state (int s) {
		return game_state == s;
	}

	public static bool red_starts () {
		return current_starter == 0;
	}

	public static void set_options_music (bool music, string reason) {
		DEBUGGER.print ("music " + music + ": " + reason);
		options_music = music;
	}

	/// <summary>
	/// Requesting GAME_PLACING_BLOCK loads game_scene and then replaces the state with
	/// CAMERA_TRANSLATION, so state(GAME_PLACING_BLOCK) is never true afterwards.
	/// </summary>
	public static void set_game_state (int new_state, string reason) {
		DEBUGGER.print ("game state " + game_state + " -> " + new_state + ": " + reason);
		game_state = new_state;
		state_timer = 0;

		if (new_state == GAME_MENU) {
			Application.LoadLevel ("menu_scene");
		}
		if (new_state == GAME_PLACING_BLOCK) {
			if (randomize_starter)
				current_starter = Random.Range (0, 2);
			Application.LoadLevel ("game_scene");
			game_state = CAMERA_TRANSLATION;
		}
		// With options_rounds = 4, rounds 1 to 3 advance to the next round. At round 4 the flag
		// for the finished screen is set and the recursive call switches to GAME_MENU.
		if (new_state == GAME_ROUND_OVER) {
			if (round < options_rounds) {
				round++;
				Application.LoadLevel ("game_scene");
				game_state = CAMERA_TRANSLATION;
			} else {
				show_game_finished_screen = true;
				set_game_state (GAME_MENU, "match over");
			}
		}
		if (new_state == GAME_QUITTING) {
			Application.Quit ();
		}
	}

	/// <summary>
	/// The timer is increased after the checks, so a state set in this Update starts the next frame
	/// with one delta already counted. For example, at 0.02 per frame, WAIT needs its timer above
	/// 1.0, which takes about 51 frames. PLAYER_THROWING moves on in the very next frame that has a
	/// positive delta.
	/// </summary>
	void Update () {
		if (state (PLAYER_THROWING) && state_timer > 0)
			set_game_state (PHYSICS, "stone thrown");
		if (state (WAIT) && state_timer > WAIT_TIME)
			set_game_state (CAMERA_TRANSLATION, "next stone");
		if ((state (CAMERA_TRANSLATION) || state (ROUND_OVER)) && state_timer > CAMERA_TRANSLATION_TIME)
			set_game_state (STARTSWIPE, "camera over the house");
		state_timer += Time.deltaTime;
	}
}
