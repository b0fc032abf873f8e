/*
 * Positions one menu element chosen by its object name and slides it between an on-screen layout
 * and an off-screen hide spot, depending on which submenu the menu_functions object reports. It
 * also turns a mouse press and release over the element into a button number stored in that
 * object's clicked_button. Start fixes the layout vectors and button number once. Every Update
 * then moves hide_timer toward 0 (shown) or 1 (hidden), runs click handling for positive button
 * numbers, and places the object from the eased timer. Placement and the hit test both need the
 * GUI camera's orthographic size and the shared screen size, so those are looked up again whenever
 * missing.
 */
using UnityEngine;

public class menu_hud_button_script : MonoBehaviour {

	/// <summary>
	/// Z is captured in Start and reused on every placement, so sliding only ever changes x and y.
	/// </summary>
	float position_z;
	
	float w1;
	float h1;
	GameObject gui_camera;
	/// <summary>
	/// Found on the object named menu_background; its submenu decides whether this element slides
	/// in, and its clicked_button receives this button's number on release.
	/// </summary>
	menu_functions menu;
	float screen_width;
	float screen_height;
	/// <summary>
	/// True from a click that began on this button until the release, or until the pointer leaves
	/// the button.
	/// </summary>
	bool mouse_pressed;
	int mouse_pressed_value;
	GameObject highlight_1;
	GameObject highlight_2;
	/// <summary>
	/// Zero when idle; a positive value counts the seconds of the release flash shown by
	/// highlight_2, and it keeps a hidden arrow on screen until that flash ends.
	/// </summary>
	float highlight_timer;
	/// <summary>
	/// Stays 0 for an object whose name matches none of the cases in Start; such an object keeps
	/// the zero vectors and never takes clicks.
	/// </summary>
	int this_button_number;
	/// <summary>
	/// Shown position in units of the camera's orthographic size, with x further scaled by the
	/// aspect ratio, so ±1 reaches the view edges for a camera centred on the world origin.
	/// </summary>
	Vector2 button_position = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Multiplied by half the object's scale and subtracted, so a pivot of -1 on y raises the
	/// object by half its height and puts its bottom edge on button_position.
	/// </summary>
	Vector2 button_pivot = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// World-unit shift added after the scaling, so it does not change with screen size or camera
	/// zoom.
	/// </summary>
	Vector2 button_offset = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Off-screen target in the same units as button_position; the object moves along the straight
	/// line between the two.
	/// </summary>
	Vector2 hide = new Vector2(0.0f, 0.0f);
	/// <summary>
	/// Starts at 1, the fully hidden end, so each element begins at its hide spot and slides in
	/// once its submenu is active.
	/// </summary>
	float hide_timer = 1.0f;
	/// <summary>
	/// Seconds for a full slide between hidden and shown.
	/// </summary>
	const float HIDE_TIME = 0.5f; // 0.5f;
	/// <summary>
	/// Seconds the release flash stays visible.
	/// </summary>
	const float HIGHLIGHT_TIME = 0.17f; // 0.17f;

	/// <summary>
	/// These numbers are written to menu.clicked_button; only positive ones take clicks, so the
	/// negative background numbers ignore the mouse, while the menu2 and menu3 backgrounds have
	/// positive numbers and do react.
	/// </summary>
	public static int MENU0_PLAY = 1;
	public static int MENU0_INSTRUCTIONS = 2;
	public static int MENU0_QUIT = 3;
	public static int MENU0_MUSIC = 4;
	public static int MENU0_SOUND = 5;
	public static int MENU1_PLAY = 6;
	public static int MENU1_BACK = 7;
	public static int MENU1_REDLEFT = 8;
	public static int MENU1_REDRIGHT = 9;
	public static int MENU1_YELLOWLEFT = 10;
	public static int MENU1_YELLOWRIGHT = 11;
	public static int MENU1_ENDSLEFT = 12;
	public static int MENU1_ENDSRIGHT = 13;
	public static int MENU1_STARTINGSHAPELEFT = 14;
	public static int MENU1_STARTINGSHAPERIGHT = 15;
	public static int MENU1_MUSIC = 16;
	public static int MENU1_SOUND = 17;
	public static int MENU1_REGISTER = 18;
	public static int MENU1_WINNERSTARTS = 19;
	public static int MENU1_SMARTPATH = 20;
	public static int MENU1_BACKGROUND = -1;
	public static int MENU2_BACKGROUND = 21;
	public static int MENU3_BACKGROUND = 22;
	public static int MENU4_BACKGROUND = -2;
	public static int MENU4_REGISTER = 23;
	public static int MENU4_CANCEL = 24;
	public static int MENU5_BACKGROUND = -3;
	public static int MENU5_BACK = 25;

	/// <summary>
	/// Every element needs child objects named highlight_1 and highlight_2, because they are looked
	/// up without any name check.
	/// </summary>
	void Start () {
	
		// Set variables
		this_button_number = 0;

		// Main Menu
		if (transform.name == "menu0_play") {
			// Example: when shown, y of -1 times the orthographic size puts the pivot at the
			// bottom of the view, the pivot lifts the button by half its height, and the 2.55
			// offset stacks it above instructions at 1.4 and quit at 0.25.
			button_position = new Vector2(0.0f, -1.0f);
			button_pivot = new Vector2(0.0f, -1.0f);
			button_offset = new Vector2(0.0f, 2.55f);
			hide = new Vector2(-1.7f, -1.0f);
			this_button_number = MENU0_PLAY;
		}
		if (transform.name == "menu0_instructions") {
			button_position = new Vector2(0.0f, -1.0f);
			button_pivot = new Vector2(0.0f, -1.0f);
			button_offset = new Vector2(0.0f, 1.4f);
			hide = new Vector2(-2.5f, -1.0f);
			this_button_number = MENU0_INSTRUCTIONS;
		}
		if (transform.name == "menu0_quit") {
			button_position = new Vector2(0.0f, -1.0f);
			button_pivot = new Vector2(0.0f, -1.0f);
			button_offset = new Vector2(0.0f, 0.25f);
			hide = new Vector2(-3.5f, -1.0f);
			this_button_number = MENU0_QUIT;
		}
		if (transform.name == "menu0_music") {
			button_position = new Vector2(+0.8f, -0.8f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.8f);
			hide = new Vector2(3.5f, -0.8f);
			this_button_number = MENU0_MUSIC;
		}
		if (transform.name == "menu0_sound") {
			button_position = new Vector2(+0.8f, -0.8f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, -0.2f);
			hide = new Vector2(1.5f, -0.8f);
			this_button_number = MENU0_SOUND;
		}

		// Second Menu
		if (transform.name == "menu1_background") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.0f);
			hide = new Vector2(0.0f, -2.0f);
			this_button_number = MENU1_BACKGROUND;
		}
		Transform menu1_background = GameObject.Find("menu1_background").transform;
		if (transform.name == "menu1_play") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.57f, -4.1f);
			hide = new Vector2(-2.0f, +0.0f);
			this_button_number = MENU1_PLAY;
		}
		if (transform.name == "menu1_back") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-1.6f, -4.1f);
			hide = new Vector2(+2.0f, -1.0f);
			this_button_number = MENU1_BACK;
		}
		if (transform.name == "menu1_register") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-0.5015f, -3.18f);
			hide = new Vector2(0.2f, -2.0f);
			this_button_number = MENU1_REGISTER;
		}
		if (transform.name == "menu1_redleft") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-2.198f, +3.22f);
			hide = new Vector2(-2.0f, -3.0f);
			this_button_number = MENU1_REDLEFT;
		}
		if (transform.name == "menu1_redright") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.69f, +3.22f);
			hide = new Vector2(+2.0f, -1.5f);
			this_button_number = MENU1_REDRIGHT;
		}
		if (transform.name == "menu1_yellowleft") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-2.198f, +1.03f);
			hide = new Vector2(-2.0f, -1.9f);
			this_button_number = MENU1_YELLOWLEFT;
		}
		if (transform.name == "menu1_yellowright") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.69f, +1.03f);
			hide = new Vector2(+2.0f, -0.5f);
			this_button_number = MENU1_YELLOWRIGHT;
		}
		if (transform.name == "menu1_endsleft") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-2.198f, -0.97f);
			hide = new Vector2(-2.0f, -0.7f);
			this_button_number = MENU1_ENDSLEFT;
		}
		if (transform.name == "menu1_endsright") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-0.69f, -0.97f);
			hide = new Vector2(+2.0f, -1.8f);
			this_button_number = MENU1_ENDSRIGHT;
		}
		if (transform.name == "menu1_startingshapeleft") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.27f, -0.97f);
			hide = new Vector2(-2.0f, -1.5f);
			this_button_number = MENU1_STARTINGSHAPELEFT;
		}
		if (transform.name == "menu1_startingshaperight") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(2.28f, -0.97f);
			hide = new Vector2(+2.0f, -1.0f);
			this_button_number = MENU1_STARTINGSHAPERIGHT;
		}
		if (transform.name == "menu1_music") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.00f, 0.00f);
			button_offset = new Vector2(2.20f, -3.16f);
			hide = new Vector2(+0.2f * w1, -2.0f);
			this_button_number = MENU1_MUSIC;
		}
		if (transform.name == "menu1_sound") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.00f, 0.00f);
			button_offset = new Vector2(2.20f, -4.09f);
			hide = new Vector2(+0.2f * w1, -2.0f);
			this_button_number = MENU1_SOUND;
		}
		if (transform.name == "menu1_winnerstarts") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-2.22f, -1.82f);
			hide = new Vector2(+0.2f * w1, -2.0f);
			this_button_number = MENU1_WINNERSTARTS;
		}
		if (transform.name == "menu1_smartpath") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-2.22f, -2.45f);
			hide = new Vector2(+0.2f * w1, -2.0f);
			this_button_number = MENU1_SMARTPATH;
		}

		// Third Menu
		if (transform.name == "menu2_background") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.0f);
			hide = new Vector2(-2.4f, 0.0f);
			this_button_number = MENU2_BACKGROUND;
		}

		// Fourth Menu
		if (transform.name == "menu3_background") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.0f);
			hide = new Vector2(2.4f, 0.0f);
			this_button_number = MENU3_BACKGROUND;
		}

		// Registration Menu
		if (transform.name == "menu4_background") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.0f);
			hide = new Vector2(0.0f, 2.0f);
			this_button_number = MENU4_BACKGROUND;
		}
		if (transform.name == "menu4_register") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(-1.3f, -3.9f);
			hide = new Vector2(0.0f, 2.0f);
			this_button_number = MENU4_REGISTER;
		}
		if (transform.name == "menu4_cancel") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(1.3f, -3.9f);
			hide = new Vector2(0.0f, 2.0f);
			this_button_number = MENU4_CANCEL;
		}

		// Instructions menu
		if (transform.name == "menu5_background") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(0.0f, 0.0f);
			hide = new Vector2(0.0f, -2.3f);
			this_button_number = MENU5_BACKGROUND;
		}
		if (transform.name == "menu5_back") {
			button_position = new Vector2(0.0f, 0.0f);
			button_pivot = new Vector2(0.0f, 0.0f);
			button_offset = new Vector2(1.2f, -3.9f);
			hide = new Vector2(0.0f, -2.0f);
			this_button_number = MENU5_BACK;
		}

		// Create highlight objects
		highlight_1 = gameObject.transform.FindChild("highlight_1").gameObject;
		highlight_2 = gameObject.transform.FindChild("highlight_2").gameObject;
		// Both highlights are shifted 2 units along -z from where they sit under the button, then
		// hidden until a press.
		highlight_1.transform.position += new Vector3(0.0f, 0.0f, -2.0f);
		highlight_2.transform.position += new Vector3(0.0f, 0.0f, -2.0f);
		highlight_1.SetActive(false);
		highlight_2.SetActive(false);
		highlight_timer = 0.0f;

		// Mouse clicks
		mouse_pressed = false;
		mouse_pressed_value = 0;

		// Position
		position_z = transform.position.z;

		// Find camera, menu
		find_gui_camera();
		find_menu();
		
		// Get screen size
		get_screen_size ();
	}

	void find_gui_camera() {
		gui_camera = GameObject.Find("GUI Camera");
	}

	void find_menu() {
		menu = GameObject.Find("menu_background").GetComponent<menu_functions>();
	}

	void get_screen_size () {
		// Copied every frame from static values on menu_functions, so a resolution change reaches
		// both the placement and the hit test.
		screen_width = menu_functions.screen_width;
		screen_height = menu_functions.screen_height;
	}

	void Update () {

		// Looked up again whenever missing, for example when the named objects did not yet exist
		// at Start.
		if (!gui_camera) {
			find_gui_camera();
		}
		if (!menu) {
			find_menu ();
		}
		
		get_screen_size ();

		// Make sure the button isn't hidden
		bool hide_object = false;

		// Menu 0 - the load menu
		float hide_dir = -1.0f;
		// hide_dir stays -1 (slide out) unless the element belongs to the current submenu, where
		// +1 slides it in; hide_object instead removes an arrow at once when its option sits at a
		// limit.
		if (this_button_number == MENU0_PLAY || this_button_number == MENU0_INSTRUCTIONS || this_button_number == MENU0_QUIT || this_button_number == MENU0_MUSIC || this_button_number == MENU0_SOUND) {
			if (menu.submenu == 0) {
				hide_dir = +1.0f;
			}
		}

		
		// Menu 1 - the start game menu
		if (this_button_number == MENU1_BACKGROUND || this_button_number == MENU1_PLAY || this_button_number == MENU1_BACK || this_button_number == MENU1_MUSIC || this_button_number == MENU1_SOUND || this_button_number == MENU1_WINNERSTARTS || this_button_number == MENU1_SMARTPATH) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
		}
		if (this_button_number == MENU1_REDLEFT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			// The left arrow vanishes at the lowest value and the right arrow at
			// GAME_STATE.BOT_MAX, so only arrows that can still change the value are shown.
			if (GAME_STATE.options_redplayer == 0) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_REDRIGHT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_redplayer == GAME_STATE.BOT_MAX) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_YELLOWLEFT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_yellowplayer == 0) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_YELLOWRIGHT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_yellowplayer == GAME_STATE.BOT_MAX) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_ENDSLEFT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_rounds == GAME_STATE.ENDS_MIN) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_ENDSRIGHT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_rounds == GAME_STATE.ENDS_MAX) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_STARTINGSHAPELEFT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_startingshape == GAME_STATE.STARTINGSHAPE_MIN) {
				hide_object = true;
			}
		}
		if (this_button_number == MENU1_STARTINGSHAPERIGHT) {
			if (menu.submenu == 1) {
				hide_dir = +1.0f;
			}
			if (GAME_STATE.options_startingshape == GAME_STATE.STARTINGSHAPE_MAX) {
				hide_object = true;
			}
		}

		// Slides in only while options_registered is false; once that becomes true the button
		// slides out like any inactive element.
		if (this_button_number == MENU1_REGISTER) {
			if (GAME_STATE.options_registered == false) {
				if (menu.submenu == 1) {
					hide_dir = +1.0f;
				}
			}
		}
		
		// Menu 2 - help menu
		if (this_button_number == MENU2_BACKGROUND) {
			if (menu.submenu == 2) {
				hide_dir = +1.0f;
			}
		}
		
		// Menu 3 - credits menu
		if (this_button_number == MENU3_BACKGROUND) {
			if (menu.submenu == 3) {
				hide_dir = +1.0f;
			}
		}

		// Registration menu
		if (this_button_number == MENU4_BACKGROUND || this_button_number == MENU4_REGISTER || this_button_number == MENU4_CANCEL) {
			if (menu.submenu == 4) {
				hide_dir = +1.0f;
			}
		}

		// Instructions menu
		if (this_button_number == MENU5_BACKGROUND || this_button_number == MENU5_BACK) {
			if (menu.submenu == 5) {
				hide_dir = +1.0f;
			}
		}

		// Example: at 60 frames per second a shown element lowers the timer by about 0.033 per
		// frame, taking 0.5 s to go from 1 to 0; the clamps keep it within [0,1] for the easing
		// below.
		hide_timer -= hide_dir * Time.deltaTime / HIDE_TIME;
		if (hide_timer < 0.0f) {
			hide_timer = 0.0f;
		}
		if (hide_timer > 1.0f) {
			hide_timer = 1.0f;
		}


		// Check if pressed
		if (this_button_number > 0) {
			check_if_mouse_click ();
		}
		
		// Update button position
		if (hide_object == false || highlight_timer > 0.0f) {
			// A hidden arrow is still placed while highlight_timer is positive, so the release
			// flash finishes before the arrow jumps away to (1000, 1000).
			update_button_screen_position ();
		} else {
			transform.position = new Vector3 (1000.0f, 1000.0f, transform.position.z);
		}
	}

	void check_if_mouse_click () {

		// A new press is taken only when none is in progress, and only if it begins over this
		// button.
		if (mouse_pressed == false && CONTROLS.mouse_single_click(0)) {
			if (mouse_on_gui_button(gameObject.transform)) {
				mouse_pressed = true;
				mouse_pressed_value = this_button_number;
			} else {
				mouse_pressed = false;
			}
		}
		if (mouse_pressed == true) {
			// Show highlight
			if (mouse_on_gui_button(gameObject.transform)) {
				highlight_1.SetActive(true);
			} else {
				// Dragging off the button cancels the press, so a release elsewhere, or after
				// moving back over it, fires no click.
				mouse_pressed_value = 0;
				mouse_pressed = false;
				highlight_1.SetActive(false);
			}

			// A release over the button reports the click to the menu and swaps the press
			// highlight for the release flash; a release elsewhere only ends the press.
			if (CONTROLS.mouse_pressed(0) == false) {
				// Stop highlighting
				mouse_pressed = false;

				// Check if the mouse was released on this button
				if (mouse_on_gui_button(gameObject.transform)) {
					// Alert the menu
					menu.clicked_button = this_button_number;
					highlight_1.SetActive(false);
					highlight_2.SetActive(true);
					// A small positive start value enables the timer branch below, which then
					// counts up to HIGHLIGHT_TIME.
					highlight_timer = 0.01f;
				}
			}
		}

		// The little highlight expands outwards when something is clicked
		if (highlight_timer > 0.0f) {
			// Advances only while check_if_mouse_click keeps being called, ending the flash about
			// 0.17 s after the release.
			highlight_timer += Time.deltaTime;
			if (highlight_timer > HIGHLIGHT_TIME) {
				highlight_timer = 0.0f;
				highlight_2.SetActive(false);
			}
		}
	}

	void update_button_screen_position () {

		// Maps hide_timer 0..1 to about -π/2..π/2, takes the signed square root of its sine and
		// rescales to 0..1, so the ends stay near 0 and 1 but motion is fastest mid-slide;
		// example: 0.75 gives 0.785, sin 0.707, root 0.841, so 0.92 of the way to hide.
		float smooth_hide_timer = 3.14f * (hide_timer - 0.5f);
		if (smooth_hide_timer >= 0.0f) {
			smooth_hide_timer = Mathf.Pow(Mathf.Sin(smooth_hide_timer), 0.5f);
		} else {
			smooth_hide_timer = -Mathf.Pow(-Mathf.Sin(smooth_hide_timer), 0.5f);
		}
		smooth_hide_timer = (smooth_hide_timer + 1.0f) * 0.5f;

		// Distances scale with the orthographic size so the layout follows camera zoom, and x is
		// also stretched by the aspect ratio so horizontal values reach the side edges on any
		// screen shape.
		float orthographic_size = gui_camera.camera.orthographicSize;
		// The pivot term treats localScale as the object's size, as mouse_on_gui_button does,
		// shifting by half of it per unit of pivot.
		float button_x = (button_position.x * (1.0f - smooth_hide_timer) + hide.x * smooth_hide_timer) * (screen_width / screen_height) * orthographic_size + ((-0.5f) * transform.localScale.x) * button_pivot.x;
		float button_y = (button_position.y * (1.0f - smooth_hide_timer) + hide.y * smooth_hide_timer) * orthographic_size + ((-0.5f) * transform.localScale.y) * button_pivot.y;

		transform.position = new Vector3(button_x + button_offset.x, button_y + button_offset.y, position_z);
	}

	public bool mouse_on_gui_button(Transform button) {

		// The pointer goes to world units: pixels become -1..1 over the screen height, with x
		// divided by the same height to keep the aspect, then times the orthographic size, minus
		// the camera position; example: 800x600, size 5, pixel x 700 gives (1400-800)/600 = 1, so
		// 5 units.
		float camera_orthographicSize = gui_camera.camera.orthographicSize;
		float mouse_x = (Input.mousePosition.x * 2.0f - screen_width) / screen_height, mouse_y = (Input.mousePosition.y * 2.0f - screen_height) / screen_height;
		mouse_x = mouse_x * camera_orthographicSize - gui_camera.transform.position.x;
		mouse_y = mouse_y * camera_orthographicSize - gui_camera.transform.position.y;
		// Offset from the button centre in half-scales, so the hit box is the object's localScale
		// around its position, with both bounds exclusive.
		mouse_x = (mouse_x - button.position.x) * 2.0f / button.localScale.x;
		mouse_y = (mouse_y - button.position.y) * 2.0f / button.localScale.y;
		if (mouse_x > -1.0f && mouse_x < 1.0f && mouse_y > -1.0f && mouse_y < 1.0f) {
			return true;
		}
		
		return false;
	}
}
