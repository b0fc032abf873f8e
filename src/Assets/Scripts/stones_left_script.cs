/*
 * Shows the stones left as four red and four yellow icons, hiding each one once the throw index
 * from stone_updater passes it, and puts next_stone_circle over the next stone's icon. While
 * stones move, the index is raised by one and the circle is parked out of view.
 */
using UnityEngine;

public class stones_left_script : MonoBehaviour {

	GameObject circle;
	GameObject[] red = new GameObject[4];
	GameObject[] yellow = new GameObject[4];

	void Start () {
		find_signs();
	}

	void find_signs () {
		for (int n = 0; n < 4; n++) {
			red[n] = GameObject.Find("stones_left_red_" + n);
			yellow[n] = GameObject.Find("stones_left_yellow_" + n);
		}

		circle = GameObject.Find("next_stone_circle");
	}

	void Update () {
		int index = stone_updater.get_stone_to_throw();

		if (GAME_STATE.state(GAME_STATE.PHYSICS)) {
			index ++;
			circle.transform.position = new Vector3(1000f, 1000f, 0f);
		}

		if (GAME_STATE.red_starts()) {

			for (int n = 0; n < 4; n++) {

				// When red starts, throws 10..17 alternate red then yellow: index 13 hides red 0,
				// red 1 and yellow 0.
				if (index > n * 2 + 10) {
					red[n].SetActive(false);
				} else {
					red[n].SetActive(true);
				}

				if (index > n * 2 + 11) {
					yellow[n].SetActive(false);
				} else {
					yellow[n].SetActive(true);
				}
			}
			
			if (GAME_STATE.state(GAME_STATE.PHYSICS) == false) {
				if (index < 18) {
					
					// An even index is red: 12 puts the circle on red[1], and 13 on yellow[1].
					if (index % 2 == 0) {
						circle.transform.position = red[(index-10) / 2].transform.position + new Vector3(0f, 0f, -1f);
					} else {
						circle.transform.position = yellow[(index-11) / 2].transform.position + new Vector3(0f, 0f, -1f);
					}
					
				}
			}
			
		} else {

			for (int n = 0; n < 4; n++) {
	
				if (index > n * 2 + 11) {
					yellow[n].SetActive(false);
				} else {
					yellow[n].SetActive(true);
				}

				// When yellow starts, throws shift to 11..18, with yellow first.
				if (index > n * 2 + 12) {
					red[n].SetActive(false);
				} else {
					red[n].SetActive(true);
				}
			}

			if (GAME_STATE.state(GAME_STATE.PHYSICS) == false) {
				if (index < 19) {
					
					// Integer division picks the icon: 12 gives red[(12-11)/2] = red[0], and 11
					// gives yellow[0].
					if (index % 2 == 0) {
						circle.transform.position = red[(index-11) / 2].transform.position + new Vector3(0f, 0f, -1f);
					} else {
						circle.transform.position = yellow[(index-10) / 2].transform.position + new Vector3(0f, 0f, -1f);
					}
					
				}
			}
			
		}
	}
}
