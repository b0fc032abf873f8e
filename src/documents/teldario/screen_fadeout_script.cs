/*
 * Fades a full-screen picture to and from black through static state, so any script can start a
 * transition with fadeout and query it with fading_in_or_out. A transition ramps alpha up and, on
 * passing 1, sets the matching GAME_STATE state and switches to FADEIN. FADEIN ramps alpha back
 * down and deactivates the picture. A current_transition of -1 means idle, and each Start begins
 * with a fade-in from full black.
 */
using UnityEngine;

public class screen_fadeout_script : MonoBehaviour {
	const float FADEOUT_LENGTH = 0.4f;
	const float ALPHA_COEFFICIENT = 1.1f;
	static GameObject fadeout_picture;
	/// <summary>
	/// Fade progress. Because the drawn alpha is min(alpha * 1.1, 1), the picture is already opaque
	/// from about 0.91 upward.
	/// </summary>
	static float alpha;
	

	public const int FADEIN = 0;
	
	public const int FROM_GAME_TO_MENU = 1;
	public const int FROM_MENU_TO_GAME = 2;
	public const int ROUND_OVER = 3;

	public const int QUITTING_GAME = 4;
	static int current_transition;

	void Start () {
		fadeout_picture = GameObject.Find("screen_fadeout_picture");
		current_transition = FADEIN;
		alpha = 1.0f;
	}

	void Update () {
		if (current_transition == FROM_GAME_TO_MENU) {
			// Advances by deltaTime / 0.4, so a full fade takes 0.4 s; at 0.02 s per frame that is
			// 0.05 per frame, or 20 frames.
			alpha += Time.deltaTime/FADEOUT_LENGTH;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				current_transition = FADEIN;
				CONTROLS.scene_changes();
				GAME_STATE.set_game_state(GAME_STATE.GAME_MENU,"fadeout finished");
			}
		}

		if (current_transition == FROM_MENU_TO_GAME) {
			alpha += Time.deltaTime/FADEOUT_LENGTH;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				current_transition = FADEIN;
				CONTROLS.scene_changes();
				GAME_STATE.set_game_state(GAME_STATE.GAME_PLACING_BLOCK,"fadeout finished");
			}
		}

		// This check comes after the two menu/game branches, so the frame that finishes one of
		// them also starts the fade-in.
		if (current_transition == FADEIN) {
			alpha -= Time.deltaTime/FADEOUT_LENGTH;
			if (alpha < 0) {
				current_transition = -1;
				fadeout_picture.SetActive(false);
			}
		}
		if (current_transition == ROUND_OVER) {
			alpha += Time.deltaTime/FADEOUT_LENGTH;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				current_transition = FADEIN;
				GAME_STATE.set_game_state(GAME_STATE.GAME_ROUND_OVER, "next round");
			}
		}
		// This state is never left: alpha stays at 1 and set_game_state is called again on every
		// later frame.
		if (current_transition == QUITTING_GAME) {
			alpha += Time.deltaTime/FADEOUT_LENGTH;
			if (alpha > 1.0f) {
				alpha = 1.0f;
				GAME_STATE.set_game_state(GAME_STATE.GAME_QUITTING, "quitting with fade out");
			}
		}

		if (current_transition > -1) {
			var current_color = new Color(0.0f,0.0f,0.0f,Mathf.Min(alpha*ALPHA_COEFFICIENT, 1.0f));
			fadeout_picture.renderer.material.color = current_color;
		}

	}

	/// <summary>
	/// Only accepted while idle. A call during any running fade, including the fade-in after Start,
	/// is ignored.
	/// </summary>
	public static void fadeout(int transition) {
		if (current_transition == -1) {
			current_transition = transition;
			fadeout_picture.SetActive(true);
			alpha = 0.0f;
		}
	}

	public static bool fading_in_or_out() {
		if (current_transition > -1) {
			return true;
		} else {
			return false;
		}
	}
}
