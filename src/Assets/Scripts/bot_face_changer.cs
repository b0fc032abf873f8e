/*
 * Finds the bot face objects at start and lets show_face make only the one with the given 1-based
 * index active.
 */
using UnityEngine;

public class bot_face_changer : MonoBehaviour {

	static GameObject[] bot_face = new GameObject[GAME_STATE.BOT_MAX];
	
	void Start () {
		for (int n = 1; n <= GAME_STATE.BOT_MAX; n++) {
			string face_name = "bot_face_";
			// Pads to two digits: n = 3 gives bot_face_03.
			if (n < 10) face_name += "0";
			face_name += "" + n;
			bot_face[n-1] = GameObject.Find(face_name);
		}
	}
	
	public static void show_face (int index) {
		for (int n = 1; n <= GAME_STATE.BOT_MAX; n++) {
			if (n == index) bot_face[n-1].SetActive(true);
			else bot_face[n-1].SetActive(false);
		}
	}
	
	void Update () {
		
	}
}
