/*
 * Drives each job of the game through clicks, drags, Escape and waits on player_host. Each test
 * starts with game.fresh, game.setup or game.start_match, which restore the static state and
 * rebuild start_scene. Checks read GAME_STATE fields, the menu's submenu number, text meshes and
 * which objects GameObject.Find returns. An assert can follow a click straight away because click
 * already runs four frames. The waits between clicks give the scene more frames before the next
 * one.
 */
using UnityEngine;
using Xunit;

// One test for each job of the game, through the scenes that the player builds.
public class jobs_tests {

	[Fact]
	public void start () {
		game.fresh ();
		Assert.True (GameObject.Find ("menu_background"));

		// a scene opened without the global scripts goes to start_scene, and on to the menu
		Player.objects.Clear ();
		// Player.objects was cleared first, so even objects kept by DontDestroyOnLoad are gone,
		// and game_scene is built from nothing.
		Player.load ("game_scene");
		// Sixty frames for game_scene to load start_scene and for that scene to build the menu.
		player_host.wait (1);
		Assert.True (GameObject.Find ("_GLOBAL_SCRIPTS"));
		Assert.True (GameObject.Find ("_AUDIO"));
		Assert.True (GameObject.Find ("menu_background"));
	}

	[Fact]
	public void main_menu () {
		game.fresh ();
		player_host.click ("menu0_instructions");
		// The instructions run through submenu 2, then 3, and a click on that background returns
		// to 0.
		Assert.Equal (2, game.menu.submenu);
		player_host.wait (1);
		player_host.click ("menu2_background");
		Assert.Equal (3, game.menu.submenu);
		player_host.wait (1);
		player_host.click ("menu3_background");
		Assert.Equal (0, game.menu.submenu);
		player_host.wait (1);

		// Each toggle turns its option to false, and the asserts below expect the mute objects to
		// be found.
		player_host.click ("menu0_music");
		player_host.click ("menu0_sound");
		Assert.False (GAME_STATE.options_music);
		Assert.False (GAME_STATE.options_sounds);
		Assert.True (GameObject.Find ("menu0_music_mute"));
		Assert.True (GameObject.Find ("menu0_sound_mute"));

		player_host.click ("menu0_play");
		Assert.Equal (1, game.menu.submenu);
		player_host.wait (1);
		player_host.click ("menu1_back");
		player_host.wait (1);
		// Application.Quit only sets the flag, which would end Main's loop.
		player_host.click ("menu0_quit");
		player_host.wait (1);
		Assert.True (Application.quit);
	}

	[Fact]
	public void match_setup () {
		game.setup ();
		// Each option is stepped right once, and the asserts give the results: red player 1 is
		// named Mona and yellow player 2 is named Jim.
		player_host.click ("menu1_redright");
		player_host.click ("menu1_yellowright");
		player_host.click ("menu1_endsright");
		player_host.click ("menu1_startingshaperight");
		player_host.click ("menu1_winnerstarts");
		player_host.click ("menu1_smartpath");
		player_host.wait (0.5f);
		Assert.Equal (1, GAME_STATE.options_redplayer);
		Assert.Equal (2, GAME_STATE.options_yellowplayer);
		Assert.Equal (6, GAME_STATE.options_rounds);
		Assert.Equal (1, GAME_STATE.options_startingshape);
		Assert.True (GAME_STATE.options_winnerstarts);
		Assert.True (GAME_STATE.options_smartpath);
		Assert.Equal ("Mona", game.text ("red_bot_name"));
		Assert.Equal ("Jim", game.text ("yellow_bot_name"));
		// The third argument is a precision of 3 decimal places.
		Assert.Equal (0.7f, GameObject.Find ("red_accuracy_bar_hider_pivot").transform.localScale.x, 3);

		// Stepping red left again leaves red_bot_statistics unfound.
		player_host.click ("menu1_redleft");
		Assert.False (GameObject.Find ("red_bot_statistics"));
		player_host.click ("menu1_back");
		Assert.Equal (0, game.menu.submenu);
	}

	[Fact]
	public void registration () {
		game.setup ();
		player_host.click ("menu1_register");
		Assert.Equal (4, game.menu.submenu);
		player_host.wait (1);
		// menu4_register returns to submenu 1, but the store answers unpaid, so options_registered
		// stays false.
		player_host.click ("menu4_register");
		Assert.Equal (1, game.menu.submenu);
		Assert.False (GAME_STATE.options_registered);

		player_host.wait (1);
		player_host.click ("menu1_register");
		player_host.wait (1);
		player_host.click ("menu4_cancel");
		Assert.Equal (1, game.menu.submenu);
		player_host.wait (1);
		player_host.click ("menu1_register");
		// Escape in submenu 4 also goes back to submenu 1.
		player_host.back ();
		Assert.Equal (1, game.menu.submenu);
	}

	[Fact]
	public void start_a_match () {
		game.setup ();
		// Set before play, so the HUD's "0" shows that the new match does not show this score.
		GAME_STATE.score_red = 3;
		player_host.click ("menu1_startingshaperight");
		player_host.click ("menu1_play");
		player_host.wait (1);
		// One second after play, the camera is still moving.
		Assert.True (GAME_STATE.state (GAME_STATE.CAMERA_TRANSLATION));
		Assert.True (GameObject.Find ("_game_functions"));
		// "1/4" is round 1 out of options_rounds.
		Assert.Equal ("End 1/4", game.text ("hud_end_text"));
		Assert.Equal ("0", game.text ("hud_points_red_number"));
		Assert.Equal ("0", game.text ("hud_points_yellow_number"));
		// starting shape 1: a red and a yellow stone a metre each side of the centre
		Assert.Equal (new Vector3 (1, 0, 0), game.stone (0));
		Assert.Equal (-1, game.stone (1).x, 3);
		// The stone to throw waits at STONE_START_Y.
		Assert.Equal (stone_updater.STONE_START_Y, game.stone (stone_updater.get_stone_to_throw ()).y);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 2));
	}

	[Fact]
	public void human_throw_by_swipe () {
		// Both players are human, with starting shape 0.
		game.start_match (0, 0, 0);
		GAME_STATE.options_smartpath = true;
		int thrown = stone_updater.get_stone_to_throw ();
		// GUI coordinates from (0.3, -4.4) to (0.1, -1) over 18 steps. The leftward drift makes
		// the stone end with x < -0.01.
		player_host.drag (0.3f, -4.4f, 0.1f, -1f, 0.3f);
		// 0.1 s is six frames after the release.
		Assert.True (game.wait_for (GAME_STATE.PHYSICS, 0.1f));
		player_host.wait (1);
		Assert.True (game.stone (thrown).y > -14);
		Assert.True (game.stone (thrown).x < -0.01f);
		// the predicted path, drawn up the ice
		Vector3[] path = GameObject.Find ("swipe_visualization").GetComponent<LineRenderer> ().positions;
		Assert.Equal (stone_updater.STONE_START_Y, path[0].y);
		// path[99] is the last of the LineRenderer's 100 positions.
		Assert.True (path[99].y > -5);
	}

	[Fact]
	public void track_preview () {
		game.start_match (0, 0, 0);
		float camera_y = GameObject.Find ("Main Camera").transform.position.y;
		// Drawn from (0, 0) to (0, 3) over 30 steps, away from the -4.4 start that the swipes use.
		// The test expects ROUND_OVER during it and a camera moved down by more than 0.5.
		player_host.drag (0, 0, 0, 3, 0.5f);
		Assert.True (GAME_STATE.state (GAME_STATE.ROUND_OVER));
		Assert.True (GameObject.Find ("Main Camera").transform.position.y < camera_y - 0.5f);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 2));
	}

	[Fact]
	public void bot_throw () {
		// Player.exceptions counts script exceptions, so the count must be the same after every
		// bot has played.
		int exceptions = Player.exceptions;
		for (int b = 1; b <= GAME_STATE.BOT_MAX; b++) {
			game.start_match (b, b, 0);
			Assert.True (bot.making_move);
			Assert.True (bot.bot_thinking_bar > 0 && bot.bot_thinking_bar < 1);
			// Faces are named with two digits: b = 3 looks for bot_face_03.
			Assert.True (GameObject.Find ("bot_face_" + (b < 10 ? "0" : "") + b));
			// b % 11 + 1 names another face (3 gives 4, 10 gives 11, 11 gives 1), and that one
			// must not be found.
			Assert.False (GameObject.Find ("bot_face_" + (b < 10 ? "0" : "") + (b % 11 + 1)));
			Assert.True (GameObject.Find ("bot_arrow").transform.localScale.y > 0);
			Assert.True (game.wait_for (GAME_STATE.PHYSICS, 3), "bot " + b + " throws");
		}
		Assert.Equal (exceptions, Player.exceptions);
		// the arrow settles back to its rest shape while no bot thinks
		player_host.wait (1);
		// Equal to 3 decimals, once a second has passed with no bot thinking.
		Assert.Equal (0.1f, GameObject.Find ("bot_arrow").transform.localScale.y, 3);

		// the bots that weigh their throws start from their first throw's worth
		foreach (int b in new int[] { 5, 7, 10 }) {
			// Both flags are cleared so make_move starts a fresh move. After one frame,
			// best_evaluation must differ from -999999.0 for bots 5, 7 and 10.
			bot.making_move = false;
			bot.move_ready = false;
			bot.make_move (b);
			player_host.frames (1);
			Assert.NotEqual (-999999.0, typeof (bot).GetField ("best_evaluation", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue (null));
		}
	}

	[Fact]
	public void physics () {
		game.start_match (0, 0, 0);
		int thrown = stone_updater.get_stone_to_throw ();
		// A red stone at (0, -2), straight in the thrown stone's path.
		game.place (0, -2);
		// A straight throw at speed_y 0.1015 with no rotation.
		game.throw_stone (0, 0.1015, 0);
		player_host.wait (2);
		// After two seconds the camera has followed the stone above y -14.
		Assert.True (GameObject.Find ("Main Camera").transform.position.y > -14);
		Assert.True (game.wait_for (GAME_STATE.WAIT, 15));
		// the stone hit head-on takes the thrown stone's speed
		Assert.True (game.stone (0).y > -1);
		Assert.Equal (0, game.stone (0).x, 3);
		// The thrown stone stops close to where stone 0 stood.
		Assert.InRange (game.stone (thrown).y, -2.5f, -2.3f);
		Assert.Contains (game.audio.one_shots, clip => clip.name == "STONE_CLICK");
		// The next stone now waits at the start.
		Assert.Equal (stone_updater.STONE_START_Y, game.stone (thrown + 1).y);
	}

	[Fact]
	public void distance_signs () {
		// Starting shape 1 puts stones at (1, 0) and (-1, 0), each 100 cm from the centre.
		game.start_match (0, 0, 1);
		game.throw_stone (0, 0.1015, 0);
		player_host.wait (0.2f);
		Assert.Equal ("100cm", game.text ("nearest_sign_text_0"));
		Assert.Equal ("100cm", game.text ("nearest_sign_text_1"));
		// The nearest sign stands 0.2 above stone 0.
		Assert.Equal (new Vector3 (1, 0.2f, 0), GameObject.Find ("nearest_sign_text_0").transform.position);
		// The second sign sits at x 1000 until the stones stop, and then its text reads whole
		// centimetres.
		Assert.Equal (1000, GameObject.Find ("second_sign_text_0").transform.position.x);
		Assert.True (game.wait_for (GAME_STATE.WAIT, 15));
		Assert.Matches ("^[0-9]+cm$", game.text ("second_sign_text_0"));
	}

	[Fact]
	public void end_scoring () {
		game.start_match (0, 0, 0);
		GAME_STATE.options_winnerstarts = true;
		// Starter 1 means red does not start. With winnerstarts, the winner should start the next
		// end.
		GAME_STATE.current_starter = 1;
		GAME_STATE.score_red = 2;
		// Red stones at (0, 0.5) and (0, -0.6) are closer than yellow's nearest at (0.9, 0), so
		// red scores 2 and 2 + 2 = 4.
		game.last_throw_with (0, 0.5, 0.9, 0, 0, -0.6, 2.5, 0);
		Assert.True (game.wait_for (GAME_STATE.GAME_OVER, 20));
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 2));
		player_host.wait (2);
		Assert.Equal ("2 points", game.text ("round_over_text_0"));
		Assert.Equal ("for red!", game.text ("round_over_text_1"));
		Assert.Equal (4, GAME_STATE.score_red);
		Assert.True (GAME_STATE.red_starts ());
		player_host.wait (4);
		// Four more seconds take the match into end 2.
		Assert.Equal (2, GAME_STATE.round);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 2));
	}

	[Fact]
	public void quit_from_a_match () {
		game.start_match (0, 0, 0);
		player_host.click ("quit_button");
		player_host.wait (0.5f);
		Assert.True (game.shown ("question_text"));
		// The music and sound buttons also work while the question is open.
		player_host.click ("game_music_button");
		player_host.click ("game_sound_button");
		Assert.False (GAME_STATE.options_music);
		Assert.False (GAME_STATE.options_sounds);
		player_host.click ("question_back_button");
		player_host.wait (0.5f);
		Assert.False (game.shown ("question_text"));

		// Escape opens the same question.
		player_host.back ();
		Assert.True (GAME_STATE.quit_game_question);
		player_host.wait (0.5f);
		player_host.click ("question_quit_button");
		player_host.wait (1);
		Assert.True (GAME_STATE.state (GAME_STATE.GAME_MENU));
		Assert.Equal (0, game.menu.submenu);

		// Escape on the question quits too, and the question closes
		game.start_match (0, 0, 0);
		// The first Escape opens the question and the second quits.
		player_host.back ();
		player_host.back ();
		Assert.False (GAME_STATE.quit_game_question);
		player_host.wait (1);
		Assert.True (GAME_STATE.state (GAME_STATE.GAME_MENU));

		// a quit button that is not yet there at the match's start is found later
		game.setup ();
		player_host.click ("menu1_play");
		while (!GameObject.Find ("_game_functions"))
			player_host.frames (1);
		GameObject quit_button = GameObject.Find ("quit_button");
		quit_button.SetActive (false);
		player_host.frames (1);
		quit_button.SetActive (true);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 5));
		player_host.wait (0.3f);
		player_host.click ("quit_button");
		Assert.True (GAME_STATE.quit_game_question);
	}

	[Fact]
	public void match_end () {
		// A human on red against bot 2 (Jim) on yellow.
		game.start_match (0, 2, 0);
		// This is the last of two ends, and yellow already has 1.
		GAME_STATE.options_rounds = 2;
		GAME_STATE.round = 2;
		GAME_STATE.score_yellow = 1;
		// One red stone at 0.5 scores 1, making it 1-1.
		game.last_throw_with (0, 0.5);
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 20));
		// the round-over screen slides in
		player_host.wait (0.3f);
		player_host.click ("round_over_screen");
		player_host.wait (1);
		// Clicking the round-over screen after the last end leads to submenu 5.
		Assert.Equal (5, game.menu.submenu);
		Assert.Equal ("Human", game.text ("menu5_text_0_redname"));
		Assert.Equal ("Jim", game.text ("menu5_text_1_yellowname"));
		Assert.Equal ("1", game.text ("menu5_text_2_redpoints"));
		Assert.Equal ("1", game.text ("menu5_text_3_yellowpoints"));
		Assert.Equal ("It's a tie!", game.text ("menu5_text_6_tie"));
		Assert.True (game.shown ("menu5_text_6_tie"));
		player_host.click ("menu5_back");
		Assert.Equal (0, game.menu.submenu);
	}

	[Fact]
	public void sound () {
		game.fresh ();
		// The music plays from the start.
		Assert.True (game.audio.isPlaying);
		player_host.click ("menu0_music");
		Assert.False (game.audio.isPlaying);
		player_host.click ("menu0_sound");
		// The one-shot count after sound is turned off. Instructions and Escape must add none.
		int heard = game.audio.one_shots.Count;
		player_host.click ("menu0_instructions");
		player_host.back ();
		player_host.wait (1);
		Assert.Equal (heard, game.audio.one_shots.Count);

		player_host.click ("menu0_sound");
		// Turning sound back on plays the click as the next one-shot.
		Assert.Equal ("UI_BUTTON_CLICK", game.audio.one_shots[heard].name);
		player_host.click ("menu0_music");
		Assert.True (game.audio.isPlaying);
	}
}
