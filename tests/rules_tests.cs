/*
 * Checks single rules of the game. Most tests start a human-against-human match, then throw with
 * game.throw_stone or lay stones and throw the last one with game.last_throw_with. They wait for a
 * GAME_STATE state and read positions, texts and scores. One test calls the collision math
 * directly, with no scene. Each InlineData row is a case of its own.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases together.
public class rules_tests {

	// stone physics

	[Fact]
	public void a_stone_goes_straight_without_rotation_and_curls_with_it () {
		game.start_match (0, 0, 0);
		int first = stone_updater.get_stone_to_throw ();
		// A throw with no rotation must end at x 0 to 3 decimals.
		game.throw_stone (0, 0.1, 0);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 20));
		Assert.Equal (0, game.stone (first).x, 3);
		// The same speed with rotation 0.3 must end right of x 0.2.
		game.throw_stone (0, 0.1, 0.3);
		Assert.True (game.wait_for (GAME_STATE.WAIT, 20));
		Assert.True (game.stone (first + 1).x > 0.2f);
	}

	[Fact]
	public void stones_short_of_the_hog_line_or_past_the_sides_leave_play () {
		game.start_match (0, 0, 0);
		int first = stone_updater.get_stone_to_throw ();
		// Too slow to reach play, and the next throw, 0.03 sideways, leaves past a side. Both
		// stones end below y -100.
		game.throw_stone (0, 0.03, 0);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 30));
		game.throw_stone (0.03, 0.1, 0);
		Assert.True (game.wait_for (GAME_STATE.WAIT, 30));
		Assert.True (game.stone (first).y < -100);
		Assert.True (game.stone (first + 1).y < -100);
	}

	[Fact]
	public void stones_meeting_head_on_exchange_their_speed () {
		double speed_x1 = 0, speed_y1 = 0.1, speed_x2 = 0, speed_y2 = 0, rotation_1 = 0, rotation_2 = 0;
		// Touching stones 0.4 apart on the line of motion. The moving stone stops and the other
		// takes its 0.1.
		stone_math.circle_and_circle_collision (0, 0, 0, 0.4, ref speed_x1, ref speed_y1, ref speed_x2, ref speed_y2, ref rotation_1, ref rotation_2, 0.4);
		Assert.Equal (0, speed_x1, 9);
		Assert.Equal (0, speed_y1, 9);
		Assert.Equal (0, speed_x2, 9);
		Assert.Equal (0.1, speed_y2, 9);
	}

	// end scoring: stones laid red, yellow, red... before the end's last throw

	[Theory]
	[InlineData ("1 point", "for yellow!", new double[] { 0, 1, 0, 0.5, 0, -0.6 })]
	[InlineData ("2 points", "for red!", new double[] { 0, 0.5, 2.5, 0, 0, -1.9 })]
	[InlineData ("It's a", "tie!", new double[] { 0, 0.5, 0.5, 0 })]
	[InlineData ("It's a", "tie!", new double[] { 0, -2.5, 2.1, 0 })]
	public void the_closest_team_scores_its_stones_inside_the_house_closer_than_the_others (string line_0, string line_1, double[] stones) {
		game.start_match (0, 0, 0);
		// Row 1: yellow's 0.5 beats red's 1 and 0.6, so yellow scores 1. Row 2: red's 0.5 and 1.9
		// beat yellow's 2.5, so red scores 2. Row 3 is two stones at 0.5. In row 4 yellow's stone
		// at 2.1 scores nothing while row 2's stone at 1.9 does.
		game.last_throw_with (stones);
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 20));
		player_host.wait (2);
		Assert.Equal (line_0, game.text ("round_over_text_0"));
		Assert.Equal (line_1, game.text ("round_over_text_1"));
		// Only the winning team gains points, and the others stay at 0.
		Assert.Equal (line_1 == "for red!" ? 2 : 0, GAME_STATE.score_red);
		Assert.Equal (line_1 == "for yellow!" ? 1 : 0, GAME_STATE.score_yellow);
	}

	// swipe recognition

	[Fact]
	public void a_swipe_too_slow_at_its_start_or_longer_than_1_2_s_throws_nothing () {
		game.start_match (0, 0, 0);
		// Both drags last longer than 1.2 s (2 s and 1.5 s), and afterwards the game still waits
		// for a swipe.
		player_host.drag (0, -4.4f, 0, -1, 2);
		player_host.drag (0, -4.4f, 0, 4.2f, 1.5f);
		player_host.wait (0.2f);
		Assert.True (GAME_STATE.state (GAME_STATE.STARTSWIPE));
	}

	[Fact]
	public void a_longer_swipe_throws_faster () {
		game.start_match (0, 0, 0);
		int first = stone_updater.get_stone_to_throw ();
		// A drag of 1.9 units in 0.25 s. The drag at 846 covers 3.4 units in the same time and
		// must end more than 0.5 further up.
		player_host.drag (0, -4.4f, 0, -2.5f, 0.25f);
		player_host.wait (1);
		float short_swipe = game.stone (first).y;
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 30));
		player_host.wait (0.3f);
		player_host.drag (0, -4.4f, 0, -1, 0.25f);
		player_host.wait (1);
		Assert.True (game.stone (first + 1).y > short_swipe + 0.5f);
	}

	// match flow

	[Fact]
	public void the_next_end_follows_the_fade_and_the_match_ends_after_its_ends () {
		game.start_match (0, 0, 0);
		GAME_STATE.options_rounds = 2;
		game.last_throw_with (0, 0.5);
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 20));
		// the round-over screen slides in
		player_host.wait (0.3f);
		player_host.click ("round_over_screen");
		// The round only changes after the fade, half a second later.
		Assert.Equal (1, GAME_STATE.round);
		player_host.wait (0.5f);
		Assert.Equal (2, GAME_STATE.round);
		// Stones for the new end start at x -100.
		Assert.Equal (-100, game.stone (0).x);
		Assert.True (game.wait_for (GAME_STATE.STARTSWIPE, 2));

		game.last_throw_with (0, 0.5);
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 20));
		// After the last end, six seconds reach submenu 5 with no click.
		player_host.wait (6);
		Assert.Equal (5, game.menu.submenu);
		Assert.Equal ("RED WINS!", game.text ("menu5_text_4_redwins"));
	}

	[Theory]
	[InlineData (false, 1, 1)]
	[InlineData (true, 0, 1)]
	public void winner_starts_sets_the_starter_only_when_chosen (bool winner_starts, int starter, int next_starter) {
		game.start_match (0, 0, 0);
		GAME_STATE.options_winnerstarts = winner_starts;
		GAME_STATE.current_starter = starter;
		// Yellow's (0, 0.5) beats red's (0, 1), so yellow wins. With winnerstarts, starter 1
		// follows from yellow's win. Without it, the starter stays as set.
		game.last_throw_with (0, 1, 0, 0.5);
		Assert.True (game.wait_for (GAME_STATE.SHOW_SCORE, 20));
		player_host.wait (1);
		Assert.Equal (next_starter, GAME_STATE.current_starter);
	}

	[Fact]
	public void a_new_match_picks_its_starter_at_random () {
		bool[] started = new bool[2];
		// If each match picked either side with even odds, 30 matches with the same starter would
		// have a chance of about 2 in a billion.
		for (int i = 0; i < 30; i++) {
			game.start_match (0, 0, 0);
			started[GAME_STATE.current_starter] = true;
		}
		Assert.True (started[0] && started[1]);
	}

	[Theory]
	[InlineData (2, 1, "YOU WIN!", "")]
	[InlineData (1, 2, "YOU LOSE!", "")]
	public void the_finished_screen_speaks_to_a_human_against_a_bot (int score_red, int score_yellow, string red_text, string yellow_text) {
		game.start_match (0, 1, 0);
		GAME_STATE.round = GAME_STATE.options_rounds;
		GAME_STATE.score_red = score_red;
		GAME_STATE.score_yellow = score_yellow;
		// Last end, scores set, and the fade is called directly to reach the finished screen. The
		// winning text is addressed to the human on red, and the yellow text is empty.
		screen_fadeout_script.fadeout (screen_fadeout_script.ROUND_OVER);
		player_host.wait (1);
		Assert.Equal (red_text, game.text ("menu5_text_4_redwins"));
		Assert.Equal (yellow_text, game.text ("menu5_text_5_yellowwins"));
	}

	// menus

	[Fact]
	public void players_ends_and_shapes_stay_within_their_limits () {
		game.setup ();
		int exceptions = Player.exceptions;
		player_host.click ("menu1_redleft");
		// Twelve clicks take each value to its maximum, and six clicks left take ends to ENDS_MIN,
		// with no script exception on the way.
		for (int i = 0; i < 12; i++) {
			player_host.click ("menu1_yellowright");
			player_host.click ("menu1_endsright");
			player_host.click ("menu1_startingshaperight");
		}
		Assert.Equal (0, GAME_STATE.options_redplayer);
		Assert.Equal (GAME_STATE.BOT_MAX, GAME_STATE.options_yellowplayer);
		Assert.Equal (GAME_STATE.ENDS_MAX, GAME_STATE.options_rounds);
		Assert.Equal (GAME_STATE.STARTINGSHAPE_MAX, GAME_STATE.options_startingshape);
		for (int i = 0; i < 6; i++)
			player_host.click ("menu1_endsleft");
		Assert.Equal (GAME_STATE.ENDS_MIN, GAME_STATE.options_rounds);
		Assert.Equal (exceptions, Player.exceptions);
	}

	[Fact]
	public void escape_in_a_submenu_goes_back_and_in_the_main_menu_quits () {
		game.setup ();
		// Escape in the setup menu goes back to submenu 0. In the main menu, Escape quits.
		player_host.back ();
		Assert.Equal (0, game.menu.submenu);
		player_host.wait (1);
		player_host.click ("menu0_instructions");
		player_host.back ();
		Assert.Equal (0, game.menu.submenu);
		Assert.False (Application.quit);
		player_host.back ();
		player_host.wait (1);
		Assert.True (Application.quit);
	}

	// registration

	[Fact]
	public void the_stores_paid_answer_registers_the_game () {
		game.setup ();
		// With a paid answer, menu4_register sets options_registered. Afterwards menu1_register
		// stays on submenu 1.
		android_in_app_purchase.store_answers_paid (true);
		player_host.click ("menu1_register");
		player_host.wait (1);
		player_host.click ("menu4_register");
		Assert.True (GAME_STATE.options_registered);
		player_host.wait (1);
		player_host.click ("menu1_register");
		Assert.Equal (1, game.menu.submenu);
	}
}
