/*
 * Draws the smart-path preview. While options_smartpath is on, each frame copies stone_updater's
 * simulated swipe points into a LineRenderer and fades its material. When off, the line is moved
 * away to (100, 100). visible() resets alpha to 0.8.
 */
using UnityEngine;

public class swipe_visualization_script : MonoBehaviour
{
	private LineRenderer line_renderer;

	private stone_updater stones;

	private float alpha;

	public Material material;

	private void Start()
	{
		line_renderer = GetComponent<LineRenderer>();
		find_stones();
		alpha = 0f;
	}

	private void find_stones()
	{
		stones = GameObject.Find("_game_functions").GetComponent<stone_updater>();
		line_renderer.material = material;
	}

	public void visible()
	{
		alpha = 0.8f;
	}

	private void Update()
	{
		if (!stones)
		{
			find_stones();
		}
		if (!GAME_STATE.options_smartpath)
		{
			transform.position = new Vector3(100f, 100f, 0f);
			return;
		}
		Debug.Log("drawing simulation. len=" + stones.swipe_simulation_length);
		transform.position = new Vector3(0f, 0f, 0f);
		for (int i = 0; i <= stones.swipe_simulation_length; i++)
		{
			line_renderer.SetPosition(i, stones.swipe_simulation_point(i));
		}
		// Positions after the simulated length, up to index 99, repeat the last simulated point,
		// so the unused tail collapses onto it.
		for (int i = stones.swipe_simulation_length + 1; i < 100; i++)
		{
			line_renderer.SetPosition(i, stones.swipe_simulation_point(stones.swipe_simulation_length));
		}
		// At 0.05 per second, fading from 0.8 to 0 takes 16 s.
		alpha -= 0.05f * Time.deltaTime;
		if (alpha < 0f)
		{
			alpha = 0f;
		}
		Debug.Log("swpivisualization:: aplha=" + alpha);
		material.color = new Color(0f, 0.2f, 0.3f, alpha);
	}
}
