using UnityEngine;

public class bot_face_changer : MonoBehaviour {

	static GameObject[] bot_face = new GameObject[11];
	
	void Start () {
		for (int n = 1; n <= 11; n++) {
			string fx = "bot_face_";
			if (n < 10) fx += "0";
			fx += "" + n;
			bot_face[n-1] = GameObject.Find(fx);
		}
	}
	
	public static void show_face (int index) {
		for (int n = 1; n <= 11; n++) {
			if (n == index) bot_face[n-1].SetActive(true);
			else bot_face[n-1].SetActive(false);
		}
	}
	
	void Update () {
		
	}
}
