/*
 * Draws the bot's intended shot as an arrow: each frame it reads the static bot results, eases the
 * arrow's length and angle toward them, and shows the straight, left or right arrow according to
 * spin.
 */
using UnityEngine;

public class bot_arrow_script : MonoBehaviour {

	private const float MAX_SPEED_Y = 0.1f;
	private const float MAX_SPEED_Z = 10f;
	private const float ROTATION_LIMIT = 0.1f;

	private GameObject straight;
	private GameObject left;
	private GameObject right;
	private Vector3 original_scale;

	private float target_y;
	private float target_z;
	private float speed_y;
	private float speed_z;

	private float y;
	private float z;
	private float r;

	void Start () {
		straight   = GameObject.Find("bot_arrow_straight");
		left       = GameObject.Find("bot_arrow_left");
		right      = GameObject.Find("bot_arrow_right");
		original_scale = transform.localScale;
	}
	
	void Update () {

		transform.localScale = new Vector3(original_scale.x, y, 1f);
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, z));

		// Spin within plus or minus ROTATION_LIMIT counts as straight; e.g. r = -0.3 shows only
		// the left arrow.
		if (r < -ROTATION_LIMIT) {
			straight.SetActive(false);
			left.SetActive(true);
			right.SetActive(false);
		} else if (r > ROTATION_LIMIT) {
			straight.SetActive(false);
			left.SetActive(false);
			right.SetActive(true);
		} else {
			straight.SetActive(true);
			left.SetActive(false);
			right.SetActive(false);
		}

		if (bot.making_move == false) {
			target_y = 0.1f;
			target_z = 0f;
			speed_y = 0f;
			speed_z = 0f;
			r = 0f;
		} else {
			target_y = (float)bot.result_speed_y * 3f;
			target_z = (float)bot.result_speed_x * -600f;
			r = (float)bot.result_rotation;
		}

		// Each frame covers 10% of the remaining gap, e.g. y going from 0 toward 0.5 gives 0.05,
		// then 0.095; the transform set above lags these values by one frame.
		y = 0.9f * y + 0.1f * target_y;
		z = 0.9f * z + 0.1f * target_z;
		
	}
}
