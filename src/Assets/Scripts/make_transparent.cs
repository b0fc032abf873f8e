using UnityEngine;

public class make_transparent : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// White with alpha 0.1. Using renderer.material gives this object its own material copy.
		Color color = new Color(1.0f,1.0f,1.0f,0.1f);
		gameObject.renderer.material.color = color;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
