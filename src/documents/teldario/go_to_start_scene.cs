/*
 * Loads start_scene unless a _GLOBAL_SCRIPTS object exists; otherwise it destroys its own object.
 */
using UnityEngine;

public class go_to_start_scene : MonoBehaviour {

	void Start () {
		if (GameObject.Find("_GLOBAL_SCRIPTS") == null) {
			Application.LoadLevel("start_scene");
		} else {
			Destroy(gameObject);
		}
	}

}
