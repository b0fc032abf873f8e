using UnityEngine;

public class go_to_start_scene : MonoBehaviour {

	void Start () {
		var gg_scripts = GameObject.Find("_GLOBAL_SCRIPTS");
		if (gg_scripts == null) {
			Application.LoadLevel("start_scene");
		} else {
			Destroy(gameObject);
		}
	}

}
