/*
 * Animates a scrolling menu background. MenuBackgroundAnim slides its texture offset back and
 * forth and, when flash is on, spawns flashPref copies at random spots as its children on two
 * independent timers. FlashScrip destroys its own object about 0.1 seconds after Start.
 */
using UnityEngine;

public class FlashScrip : MonoBehaviour
{
	private float deathTime;

	private static float lifeTime = 0.1f;

	private void Start()
	{
		// The deadline uses fixed-step time, which matches the check in Update.
		deathTime = Time.fixedTime + lifeTime;
	}

	private void Update()
	{
		if (Time.fixedTime > deathTime)
		{
			Destroy(gameObject);
		}
	}
}
public class MenuBackgroundAnim : MonoBehaviour
{
	public float X_MUL = 1f;

	public float Y_OFF;

	public GameObject flashPref;

	public bool flash = true;

	private float nextFlash0;

	private float nextFlash1 = 0.1f;

	private float xOff;

	private bool right = true;

	private void Start()
	{
	}

	private void Update()
	{
		if (xOff >= 0.5f)
		{
			right = false;
		}
		else if (xOff <= 0f)
		{
			right = true;
		}
		if (right)
		{
			// Speed depends on distance from the midpoint 0.25. For xOff between 0.05 and 0.45 the
			// factor is 0.1. At xOff 0 or 0.5 it is min(0.1, 0.3 - 0.25) = 0.05, so the slide
			// slows near each turnaround.
			xOff += Time.deltaTime * 0.15f * Mathf.Min(0.1f, 0.3f - Mathf.Abs(xOff - 0.25f));
		}
		else
		{
			xOff -= Time.deltaTime * 0.15f * Mathf.Min(0.1f, 0.3f - Mathf.Abs(xOff - 0.25f));
		}
		renderer.material.SetTextureOffset("_MainTex", new Vector2(xOff * X_MUL, Y_OFF));
		if (!flash)
		{
			return;
		}
		if (Time.fixedTime > nextFlash0)
		{
			// Flashes land at x from -2.5 to 2.5, y from 0 to 5, and z 9.99. The timers start at 0
			// and 0.1, so both fire early. After that they repeat every 1 s and every 0.9 s.
			float x = 5f * (Random.value - 0.5f);
			float y = 5f * Random.value;
			GameObject flash0 = (GameObject)Instantiate(flashPref, new Vector3(x, y, 9.99f), Quaternion.identity);
			flash0.transform.parent = transform;
			nextFlash0 = Time.fixedTime + 1f;
		}
		if (Time.fixedTime > nextFlash1)
		{
			float x2 = 5f * (Random.value - 0.5f);
			float y2 = 5f * Random.value;
			GameObject flash1 = (GameObject)Instantiate(flashPref, new Vector3(x2, y2, 9.99f), Quaternion.identity);
			flash1.transform.parent = transform;
			nextFlash1 = Time.fixedTime + 0.9f;
		}
	}
}
