using UnityEngine;

public class go_to_main_menu : MonoBehaviour {

	void Update () {
	
	}
}
