/*
 * Samples the three mouse buttons and Escape once per Update. It derives a "began this frame" flag
 * by comparing each with last frame's state, and also measures mouse motion since the last Update.
 * Scripts read these flags through the static methods. A script that consumes a click calls
 * mouse_set_taken, so later readers in the same frame see no single click until Update resets
 * taken. scene_changes clears the flags and motion so nothing carries into a new scene.
 */
using UnityEngine;

public class CONTROLS : MonoBehaviour {

	const int MOUSE_BUTTONS = 3;
	const int NOT_TAKEN = -1;

	// the button or key whose input a script has used this frame
	public static int taken = NOT_TAKEN;

	static bool[] pressed = new bool[MOUSE_BUTTONS];
	static bool[] press_began = new bool[MOUSE_BUTTONS];
	static bool back_pressed;
	static bool back_began;
	static Vector3 last_mouse_position;
	static Vector3 displacement;

	void Update () {
		taken = NOT_TAKEN;
		for (int b = 0; b < MOUSE_BUTTONS; b++) {
			// A button held over two frames reports began only on the first frame: true and then
			// false.
			press_began[b] = Input.GetMouseButton (b) && !pressed[b];
			pressed[b] = Input.GetMouseButton (b);
		}
		// the back key: Escape, or the back button on Android
		back_began = Input.GetKey (KeyCode.Escape) && !back_pressed;
		back_pressed = Input.GetKey (KeyCode.Escape);

		displacement = Input.mousePosition - last_mouse_position;
		last_mouse_position = Input.mousePosition;
	}

	public static bool mouse_pressed (int b) {
		return pressed[b];
	}

	public static bool mouse_single_click (int b) {
		return press_began[b] && taken != b;
	}

	public static void mouse_set_taken (int b) {
		taken = b;
	}

	public static bool single_click (int k) {
		return back_began && taken != k;
	}

	public static Vector3 mouse_displacement () {
		return displacement;
	}

	public static void scene_changes () {
		for (int b = 0; b < MOUSE_BUTTONS; b++)
			press_began[b] = false;
		back_began = false;
		last_mouse_position = Input.mousePosition;
		displacement = new Vector3 (0f, 0f, 0f);
	}
}
