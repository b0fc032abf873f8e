/*
 * Drives the orthographic main camera by easing position and zoom toward a target set with
 * suggest_camera_position, with movement limits that widen as the view zooms in. Each Update reads
 * the game state: in translation, round-over and quit-question states it targets the view over the
 * goal, and in track preview a held left mouse button drags the target while releasing it sets
 * ROUND_OVER. attach_camera_to_target adds an extra pull toward the target for one position
 * update. mouse_on_gui_button maps the mouse into the GUI camera's space for button hit tests.
 */
using UnityEngine;

public class game_camera_script : MonoBehaviour {

	/// <summary>
	/// Bounds at full zoom-out; each bound grows by (MAX_SIZE - size), and the x bounds are divided
	/// by the screen ratio, so at size 0.65 y spans [-18.25, 3.05] and x spans about ±1.91.
	/// </summary>
	const float MIN_Y = -15.2f;
	const float MAX_Y = -0.0f;
	const float MIN_X = -0.0f;
	const float MAX_X = 0.00f;
	const float MIN_SIZE = 0.65f;
	const float MAX_SIZE = 3.7f;
	/// <summary>
	/// Target y used while returning to the start view.
	/// </summary>
	const float CAMERA_Y_OVER_THE_GOAL = -1.0f;
	const float CAMERA_DEFAULT_Z = -50f;
	const float DEFAULT_SCREEN_RATIO = 1.6f;

	float x, y;
	float size;
	float target_x, target_y;
	float target_size;
	GameObject gui_camera;
	public static float screen_width;
	public static float screen_height;
	/// <summary>
	/// Blend factor from 0 to 1 toward the target, used once and then reset to 0 in Update.
	/// </summary>
	float camera_attach;

	// Use this for initialization
	void Start () {
		// target_x and target_size start at 0 and MAX_SIZE, so the first frame holds still.
		x=0;
		y=0;
		target_y=y;
		size=MAX_SIZE;
		target_size=size;
		transform.position = new Vector3 (x,y,CAMERA_DEFAULT_Z);
		transform.camera.orthographicSize = size;

		find_gui_camera ();
		get_screen_size ();
	}

	void find_gui_camera() {
		gui_camera = GameObject.Find("GUI Camera");
	}

	void get_screen_size () {
		screen_width = Screen.width;
		screen_height = Screen.height;
	}

	public void start_new_throw () {
		// Jumps to the far end without touching target_x or target_y, so the camera then eases
		// back toward the last suggested target.
		x=0;
		y=MIN_Y;
		size=MAX_SIZE;
		target_size=size;
		transform.position = new Vector3 (x,y,CAMERA_DEFAULT_Z);
	}

	// Update is called once per frame
	void Update () {

		// Refreshed every frame because mouse_on_gui_button reads these statics.
		get_screen_size ();
					
		if (GAME_STATE.state(GAME_STATE.CAMERA_TRANSLATION) || GAME_STATE.state(GAME_STATE.ROUND_OVER) || GAME_STATE.state(GAME_STATE.QUIT_QUESTION)) {
			// return to start-game position
			if (!gui_camera)
				find_gui_camera();
			// Re-suggested every frame, so no other target can persist in these states.
			suggest_camera_position(0.0f,CAMERA_Y_OVER_THE_GOAL,MAX_SIZE);
		}
		
		if (GAME_STATE.state (GAME_STATE.PREVIEWING_TRACK)) {
			// lets the player move the camera
			// but only when the left mouse button is pressed
			if (CONTROLS.mouse_pressed(0)) {
				// Dragging moves the target opposite to the mouse, scaled by screen height. Each
				// held frame also sets target_size to 0.95·target_size + 0.1665, whose fixed point
				// is 3.33 (3.7 → 3.68).
				target_x-=CONTROLS.mouse_displacement().x*50/Screen.height;
				target_y-=CONTROLS.mouse_displacement().y*50/Screen.height;

				// simulate bigger size
				target_size=0.95f*target_size+0.1665f;
				
				// limit the movement
				if (target_y < MIN_Y-(MAX_SIZE-target_size))
					target_y = MIN_Y-(MAX_SIZE-target_size);
				// The same limits as for the camera itself, using the shrinking target size.
				if (target_y > MAX_Y+(MAX_SIZE-target_size))
					target_y = MAX_Y+(MAX_SIZE-target_size);
				if (target_x < MIN_X-(MAX_SIZE-target_size)/DEFAULT_SCREEN_RATIO)
					target_x = MIN_X-(MAX_SIZE-target_size)/DEFAULT_SCREEN_RATIO;
				if (target_x > MAX_X+(MAX_SIZE-target_size)/DEFAULT_SCREEN_RATIO)
					target_x = MAX_X+(MAX_SIZE-target_size)/DEFAULT_SCREEN_RATIO;
			}
			else {
				// mouse released, go back to game
				GAME_STATE.set_game_state(GAME_STATE.ROUND_OVER,"mouse button released.");
			}
		}	
		
		calculate_new_camera_position ();
		// Clearing after the position update means a caller must set the attachment every frame it
		// wants the pull.
		camera_attach = 0.0f;
	
	}
	
	public void start_previewing_track () {
		GAME_STATE.set_game_state (GAME_STATE.PREVIEWING_TRACK,"starting preview.");
	}
	
	void calculate_new_camera_position () {
		// Movement is slower in ROUND_OVER (1.0) than elsewhere (1.8).
		float speed_up = 1.8f;
		if (GAME_STATE.state(GAME_STATE.ROUND_OVER))
			speed_up = 1.0f;
		
		// smooth out the camera movement
		float k=0.90f;
		// Equal to 0.9·(target − size)·dt·speed·0.35; from size 0.65 toward 3.7 with dt 0.02 and
		// speed 1.8, size grows by about 0.035.
		float camera_rate = (k*target_size+(1-k)*size-size) * Time.deltaTime*speed_up*0.35f;
		size = size + camera_rate;
		if (size < MIN_SIZE)
			size = MIN_SIZE;
		if (size > MAX_SIZE)
			size = MAX_SIZE;
		transform.camera.orthographicSize = size;

		// move the camera
		camera_rate = (k*target_y+(1-k)*y-y) * Time.deltaTime*speed_up;
		// The same easing without the 0.35 factor; from y = -15.2 toward -1, the step is about
		// 0.46 at dt 0.02.
		y = y + camera_rate;

		camera_rate = (k*target_x+(1-k)*x-x) * Time.deltaTime*speed_up;
		x = x + camera_rate;	

		// Blends the eased position further toward the target; a value of 1 snaps to it.
		if (camera_attach > 0.0f) {
			x = camera_attach*target_x+(1-camera_attach)*x;
			y = camera_attach*target_y+(1-camera_attach)*y;
		}

		// limit the camera position in both axes
		if (y < MIN_Y-(MAX_SIZE-size))
			y = MIN_Y-(MAX_SIZE-size);
		// Clamping happens after attaching, so even a snapped position stays within the limits.
		if (y > MAX_Y+(MAX_SIZE-size))
			y = MAX_Y+(MAX_SIZE-size);
		if (x < MIN_X-(MAX_SIZE-size)/DEFAULT_SCREEN_RATIO)
			x = MIN_X-(MAX_SIZE-size)/DEFAULT_SCREEN_RATIO;
		if (x > MAX_X+(MAX_SIZE-size)/DEFAULT_SCREEN_RATIO)
			x = MAX_X+(MAX_SIZE-size)/DEFAULT_SCREEN_RATIO;

		transform.position = new Vector3 (x,y,CAMERA_DEFAULT_Z);
	}
	
	public void suggest_camera_position (float new_x, float new_y, float new_size) {
		// the suggestions are used as targets towards which the camera moves
		target_x = new_x;
		target_y = new_y;
		target_size = new_size;
	}
	
	public void attach_camera_to_target (float value) {
		// Inputs are clamped into [0, 1].
		if (value < 0.0f)
			value = 0.0f;
		if (value > 1.0f)
			value = 1.0f;
		camera_attach = value;
	}
	
	public bool mouse_on_gui_button (Transform button) {
		// detects whether mouse pointer is on top of some button (gui element)
		float zoom;
		// Requires gui_camera to have been found; Update looks it up again only in the
		// return-to-start states.
		zoom = gui_camera.camera.orthographicSize;
	
		float a, b;
		// Maps the mouse so the screen center is 0 and the vertical edges are ±1, in units of
		// screen height.
		a = (Input.mousePosition.x*2-screen_width)/screen_height;
		b = (Input.mousePosition.y*2-screen_height)/screen_height;
		a = a*zoom-gui_camera.transform.position.x;
		b = b*zoom-gui_camera.transform.position.y;

		// Normalises against half the button's scale, so being inside means both coordinates are
		// strictly between -1 and 1.
		a = (a-button.position.x)*2/button.localScale.x;
		b = (b-button.position.y)*2/button.localScale.y;
		if (a > -1 && a < 1 && b > -1 && b < 1)
			return true;
		return false;
	}
}
