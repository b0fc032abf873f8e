/*
 * Keeps this component's GameObject alive across scene loads, from Start onward.
 */
using UnityEngine;

public class dont_destroy_on_load : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
}
