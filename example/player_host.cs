/*
 * Runs the game from commands on standard input. Main fixes the culture, start loads start_scene,
 * and each line that is not blank and does not start with '#' is split into words for command.
 * Clicks, drags and Escape set fields of Input, hold them over a fixed number of Player.frame
 * calls, then clear them, so scripts polling Input see a press and then a release. The loop stops
 * when Application.quit is set or input ends.
 */
using System;
using System.Text;
using UnityEngine;

// Plays the part of the Unity player: loads start_scene, runs 60 frames a second and feeds the input
// typed on standard input, one command a line.
public static class player_host {

	public const float FRAME_TIME = 1f / 60f;

	public static void start () {
		// Player.load calls the builder stored under the scene name in Player.scenes, so the
		// builders must be registered before it.
		scenes.register ();
		Player.load ("start_scene");
	}

	public static void frames (int count) {
		// A quit stops the loop at once, so the rest of a wait is not run.
		for (int i = 0; i < count && !Application.quit; i++)
			Player.frame (FRAME_TIME);
	}

	public static void wait (float seconds) {
		// Rounds to whole frames: wait (1) runs 60 frames, wait (0.3f) runs 18, and anything under
		// half a frame runs none.
		frames ((int)Math.Round (seconds / FRAME_TIME));
	}

	// the mouse over a point of the GUI Camera's world
	static void mouse_to (float x, float y) {
		GameObject gui_camera = GameObject.Find ("GUI Camera");
		float size = gui_camera.camera.orthographicSize;
		// With the camera at the origin, orthographicSize 5 and an 1280x800 screen, x = 1 gives (1
		// / 5 * 800 + 1280) / 2 = 720, which is 80 pixels right of centre.
		Input.mousePosition = new Vector3 (((x + gui_camera.transform.position.x) / size * Screen.height + Screen.width) / 2f,
		                                   ((y + gui_camera.transform.position.y) / size * Screen.height + Screen.height) / 2f, 0f);
	}

	public static void click (string name) {
		GameObject target = GameObject.Find (name);
		// A name that is not found, or an object off its camera's view, only prints a message, and
		// no frame runs.
		if (!target || !on_screen (target)) {
			Console.WriteLine ("no object " + name + (target ? " on screen" : ""));
			return;
		}
		mouse_to (target.transform.position.x, target.transform.position.y);
		// The button is down for exactly one frame.
		Input.mouse_button[0] = true;
		frames (1);
		Input.mouse_button[0] = false;
		// and the frames in which the menu acts on the click and shows it
		frames (3);
	}

	public static void drag (float x0, float y0, float x1, float y1, float seconds) {
		// At least one step, so a zero-second drag still moves. Over 0.3 s this gives 18 steps,
		// and the loop runs 19 frames from the start point to the end point with the button held.
		int steps = Math.Max (1, (int)Math.Round (seconds / FRAME_TIME));
		Input.mouse_button[0] = true;
		for (int i = 0; i <= steps; i++) {
			// (x1 - x0) * i is a float, so the division by steps is not an integer division.
			mouse_to (x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps);
			frames (1);
		}
		Input.mouse_button[0] = false;
		// One more frame, so the release is seen at the end point.
		frames (1);
	}

	public static void back () {
		// Input.GetKey answers with this flag for any key.
		Input.escape = true;
		frames (1);
		Input.escape = false;
		frames (1);
	}

	static string state_name () {
		// Only constants are checked, and each is cast to int. The name returned is the first one
		// that GAME_STATE.state reports as current, or "" when none is.
		foreach (var field in typeof (GAME_STATE).GetFields ())
			if (field.IsLiteral && GAME_STATE.state ((int)field.GetValue (null)))
				return field.Name;
		return "";
	}

	// the object and its parents lie where the camera that draws them looks
	static bool on_screen (GameObject g) {
		GameObject camera = GameObject.Find (g.layer == scenes.GUI ? "GUI Camera" : "Main Camera");
		float height = camera.camera.orthographicSize;
		// orthographicSize is half the view's height, so with size 5 on 1280x800 the half-width is
		// 8.
		float width = height * Screen.width / Screen.height;
		// The object and each of its parents must lie within the view.
		for (Transform t = g.transform; t != null; t = t.parent)
			if (Math.Abs (t.position.x - camera.transform.position.x) > width || Math.Abs (t.position.y - camera.transform.position.y) > height)
				return false;
		return true;
	}

	public static string show () {
		StringBuilder screen = new StringBuilder ();
		screen.AppendLine ("state " + state_name () + ", end " + GAME_STATE.round + "/" + GAME_STATE.options_rounds +
		                   ", red " + GAME_STATE.score_red + ", yellow " + GAME_STATE.score_yellow);
		foreach (GameObject g in Player.objects) {
			TextMesh text = g.GetComponent<TextMesh> ();
			if (text && text.text != "" && g.activeInHierarchy && on_screen (g))
				screen.AppendLine ("text " + g.name + ": " + text.text);
			// Stones are listed only inside |x| <= 3 and -20 <= y <= 4, whether they are active or
			// not. The colour comes from whether the child image_red is active.
			if (g.name == "stone" && Math.Abs (g.transform.position.x) <= 3 && g.transform.position.y >= -20 && g.transform.position.y <= 4)
				screen.AppendLine ("stone " + (g.transform.FindChild ("image_red").gameObject.activeSelf ? "red" : "yellow") +
				                   " at " + g.transform.position.x.ToString ("0.00") + ", " + g.transform.position.y.ToString ("0.00"));
		}
		return screen.ToString ();
	}

	static void command (string[] words) {
		// A missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException, and Main catches both.
		switch (words[0]) {
		case "wait":
			wait (float.Parse (words[1]));
			break;
		case "click":
			click (words[1]);
			break;
		case "drag":
			drag (float.Parse (words[1]), float.Parse (words[2]), float.Parse (words[3]), float.Parse (words[4]), float.Parse (words[5]));
			break;
		case "back":
			back ();
			break;
		case "show":
			// show already ends each of its lines.
			Console.Write (show ());
			break;
		default:
			Console.WriteLine ("unknown command: " + words[0]);
			break;
		}
	}

	public static void Main () {
		// float.Parse and ToString then use '.' for decimals, whatever the system's culture is.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		start ();
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			// A null separator splits on whitespace, and RemoveEmptyEntries drops the empty words
			// that runs of spaces leave.
			string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0 && !words[0].StartsWith ("#")) {
				try {
					command (words);
				} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
					Console.WriteLine ("missing or wrong argument: " + line.Trim ());
				}
			}
		}
		Console.WriteLine (Application.quit ? "stopped: the game quit" : "stopped: end of input");
	}
}
