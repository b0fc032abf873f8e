/*
 * Runs a sliding picture carousel for one option display chosen by the object's name. Start
 * collects the numbered picture objects and parks them at the left hide anchor. Update then reads
 * the matching option from GAME_STATE as a picture index, and update_pic_position animates any
 * change. When the index rises, the new picture slides in from the right while the one below it
 * leaves to the left, and the reverse happens when it falls, over a quarter second at SPEED 4.
 */
using UnityEngine;

public class menu_image_changer : MonoBehaviour {

	const float SPEED = 4.0f;

	string name_beginning = "";
	Transform[] pic;
	int NUMBER_OF_PICS;
	int current_pic;
	int target_pic;
	/// <summary>
	/// Moves from ±1 toward 0; its sign tells which side the incoming picture starts from, and its
	/// size how far it still has to travel.
	/// </summary>
	float phase;

	Transform hide_left;
	Transform hide_right;
	
	void Start () {

		// What pictures to use
		if (gameObject.transform.name == "menu1_red_center") {
			NUMBER_OF_PICS = 12;
			name_beginning = "menu1_red_face_";
			hide_left = GameObject.Find("menu1_red_hide_left").transform;
			hide_right = GameObject.Find("menu1_red_hide_right").transform;
		}
		if (gameObject.transform.name == "menu1_yellow_center") {
			NUMBER_OF_PICS = 12;
			name_beginning = "menu1_yellow_face_";
			hide_left = GameObject.Find("menu1_yellow_hide_left").transform;
			hide_right = GameObject.Find("menu1_yellow_hide_right").transform;
		}
		if (gameObject.transform.name == "menu1_rounds_center") {
			NUMBER_OF_PICS = 5;
			name_beginning = "menu1_rounds_text_";
			hide_left = GameObject.Find("menu1_rounds_hide_left").transform;
			hide_right = GameObject.Find("menu1_rounds_hide_right").transform;
		}
		if (gameObject.transform.name == "menu1_startingshape_center") {
			NUMBER_OF_PICS = 10;
			name_beginning = "menu1_startingshape_";
			hide_left = GameObject.Find("menu1_startingshape_hide_left").transform;
			hide_right = GameObject.Find("menu1_startingshape_hide_right").transform;
		}

		// Find out what pictures exist
		pic = new Transform[NUMBER_OF_PICS];
		for (int i =0; i < NUMBER_OF_PICS; i++) {
			string name = name_beginning;
			// Gives a two-digit suffix: index 3 looks up name_beginning followed by "03", and
			// index 11 by "11".
			if (i < 10) {
				name += "0";
			}
			name += i.ToString();
			pic [i] = GameObject.Find(name).transform;

			pic [i].localScale = hide_left.localScale;
			pic [i].position = hide_left.position;
		}
	}
	
	void Update () {
	
		// Which picture is being shown
		if (gameObject.transform.name == "menu1_red_center") {
			target_pic = GAME_STATE.options_redplayer;
		}
		if (gameObject.transform.name == "menu1_yellow_center") {
			target_pic = GAME_STATE.options_yellowplayer;
		}
		if (gameObject.transform.name == "menu1_rounds_center") {
			// Example: options_rounds 6 gives index 2 and 2 gives index 0; odd counts share the
			// index of the even count below them through integer division.
			target_pic = (GAME_STATE.options_rounds / 2) - 1;
		}
		if (gameObject.transform.name == "menu1_startingshape_center") {
			target_pic = GAME_STATE.options_startingshape;
		}

		// Update 
		update_pic_position();
	}
	
	void update_pic_position () {
		// A change jumps current_pic straight to the target and shrinks every picture to zero at
		// the right anchor, so after a multi-step change only the new picture and its neighbour
		// one index away are drawn.
		if (target_pic < current_pic) {
			current_pic = target_pic;
			phase = -1.0f;
			for (int i =0; i < NUMBER_OF_PICS; i++) {
				pic [i].position = hide_right.position;
				pic [i].localScale = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
		if (target_pic > current_pic) {
			current_pic = target_pic;
			phase = +1.0f;
			for (int i =0; i < NUMBER_OF_PICS; i++) {
				pic [i].position = hide_right.position;
				pic [i].localScale = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}

		// When phase is exactly 0, both branches run in the same frame and agree: the current
		// picture sits at this object's place and scale, and its neighbours sit at the hide
		// anchors.
		if (phase <= 0.0f) {
			pic[current_pic].position = (1.0f + phase) * transform.position + (- phase) * hide_left.position;
			pic[current_pic].localScale = (1.0f + phase) * transform.localScale + (- phase) * hide_left.localScale;

			if (current_pic < NUMBER_OF_PICS - 1) {
				pic[current_pic + 1].position = (- phase) * transform.position + (1.0f + phase) * hide_right.position;
				pic[current_pic + 1].localScale = (- phase) * transform.localScale + (1.0f + phase) * hide_right.localScale;
			}
			
			phase += Time.deltaTime * SPEED;
			if (phase > 0) {
				phase = 0.0f;
			}
		}
		if (phase >= 0.0f) {
			pic[current_pic].position = (1.0f - phase) * transform.position + phase * hide_right.position;
			pic[current_pic].localScale = (1.0f - phase) * transform.localScale + phase * hide_right.localScale;

			if (current_pic > 0) {
				pic[current_pic - 1].position = phase * transform.position + (1.0f - phase) * hide_left.position;
				pic[current_pic - 1].localScale = phase * transform.localScale + (1.0f - phase) * hide_left.localScale;
			}
			
			phase -= Time.deltaTime * SPEED;
			if (phase < 0) {
				phase = 0.0f;
			}
		}
	}
}
