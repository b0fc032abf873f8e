/*
 * Runs the end-of-round sequence from GAME_STATE. On GAME_OVER it clears the three labels and
 * waits REMOVING_STONES_DELAY before switching to SHOW_SCORE. On the first SHOW_SCORE frame it
 * picks the message and colour, adds the points to the totals and plays a sound, then types the
 * text one character per CHARACTER_DELAY. After SIGN_DELAY seconds of score screen it starts the
 * round-over fade-out.
 */
using UnityEngine;

public class round_over_script : MonoBehaviour {

	private const float REMOVING_STONES_DELAY = 1.5f;
	private const float FIRST_CHARACTER_DELAY = 0.5f;
	private const float CHARACTER_DELAY = 0.04f;
	private const float SIGN_DELAY = 5f;
	
	/// <summary>
	/// This flag is cleared only when a game over starts, so the score is added once per round.
	/// </summary>
	private bool start_showing_text = false;
	private AUDIO sounds;
	
	GameObject[] round_over_text = new GameObject[3];
	string[] text = new string[3];

	/// <summary>
	/// True while the game-over delay runs; it is reset once the PHYSICS state is seen, so the next
	/// game over starts fresh.
	/// </summary>
	bool removing_stones = false;
	float timer = 0;
	float sign_timer = 0;
	/// <summary>
	/// These form the typing cursor: y is the label being typed and x the number of characters
	/// already shown in it.
	/// </summary>
	int x;
	int y;

	void Start () {
		round_over_text[0] = GameObject.Find("round_over_text_0");
		round_over_text[1] = GameObject.Find("round_over_text_1");
		round_over_text[2] = GameObject.Find("round_over_text_2");
		sounds = GameObject.Find ("_AUDIO").GetComponent<AUDIO> ();
	}
	
	void Update () {
	
		if (GAME_STATE.state(GAME_STATE.PHYSICS)) {
			removing_stones = false;
		}

		if (GAME_STATE.state(GAME_STATE.GAME_OVER)) {
			if (removing_stones == false) {
				
				for (int n = 0; n < 3; n++) {
					text[n] = "";
					round_over_text[n].transform.GetComponent<TextMesh>().text = "";
				}
				
				start_showing_text = false;
				x = 0; y = 0;
				timer = REMOVING_STONES_DELAY;
				
				removing_stones = true;
			} else {
				timer -= Time.deltaTime;
				if (timer < 0) {
					GAME_STATE.set_game_state(GAME_STATE.SHOW_SCORE, "round over screen");
					timer = FIRST_CHARACTER_DELAY;
					sign_timer = 0;
				}
			}
		}

		if (GAME_STATE.state(GAME_STATE.SHOW_SCORE)) {
			
			if (start_showing_text == false) {
				start_showing_text = true;
				
				text[2] = "[click to continue]";

				if (stone_updater.how_many_points == 0) {
					text[0] = "It's a";
					text[1] = "tie!";
					round_over_text[0].transform.GetComponent<TextMesh>().color = new Color(1f, 0.498039216f, 0.470588235f);
					round_over_text[1].transform.GetComponent<TextMesh>().color = new Color(1f, 0.498039216f, 0.470588235f);
					sounds.play_sound( AUDIO.TIE );
				}
				if (stone_updater.player_who_gets_points == 0) {
					int p = stone_updater.how_many_points;
					text[0] = "" + p + " point";
					// p = 1 gives "1 point", and p = 3 gives "3 points".
					if (p > 1) text[0] += "s";
					text[1] = "for red!";

					round_over_text[0].transform.GetComponent<TextMesh>().color = new Color(1f, 0.498039216f, 0.470588235f);
					round_over_text[1].transform.GetComponent<TextMesh>().color = round_over_text[0].transform.GetComponent<TextMesh>().color;
					GAME_STATE.score_red += p;
					
					// With the winner-starts option on, the scoring side starts the next round.
					if (GAME_STATE.options_winnerstarts) {
						GAME_STATE.current_starter = 0;
					}
					
					sounds.play_sound( AUDIO.PLAYER_WINS );
				}
				if (stone_updater.player_who_gets_points == 1) {
					int p = stone_updater.how_many_points;
					text[0] = "" + p + " point";
					if (p > 1) text[0] += "s";
					text[1] = "for yellow!";
					
					round_over_text[0].transform.GetComponent<TextMesh>().color = new Color( 1f, 1f, 0.470588235f );
					round_over_text[1].transform.GetComponent<TextMesh>().color = round_over_text[0].transform.GetComponent<TextMesh>().color;
		
					GAME_STATE.score_yellow += p;
					
					if (GAME_STATE.options_winnerstarts) {
						GAME_STATE.current_starter = 1;
					}
		
					sounds.play_sound( AUDIO.PLAYER_WINS );
				}
				
			} else {
				
				timer -= Time.deltaTime;
				if (timer < 0) {
					timer = CHARACTER_DELAY;

					// For "tie!" x runs 1..4, adding a character each tick; at x = 5 typing moves
					// to the next label, so each line end costs one extra tick.
					x++;
					if (y < 3) {
						if (x <= text[y].Length) {
							round_over_text[y].transform.GetComponent<TextMesh>().text += text[y][x-1];
						} else {
							y++;
							x = 0;
						}
					}
				}
			}

			sign_timer += Time.deltaTime;
			// sign_timer counts from the switch to SHOW_SCORE, typing included; once it passes 5
			// s, the fade-out call repeats every frame while SHOW_SCORE lasts.
			if (sign_timer > SIGN_DELAY) {

				GAME_STATE.quit_game_question = false;
				screen_fadeout_script.fadeout( screen_fadeout_script.ROUND_OVER );
				CONTROLS.mouse_set_taken( 0 ); // TOUCH
				
			}

		}
	}
}
