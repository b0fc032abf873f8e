/*
 * Sets x scale to y * screen_width / screen_height each frame, keeping y and forcing z to 1. For
 * example, at 1920x1080 with y 10, x becomes about 17.78.
 */
using UnityEngine;

public class stretch_to_screen : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3 (transform.localScale.y * menu_functions.screen_width / menu_functions.screen_height, 
		                                    transform.localScale.y, 
		                                    1.0f);
	}
}
