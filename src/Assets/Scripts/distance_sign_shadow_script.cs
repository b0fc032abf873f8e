/*
 * Makes a shadow copy of the parent label: it copies the text and sits SHADOW_DISTANCE right and
 * down, 0.1 further along z.
 */
using UnityEngine;

public class distance_sign_shadow_script : MonoBehaviour {

	private const float SHADOW_DISTANCE = 0.015f;

	Transform parent;

	void Start () {
		parent = transform.parent;
	}

	void Update () {
		transform.position = parent.position + new Vector3(SHADOW_DISTANCE, -SHADOW_DISTANCE, 0.1f);
		gameObject.GetComponent<TextMesh>().text = parent.gameObject.GetComponent<TextMesh>().text;
	}
}
