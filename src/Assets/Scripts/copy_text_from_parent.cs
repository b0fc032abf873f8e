/*
 * Copies the parent's TextMesh text onto this object's TextMesh every frame.
 */
using UnityEngine;

public class copy_text_from_parent : MonoBehaviour {

	Transform parent;

	void Start () {
		parent = transform.parent;
	}

	void Update () {
		transform.GetComponent<TextMesh>().text = parent.GetComponent<TextMesh>().text;
	}
}
