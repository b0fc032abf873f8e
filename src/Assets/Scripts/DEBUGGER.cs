/*
 * Writes the text to the log through Debug.Log.
 */
using UnityEngine;

public class DEBUGGER {

	public static void print (string text) {
		Debug.Log (text);
	}
}
