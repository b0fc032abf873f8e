/*
 * Places distance labels over the stones that stone_updater reports as nearest and second nearest,
 * scales them with camera zoom and parks unused labels out of view.
 */
using UnityEngine;

public class distance_sign_script : MonoBehaviour {

	private const int NUMBER_OF_DISTANCE_SIGNS = 6;

	private GameObject camera;

	private GameObject[] nearest_sign = new GameObject[NUMBER_OF_DISTANCE_SIGNS];
	private GameObject[] second_sign = new GameObject[NUMBER_OF_DISTANCE_SIGNS];
	
	void Start () {
		find_signs();
		find_camera();
	}

	void find_camera () {
		camera = GameObject.Find("Main Camera");
	}

	void find_signs () {
		for (int n = 0; n < NUMBER_OF_DISTANCE_SIGNS; n++) {
			nearest_sign[n] = GameObject.Find("nearest_sign_text_" + n);
			second_sign[n] = GameObject.Find("second_sign_text_" + n);
		}
	}

	void Update () {
		// Labels grow as the view zooms out: orthographic size 1 gives 1, size 2 gives 1.5, and
		// larger sizes approach 2.
		float size = 2f - 1f / camera.camera.orthographicSize;
	
		for (int n = 0; n < NUMBER_OF_DISTANCE_SIGNS; n++) {
	
			// Signs past the reported count move to (1000, 1000), out of view; every sign in a
			// group shows the same shared distance.
			if (n < stone_updater.nearest_count) {
				// Stone positions are offsets from this object, and the label is raised 0.2 in y
				// above each one.
				nearest_sign[n].transform.position = transform.position + stone_updater.nearest_stone_position[n] + new Vector3(0f, 0.2f, 0f);
				nearest_sign[n].transform.localScale = new Vector3(size, size, 1);
				nearest_sign[n].GetComponent<TextMesh>().text = "" + stone_updater.nearest_stone_distance + "cm";
			} else {
				nearest_sign[n].transform.position = new Vector3(1000f, 1000f, 0f);
			}
		
			if (n < stone_updater.second_nearest_count) {
				second_sign[n].transform.position = transform.position + stone_updater.second_nearest_stone_position[n] + new Vector3(0f, 0.2f, 0f);
				second_sign[n].transform.localScale = new Vector3(size, size, 1);
				second_sign[n].GetComponent<TextMesh>().text = "" + stone_updater.second_nearest_stone_distance + "cm";
			} else {
				second_sign[n].transform.position = new Vector3(1000f, 1000f, 0f);
			}
		}
	}
}
