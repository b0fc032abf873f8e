/*
 * Turns the player's mouse swipe into a curling throw, or lets a bot throw, while the game is in
 * STARTSWIPE. When each throw phase begins, Update decides whether the stone to throw belongs to a
 * bot. It then either polls the bot until its move is ready, or reads the mouse in panel-local
 * units and tracks the swipe. Swipe samples fill an 80-point buffer. recognize_path turns that
 * buffer into x speed, y speed and rotation, which go to stone_updater for the throw, and also for
 * a live simulation when smart path is on. The panel slides between hidden and visible positions,
 * and a small UI stone eases toward the finger.
 */
using UnityEngine;

public class swipe_start : MonoBehaviour
{
	private Vector3 VISIBLE_POSITION = new Vector3(0.0f, -3.2f, 0.0f);

	private Vector3 HIDE_POSITION = new Vector3(0.0f, -7f, 0.0f);

	/// <summary>
	/// Runs from 0 (HIDE_POSITION) to 1 (VISIBLE_POSITION) and changes by deltaTime / HIDE_TIME
	/// each frame, so a full slide takes 0.2 s.
	/// </summary>
	private float move_timer;

	private bool visible;

	/// <summary>
	/// Index 0 is the red UI stone and index 1 the yellow one. The one shown is
	/// get_stone_to_throw() % 2.
	/// </summary>
	private Transform[] stone = new Transform[2];

	private float mouse_x;

	private float mouse_y;

	private const float HIDE_TIME = 0.2f;

	private const float GUI_STONE_START_X = 0.0f;

	private const float GUI_STONE_START_Y = -0.7f;

	private const int MAX_PATH_POINTS = 80;

	private const float SPEED_COEFFICIENT_X = 0.011f;

	private const float SPEED_COEFFICIENT_Y = 0.02f;

	private const float ROTATION_COEFFICIENT = 0.6f;

	public GameObject stone_prefab;

	private GameObject gui_camera;

	private float gui_stone_position_x;

	private float gui_stone_position_y;

	private float gui_stone_target_x;

	private float gui_stone_target_y;

	private float swipe_start_x;

	private float swipe_start_y;

	private float swipe_timer;

	private float gui_stone_speed;

	/// <summary>
	/// Holds swipe points in panel-local units, with each point's swipe_timer value in path_timer.
	/// Only the first path_length entries belong to the current swipe.
	/// </summary>
	private Vector2[] path = new Vector2[MAX_PATH_POINTS];

	private float[] path_timer = new float[MAX_PATH_POINTS];

	private int path_length;

	private float graphics_scalar;

	public static bool swiping;

	private double swipe_result_speed_x;

	private double swipe_result_speed_y;

	private double swipe_result_rotation;

	private stone_updater stones;

	/// <summary>
	/// Set whenever the state leaves STARTSWIPE or a bot throw launches, so the bot-or-human check
	/// runs once at the start of the next swipe phase.
	/// </summary>
	private bool need_to_check_is_it_bot_or_human;

	/// <summary>
	/// 0 means a human throws. Otherwise it holds the option value of the side to throw and is
	/// passed to bot.make_move.
	/// </summary>
	private int bot_index;

	private void Start()
	{
		move_timer = 0f;
		visible = true;
		swiping = false;
		stone[0] = GameObject.Find("ui_stone_red").transform;
		stone[1] = GameObject.Find("ui_stone_yellow").transform;
		stone[0].FindChild("image_red").gameObject.SetActive(true);
		stone[0].FindChild("image_yellow").gameObject.SetActive(false);
		stone[1].FindChild("image_red").gameObject.SetActive(false);
		stone[1].FindChild("image_yellow").gameObject.SetActive(true);
		for (int i = 0; i < 2; i++)
		{
			stone[i].localScale = new Vector3(0.3f, 0.3f, 1f);
		}
		gui_camera = GameObject.Find("GUI Camera");
		mouse_x = 0f;
		mouse_y = 0f;
		gui_stone_position_x = 0f;
		gui_stone_position_y = 0f;
		gui_stone_speed = 1f;
		path_length = 0;
		swipe_timer = 0f;
		find_stones();
	}

	private void find_stones()
	{
		stones = GameObject.Find("_game_functions").GetComponent<stone_updater>();
	}

	private void Update()
	{
		// calculate_mouse_position needs this camera, so it is searched for again each frame until
		// found.
		if (!gui_camera)
		{
			gui_camera = GameObject.Find("GUI Camera");
		}
		if (GAME_STATE.state(GAME_STATE.STARTSWIPE))
		{
			DEBUGGER.print("swipe start. update()");
			if (!stones)
			{
				find_stones();
			}
			if (need_to_check_is_it_bot_or_human)
			{
				check_is_it_bot_or_human();
			}
			if (bot_index == 0)
			{
				calculate_mouse_position();
				check_if_swiping();
				visible = true;
			}
			else
			{
				bot.make_move(bot_index);
				// The bot may need several frames. Once its move is ready, the flag is cleared,
				// the next phase rechecks who throws, and the throw starts with the bot's values.
				if (bot.move_ready)
				{
					bot.move_ready = false;
					need_to_check_is_it_bot_or_human = true;
					stones.start_new_throw(bot.result_speed_x, bot.result_speed_y, bot.result_rotation);
					GAME_STATE.set_game_state(GAME_STATE.PLAYER_THROWING, "swipe_start: bot move ready");
				}
				visible = false;
			}
			DEBUGGER.print("swipe start. update() finished.");
		}
		else
		{
			need_to_check_is_it_bot_or_human = true;
			visible = false;
		}
		// Runs in every state, so the panel keeps sliding in or out outside STARTSWIPE too.
		calculate_swipe_screen_position();
	}

	private void check_is_it_bot_or_human()
	{
		DEBUGGER.print("*** checking is it human or computer.");
		int stone_to_throw = stone_updater.get_stone_to_throw();
		bool red_starts = GAME_STATE.red_starts();
		int options_redplayer = GAME_STATE.options_redplayer;
		int options_yellowplayer = GAME_STATE.options_yellowplayer;
		bot_index = 0;
		DEBUGGER.print("*** stoneind=" + stone_to_throw + "  redst=" + red_starts + "  r=" + options_redplayer + "  y=" + options_yellowplayer);
		int red_parity = 0;
		if (red_starts)
		{
			red_parity = 0;
		}
		// A stone whose index parity equals red_parity counts as red's, the other parity as
		// yellow's. A side is a bot when its option value is above zero.
		if (stone_to_throw % 2 == red_parity && options_redplayer > 0)
		{
			bot_index = options_redplayer;
			DEBUGGER.print("***** RED IS BOT. bot index=" + bot_index);
		}
		if (stone_to_throw % 2 != red_parity && options_yellowplayer > 0)
		{
			bot_index = options_yellowplayer;
			DEBUGGER.print("***** YELLOW IS BOT. bot index=" + bot_index);
		}
		need_to_check_is_it_bot_or_human = false;
	}

	private void calculate_swipe_screen_position()
	{
		if (visible)
		{
			move_timer += Time.deltaTime / HIDE_TIME;
			if (move_timer > 1f)
			{
				move_timer = 1f;
			}
		}
		else
		{
			move_timer -= Time.deltaTime / HIDE_TIME;
			if (move_timer < 0f)
			{
				move_timer = 0f;
			}
		}
		// Linear blend: with move_timer 0.5, y = -7 + 0.5 * 3.8 = -5.1.
		transform.position = HIDE_POSITION + move_timer * (VISIBLE_POSITION - HIDE_POSITION);
	}

	private void calculate_mouse_position()
	{
		float scale = transform.localScale.x;
		float position_x = transform.position.x;
		float position_y = transform.position.y;
		float camera_x = gui_camera.transform.position.x;
		float camera_y = gui_camera.transform.position.y;
		float orthographicSize = gui_camera.transform.camera.orthographicSize;
		// Pixels are normalised by screen height, so the screen centre is 0 and the top and bottom
		// are ±1. For example, x = 1920 on a 1920x1080 screen gives (3840 - 1920) / 1080 ≈ 1.78.
		mouse_x = (Input.mousePosition.x * 2f - Screen.width) / Screen.height;
		mouse_y = (Input.mousePosition.y * 2f - Screen.height) / Screen.height;
		mouse_x = mouse_x * orthographicSize - camera_x;
		mouse_y = mouse_y * orthographicSize - camera_y;
		// Made relative to this panel, so one unit equals half the panel's x scale.
		mouse_x = (mouse_x - position_x) * 2f / scale;
		mouse_y = (mouse_y - position_y) * 2f / scale;
	}

	private void check_if_swiping()
	{
		int active_stone = stone_updater.get_stone_to_throw() % 2;
		// Scales stone offsets to world units and grows with the panel scale. For example, scale
		// 1.5 gives (1.5 - 0.5) * 0.45 = 0.45.
		graphics_scalar = (transform.localScale.x - 0.5f) * 0.45f;
		// The stone that is not being thrown is moved far away.
		stone[1 - active_stone].position = new Vector3(1000f, 1000f, 0f);
		bool swipe_finished = false;
		if (!swiping)
		{
			if (CONTROLS.mouse_pressed(0) && !GAME_STATE.quit_game_question)
			{
				if (mouse_x > -0.9f && mouse_x < 0.9f && mouse_y > -1f && mouse_y < 0.9f)
				{
					swiping = true;
					swipe_timer = 0f;
					empty_swiping_path();
					add_to_swiping_path(new Vector2(mouse_x, mouse_y), swipe_timer);
					swipe_start_x = mouse_x;
					// Shifting by GUI_STONE_START_Y makes offset_y equal -0.7, the rest height, at
					// the press point, so the UI stone follows the finger from where it sits.
					swipe_start_y = mouse_y - GUI_STONE_START_Y;
				}
				else if (mouse_y > 0.9f)
				{
					// A press above the stone area starts a track preview instead of a swipe.
					GameObject.Find("Main Camera").GetComponent<game_camera_script>().start_previewing_track();
				}
			}
		}
		else
		{
			// Once swiping, the pointer may range wider than the start area; leaving that range
			// ends the swipe. The stone target is the finger offset clamped to ±1.
			if (mouse_x > -1.5f && mouse_x < 1.5f && mouse_y > -1f && mouse_y < 5f)
			{
				swipe_timer += Time.deltaTime;
				gui_stone_speed = 15f;
				float offset_x = mouse_x - swipe_start_x;
				float offset_y = mouse_y - swipe_start_y;
				gui_stone_target_x = Mathf.Max(Mathf.Min(offset_x, 1f), -1f);
				gui_stone_target_y = Mathf.Max(Mathf.Min(offset_y, 1f), -1f);
				add_to_swiping_path(new Vector2(mouse_x, mouse_y), swipe_timer);
			}
			else
			{
				swipe_finished = true;
			}
			if (!CONTROLS.mouse_pressed(0))
			{
				swipe_finished = true;
			}
			// With smart path on and at least 10 points, recognition reruns each frame to drive
			// the preview. Swipes past 1.2 s are passed as not recognized.
			if (GAME_STATE.options_smartpath && path_length >= 10)
			{
				DEBUGGER.print("swipe start: request simulation");
				bool recognized = recognize_path();
				DEBUGGER.print("swipe start: request simulation->recognized");
				if (swipe_timer > 1.2)
				{
					recognized = false;
				}
				stones.simulate_swipe_result(swipe_result_speed_x, swipe_result_speed_y, swipe_result_rotation, recognized);
				DEBUGGER.print("swipe start: request simulation->simulated.");
			}
		}
		// The press is marked taken either way. A throw starts only if the path is recognized and
		// took under 1.2 s.
		if (swipe_finished)
		{
			CONTROLS.mouse_set_taken(0);
			swiping = false;
			if (recognize_path() && swipe_timer < 1.2)
			{
				stones.start_new_throw(swipe_result_speed_x, swipe_result_speed_y, swipe_result_rotation);
				GAME_STATE.set_game_state(GAME_STATE.PLAYER_THROWING, "swipe_start: swipe ok");
			}
		}
		// On release the path is cleared and the stone eases back to its rest spot at the slower
		// speed 3.
		if (!CONTROLS.mouse_pressed(0))
		{
			swiping = false;
			empty_swiping_path();
			gui_stone_target_x = GUI_STONE_START_X;
			gui_stone_target_y = GUI_STONE_START_Y;
			gui_stone_speed = 3f;
		}
		// Exponential smoothing. At deltaTime 0.02 and speed 15, blend is 0.3, so the stone covers
		// 30% of the remaining gap. The 0.5 cap limits any frame to half the gap.
		float blend = Mathf.Min(Time.deltaTime * gui_stone_speed, 0.5f);
		gui_stone_position_x = (1f - blend) * gui_stone_position_x + blend * gui_stone_target_x;
		gui_stone_position_y = (1f - blend) * gui_stone_position_y + blend * gui_stone_target_y;
		stone[active_stone].position = transform.position + new Vector3(gui_stone_position_x * graphics_scalar, gui_stone_position_y * graphics_scalar, VISIBLE_POSITION.z - 1f);
	}

	private void add_to_swiping_path(Vector2 position, float timer)
	{
		float min_distance = 0.03f;
		// The first point is always stored. Later calls refresh the last point's time and append
		// only when the buffer has room and the point lies more than 0.03 units away, so a still
		// pointer stretches the last sample's time.
		if (path_length == 0)
		{
			path[path_length] = position;
			path_timer[path_length] = timer;
			path_length++;
		}
		else
		{
			path_timer[path_length - 1] = timer;
			if (path_length < MAX_PATH_POINTS && Vector2.Distance(path[path_length - 1], position) > min_distance)
			{
				path[path_length] = position;
				path_timer[path_length] = timer;
				path_length++;
			}
		}
		// vertical_speed is the y rise of the newest segment over the gap between its two stored
		// times, and stays 100 with a single point. While fewer than 5 points exist, a value under
		// 2.6 ends the swipe.
		float vertical_speed = 100f;
		if (path_length > 1)
		{
			vertical_speed = (path[path_length - 1].y - path[path_length - 2].y) / (path_timer[path_length - 1] - path_timer[path_length - 2]);
		}
		if (path_length < 5 && vertical_speed < 2.6f)
		{
			swiping = false;
		}
	}

	private void empty_swiping_path()
	{
		// Only positions are zeroed; path_timer entries are overwritten as points are added.
		path_length = 0;
		for (int i = 0; i < MAX_PATH_POINTS; i++)
		{
			path[i] = new Vector2(0f, 0f);
		}
	}

	private bool recognize_path()
	{
		// Rejects paths with fewer than 3 points, or whose time from the second sample to the last
		// is under 0.02 s or over 1.4 s.
		bool recognized = true;
		if (path_length < 3)
		{
			recognized = false;
		}
		if (recognized && path_timer[path_length - 1] - path_timer[1] < 0.02f)
		{
			recognized = false;
		}
		if (recognized && path_timer[path_length - 1] - path_timer[1] > 1.4f)
		{
			recognized = false;
		}
		if (recognized)
		{
			Vector2 start = path[0];
			// sample_index is 70% into the path; 20 points give 14. The loop sums unit vectors
			// from the start to points 1..14, then jumps to the last point. That is 15 vectors,
			// averaged over 17.
			int sample_index = (int)(path_length * 0.7);
			float swipe_length = path[sample_index].y - start.y;
			float direction_x = 0f;
			float direction_y = 0f;
			for (int i = 1; i <= sample_index + 1 && i < path_length; i++)
			{
				if (i == sample_index + 1)
				{
					i = path_length - 1;
				}
				float angle = (float)stone_math.get_absolute_angle(start.x, start.y, path[i].x, path[i].y);
				direction_x += Mathf.Cos(angle);
				direction_y += Mathf.Sin(angle);
			}
			// Dividing by elapsed time makes these speeds. x uses the time up to the 70% point; y
			// weights that point 70% and the end 30%. Each adds 0.03 s.
			direction_x = direction_x / (sample_index + 3) / (path_timer[sample_index] - path_timer[1] + 0.03f);
			direction_y = direction_y / (sample_index + 3) / (path_timer[path_length - 1] * 0.3f + path_timer[sample_index] * 0.7f - path_timer[1] + 0.03f);
			float base_speed = 0.1f;
			direction_x *= SPEED_COEFFICIENT_X * swipe_length;
			direction_y *= -SPEED_COEFFICIENT_Y * swipe_length;
			swipe_result_speed_x = direction_x;
			// y is averaged with base_speed 0.1, so a direction_y of 0.3 gives 0.2. A negative
			// direction_y rejects the path.
			swipe_result_speed_y = direction_y * 0.5f + base_speed * 0.5f;
			if (direction_y < 0f)
			{
				recognized = false;
			}
			swipe_result_rotation = 0.0;
			// Spin needs more than 4 points. With 10 points, the middle averages indices 3–6 and
			// the end averages 8–9. The end, taken relative to the middle, is rotated by the
			// start-to-middle angle less a fixed offset, and its x times 0.6 becomes the rotation.
			if (path_length > 4)
			{
				int first_index = (int)(path_length * 0.3f);
				int middle_index = (int)(path_length * 0.6f);
				int last_index = (int)(path_length * 0.8f);
				int end_index = path_length - 1;
				double start_x = start.x;
				double start_y = start.y;
				double middle_x = path[first_index].x;
				double middle_y = path[first_index].y;
				double end_x = path[last_index].x;
				double end_y = path[last_index].y;
				if (middle_index > first_index)
				{
					for (int j = first_index + 1; j <= middle_index; j++)
					{
						middle_x += path[j].x;
						middle_y += path[j].y;
					}
					middle_x /= middle_index - first_index + 1;
					middle_y /= middle_index - first_index + 1;
				}
				if (end_index > last_index)
				{
					for (int k = last_index + 1; k <= end_index; k++)
					{
						end_x += path[k].x;
						end_y += path[k].y;
					}
					end_x /= end_index - last_index + 1;
					end_y /= end_index - last_index + 1;
				}
				double start_angle = stone_math.get_absolute_angle(start_x, start_y, middle_x, middle_y) - 4.7123849999999994;
				end_x -= middle_x;
				end_y -= middle_y;
				stone_math.rotate(ref end_x, ref end_y, -start_angle);
				swipe_result_rotation = ROTATION_COEFFICIENT * end_x;
			}
		}
		return recognized;
	}
}
