/*
 * Slides HUD elements between an on-screen anchor and an off-screen hidden spot. Start picks each
 * element's layout from its object name. Update decides from game state whether the element should
 * show and moves hide_timer toward 0 (shown) or 1 (hidden). update_button_screen_position then
 * eases between the two spots and converts the result to world units, using the GUI camera's
 * orthographic size and the screen aspect from game_camera_script.
 */
using UnityEngine;

public class hud_button_script : MonoBehaviour {

	/// <summary>
	/// A full slide takes 0.3 s, since hide_timer moves by deltaTime / HIDE_TIME each frame.
	/// </summary>
	private const float HIDE_TIME = 0.3f; // seconds

	/// <summary>
	/// These codes are set in Start from the object name; a name that matches none leaves 0, so no
	/// hide rule applies and the element stays shown.
	/// </summary>
	private const int QUIT_BUTTON = 1;
	private const int STONES_LEFT = 2;
	private const int QUESTION_ARE_YOU_SURE = 3;
	private const int QUESTION_QUIT_BUTTON = 4;
	private const int QUESTION_BACK_BUTTON = 5;
	private const int ROUND_OVER_SCREEN = 6;
	private const int HUD_END = 7;
	private const int HUD_POINTS_RED = 8;
	private const int HUD_POINTS_YELLOW = 9;
	private const int BOT_ELEMENT = 10;
	private const int GAME_MUSIC_BUTTON = 11;
	private const int GAME_SOUND_BUTTON = 12;

	private float position_z;

	private GameObject gui_camera;
	private float screen_width;
	private float screen_height;

	/// <summary>
	/// The anchor and hidden spot use -1..1 screen units, with (-1, -1) at bottom-left; a pivot x
	/// of -1 shifts the element right by half its width, so its left edge meets the anchor.
	/// </summary>
	private Vector2 button_position = new Vector2(0f, 0f);
	private Vector2 button_pivot = new Vector2(0f, 0f);
	public Vector2 button_offset = new Vector2(0f, 0f);
	public Vector2 hide = new Vector2(0f, 0f);

	private int this_button_index;
	/// <summary>
	/// 0 means fully shown and 1 fully hidden; starting at 1 makes each element slide in.
	/// </summary>
	private float hide_timer = 1f;

	void Start () {
		if (transform.name == "quit_button") {
			this_button_index = QUIT_BUTTON;
			button_position = new Vector2(-1f, -1f);
			button_pivot = new Vector2(-1f, -1f);
			button_offset = new Vector2(0.2f, 0.2f);
			hide = new Vector2(-1.7f, -1f);
		}
		if (transform.name == "stones_left") {
			this_button_index = STONES_LEFT;
			button_position = new Vector2(1f, 1f);
			button_pivot = new Vector2(1f, 1f);
			button_offset = new Vector2(-0.2f, -0.2f);
			hide = new Vector2(1f, 1.1f);
		}
		// No button_offset is set here, so the value from the Inspector stays.
		if (transform.name == "question_are_you_sure") {
			this_button_index = QUESTION_ARE_YOU_SURE;
			button_position = new Vector2(0f, 0.1f);
			button_pivot = new Vector2(0f, -1f);
			hide = new Vector2(0f, 1.1f);
		}
		if (transform.name == "question_quit_button") {
			this_button_index = QUESTION_QUIT_BUTTON;
			button_position = new Vector2(0f, 0f);
			button_pivot = new Vector2(1f, 1f);
			button_offset = new Vector2(-0.6f, 0f);
			hide = new Vector2(-1.1f, 0f);
		}
		if (transform.name == "question_back_button") {
			this_button_index = QUESTION_BACK_BUTTON;
			button_position = new Vector2(0f, 0f);
			button_pivot = new Vector2(-1f, 1f);
			button_offset = new Vector2(0.6f, 0f);
			hide = new Vector2(1.1f, 0f);
		}
		if (transform.name == "round_over_screen") {
			this_button_index = ROUND_OVER_SCREEN;
			button_position = new Vector2(0f, -0.26f);
			button_pivot = new Vector2(0f, 0f);
			button_offset = new Vector2(0f, 0f);
			hide = new Vector2(0f, -2.2f);
		}
		if (transform.name == "hud_end") {
			this_button_index = HUD_END;
			button_position = new Vector2(1f, -1f);
			button_pivot = new Vector2(1f, -1f);
			button_offset = new Vector2(0.2f, 0.93f);
			hide = new Vector2(1.5f, -1f);
		}
		if (transform.name == "hud_points_red") {
			this_button_index = HUD_POINTS_RED;
			button_position = new Vector2(1f, -1f);
			button_pivot = new Vector2(1f, -1f);
			button_offset = new Vector2(-0.05f, 0.56f);
			hide = new Vector2(1.5f, -1f);
		}
		if (transform.name == "hud_points_yellow") {
			this_button_index = HUD_POINTS_YELLOW;
			button_position = new Vector2(1f, -1f);
			button_pivot = new Vector2(1f, -1f);
			button_offset = new Vector2(-0.05f, -0.05f);
			hide = new Vector2(1.5f, -1f);
		}
		if (transform.name == "bot_element") {
			this_button_index = BOT_ELEMENT;
			button_position = new Vector2(0f, -1f);
			button_pivot = new Vector2(0f, -1f);
			button_offset = new Vector2(0f, 0.1f);
			hide = new Vector2(0f, -3f);
		}
		if (transform.name == "game_music_button") {
			this_button_index = GAME_MUSIC_BUTTON;
			button_position = new Vector2(-1f, -1f);
			button_pivot = new Vector2(-1f, -1f);
			button_offset = new Vector2(0.2f, 1.9f);
			hide = new Vector2(-1.7f, -1f);
		}
		if (transform.name == "game_sound_button") {
			this_button_index = GAME_SOUND_BUTTON;
			button_position = new Vector2(-1f, -1f);
			button_pivot = new Vector2(-1f, -1f);
			button_offset = new Vector2(0.2f, 0.6f);
			hide = new Vector2(-1.7f, -1f);
		}

		position_z = transform.position.z;
	}

	void find_gui_camera () {
		gui_camera = GameObject.Find("GUI Camera");
	}

	void get_screen_size () {
		screen_width = game_camera_script.screen_width;
		screen_height = game_camera_script.screen_height;
	}

	void Update () {
		if (!gui_camera) find_gui_camera();

		// 1 moves toward shown and -1 toward hidden; stones_left, hud_end and both point displays
		// have no rule and always show.
		float timer_base = 1f;

		if (this_button_index == QUIT_BUTTON) {
			// The quit button hides while the quit question, the score screen or a screen fade is
			// active.
			if (GAME_STATE.quit_game_question || GAME_STATE.state(GAME_STATE.SHOW_SCORE) || screen_fadeout_script.fading_in_or_out()) {
				timer_base = -1f;
			}
		}
		if (this_button_index == QUESTION_ARE_YOU_SURE) {
			if (GAME_STATE.quit_game_question == false) {
				timer_base = -1f;
			}
		}
		if (this_button_index == QUESTION_QUIT_BUTTON) {
			if (GAME_STATE.quit_game_question == false) {
				timer_base = -1f;
			}
		}
		if (this_button_index == QUESTION_BACK_BUTTON) {
			if (GAME_STATE.quit_game_question == false) {
				timer_base = -1f;
			}
		}
		if (this_button_index == ROUND_OVER_SCREEN) {
			if (GAME_STATE.state(GAME_STATE.SHOW_SCORE) == false || GAME_STATE.quit_game_question == true) {
				timer_base = -1f;
			}
		}
		if (this_button_index == BOT_ELEMENT) {
			if (bot.making_move == false) {
				timer_base = -1f;
			}
		}
		// The music and sound buttons show only while the quit question is open.
		if (this_button_index == GAME_MUSIC_BUTTON) {
			if (GAME_STATE.quit_game_question == false) {
				timer_base = -1f;
			}
		}
		if (this_button_index == GAME_SOUND_BUTTON) {
			if (GAME_STATE.quit_game_question == false) {
				timer_base = -1f;
			}
		}

		// At 60 fps the step is about 0.0167 / 0.3 ≈ 0.056, so a full slide takes about 18 frames;
		// the clamps keep the timer within 0..1.
		hide_timer -= timer_base * Time.deltaTime / HIDE_TIME;
		if (hide_timer < 0f) hide_timer = 0f;
		if (hide_timer > 1f) hide_timer = 1f;
		
		get_screen_size();
		update_button_screen_position();
	}

	void update_button_screen_position () {
		// Eases hide_timer into 0..1: it maps the timer to about -1.57..1.57, takes a signed
		// square root of the sine, then rescales; e.g. 0.75 gives 0.785, sine 0.707, root 0.841,
		// result 0.92.
		float timer = 3.14f * (hide_timer - 0.5f);
		if (timer >= 0f) timer = Mathf.Pow (Mathf.Sin(timer), 0.5f);
		else timer = -Mathf.Pow (-Mathf.Sin(timer), 0.5f);
		timer = (timer + 1f) * 0.5f;
		
		float camera_size = gui_camera.camera.orthographicSize;

		// x blends the anchor and hidden spot, scales the result by aspect times orthographic size
		// into world units, then applies pivot and offset; e.g. anchor -1, 16:9, size 5, scale 1,
		// pivot -1 and offset 0.2 give -8.89 + 0.5 + 0.2 = -8.19.
		float x = 
			(button_position.x * (1f - timer) + hide.x * timer) * (screen_width / screen_height) * camera_size +
			-0.5f * transform.localScale.x * button_pivot.x + button_offset.x;

		// y uses only the orthographic size, which is half the visible height.
		float y =
			(button_position.y * (1f - timer) + hide.y * timer) * camera_size +
			-0.5f * transform.localScale.y * button_pivot.y + button_offset.y;

		transform.position = new Vector3(x, y, position_z);
	}
}
