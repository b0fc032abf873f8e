using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the game as the player does, in one process: each test starts it anew from start_scene.
public static class game {

	/// <summary>
	/// Private and instance fields are included, so the tests reach the game's internals.
	/// </summary>
	const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	// the game's static state as a new run of the program has it
	static readonly Dictionary<FieldInfo, object> start_values = static_state ();

	static Dictionary<FieldInfo, object> static_state () {
		Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object> ();
		foreach (System.Type t in typeof (GAME_STATE).Assembly.GetTypes ()) {
			// Runs each static constructor before reading, so the fields hold their initial values
			// rather than defaults.
			RuntimeHelpers.RunClassConstructor (t.TypeHandle);
			foreach (FieldInfo f in t.GetFields (ANY))
				if (f.IsStatic && !f.IsLiteral)
					values[f] = copy (f.GetValue (null));
		}
		return values;
	}

	static object copy (object value) {
		// Arrays are copied, so writes during a test cannot change the recorded start; Array.Clone
		// is shallow, and other reference values stay shared.
		return value is System.Array array ? array.Clone () : value;
	}

	// a new run: the game's static state as at start, no objects, no input
	public static void fresh () {
		foreach (KeyValuePair<FieldInfo, object> start in start_values)
			start.Key.SetValue (null, copy (start.Value));
		// Objects and input are not static fields of the game, so they are cleared here by hand.
		Player.objects.Clear ();
		Application.quit = false;
		Input.mouse_button[0] = false;
		Input.escape = false;
		player_host.start ();
		player_host.wait (1);
	}

	public static menu_functions menu {
		get { return GameObject.Find ("menu_background").GetComponent<menu_functions> (); }
	}

	public static stone_updater stones {
		get { return GameObject.Find ("_game_functions").GetComponent<stone_updater> (); }
	}

	public static AudioSource audio {
		get { return GameObject.Find ("_AUDIO").GetComponent<AudioSource> (); }
	}

	public static string text (string name) {
		return GameObject.Find (name).GetComponent<TextMesh> ().text;
	}

	public static bool shown (string name) {
		return player_host.show ().Contains ("text " + name + ":");
	}

	// the match setup menu
	public static void setup () {
		fresh ();
		player_host.click ("menu0_play");
		player_host.wait (1);
	}

	// a new match from the setup menu, up to the first stone's swipe
	public static void start_match (int red, int yellow, int shape) {
		setup ();
		GAME_STATE.options_redplayer = red;
		GAME_STATE.options_yellowplayer = yellow;
		GAME_STATE.options_startingshape = shape;
		player_host.click ("menu1_play");
		Assert.True (wait_for (GAME_STATE.STARTSWIPE, 5));
		// the swipe pad slides in
		player_host.wait (0.3f);
	}

	public static bool wait_for (int state, float seconds) {
		// Waits up to seconds × 60 frames and checks before each frame, so a state already reached
		// returns at once; 0.1 s allows 6 frames.
		for (int i = 0; i < seconds * 60 && !GAME_STATE.state (state); i++)
			player_host.frames (1);
		return GAME_STATE.state (state);
	}

	// where stone i of the end lies on the ice (even stones are red, odd yellow)
	public static Vector3 stone (int i) {
		// Throws when fewer than i + 1 stones exist.
		return Player.objects.Where (g => g.name == "stone").ElementAt (i).transform.position;
	}

	// the throw that a swipe or a bot makes
	public static void throw_stone (double speed_x, double speed_y, double rotation) {
		stones.start_new_throw (speed_x, speed_y, rotation);
		GAME_STATE.set_game_state (GAME_STATE.PLAYER_THROWING, "test throw");
	}

	public static T field<T> (object owner, string name) {
		return (T)typeof (stone_updater).GetField (name, ANY).GetValue (owner);
	}

	// lays stones on the ice, stone 0 red, then yellow, red...
	public static void place (params double[] xy) {
		// Reads x, y pairs; a trailing odd value is ignored.
		for (int i = 0; i < xy.Length / 2; i++) {
			// Writes into the game's own arrays, so the game sees the new positions.
			field<double[]> (stones, "x")[i] = xy[2 * i];
			field<double[]> (stones, "y")[i] = xy[2 * i + 1];
			field<bool[]> (stones, "in_the_game")[i] = true;
		}
	}

	// stones on the ice, and the end's last throw, too short to reach play
	public static void last_throw_with (params double[] xy) {
		place (xy);
		typeof (stone_updater).GetField ("stone_to_throw", ANY).SetValue (null, GAME_STATE.red_starts () ? 17 : 18);
		throw_stone (0, 0.02, 0);
	}
}
