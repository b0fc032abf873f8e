using UnityEngine;

public class title_temp_script : MonoBehaviour {

	float t;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;

		// Sway stays within ±15°, ±15° and ±2° on x, y and z.
		transform.localRotation = Quaternion.Euler(Mathf.Sin(0.25f*t)*15f,Mathf.Cos(0.32f*t)*15f,Mathf.Cos(0.177f*t)*2f);
	}
}
