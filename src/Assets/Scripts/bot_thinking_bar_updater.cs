/*
 * Stretches the bar's width to the bot's thinking progress, clamped to 0..1, and keeps the height
 * and depth it had at start.
 */
using UnityEngine;

public class bot_thinking_bar_updater : MonoBehaviour {

	Vector3 scale;
	float scale_x;
	
	void Start () {
		scale = transform.localScale;
		scale_x = 0f;
	}
	
	void Update () {
		scale_x = bot.bot_thinking_bar;
		if (scale_x < 0f) scale_x = 0f;
		if (scale_x > 1f) scale_x = 1f;
		transform.localScale = new Vector3(scale_x, scale.y, scale.z);
	}
}
