/*
 * Simulates and displays twenty sliding stones on a scoring target and decides who scores at the
 * end of a round. Start creates one object per stone and places the stones in the configured
 * starting shape. Each Update turns elapsed time into fixed physics steps, runs update_physics
 * only while the game state is PHYSICS, then copies positions and angles onto the transforms. When
 * every stone has stopped, update_physics moves to the next stone to throw and switches the state
 * to WAIT, or runs calculate_score and switches to GAME_OVER after the last throw. A second set of
 * arrays ending in 2 lets simulate_throw and simulate_swipe_result predict a throw without
 * changing the live stones.
 */
using UnityEngine;

public class stone_updater : MonoBehaviour {

    //constants

    public const int NUMBER_OF_STONES = 20;
    /// <summary>
    /// Used as the sprite scale, as the spacing unit of the starting shapes, and as the
    /// centre-to-centre contact distance in the collision tests, so stones touch when their centres
    /// are 0.4 apart.
    /// </summary>
    public const float STONE_RADIUS = 0.4f;
    public const double PI = 3.14159265358979323846264338327950288419716939937510582;
    /// <summary>
    /// This is 1/120 s, so Update runs 120 physics steps per second of game time, whatever the
    /// frame rate.
    /// </summary>
    public const float PHYSICS_UPDATE_INTERVAL = 0.008333334f;

    /// <summary>
    /// Every thrown stone is placed here at x = 0 before launch; it lies below the -18 edge of the
    /// stopping zone checked in update_physics, so a stone waiting there is not taken out of play.
    /// </summary>
    public const float STONE_START_Y = -18.3f;

    //first stone of an end, when red or yellow starts
    public const int RED_STONE = 10;
    public const int YELLOW_STONE = 11;



    //constants of physics 
    private const double SPEED_COEFFICIENT = 0.9945;
    private const double ROTATION_COEFFICIENT = 0.995;
    /// <summary>
    /// The curl angle per step is rotation / (SPIN_LIMITER_SLOW + SPIN_LIMITER_FAST * speed), so
    /// slow stones curl more; with rotation 0.01, speed 0.02 gives about 0.0001 and speed 0.002
    /// gives about 0.001. The slow term keeps the divisor above zero when speed is 0.
    /// </summary>
    private const double SPIN_LIMITER_SLOW = 0.0001;
    private const double SPIN_LIMITER_FAST = 5000;
    /// <summary>
    /// A stone counts as stopped only when both its speed and the absolute value of its rotation
    /// are below these limits.
    /// </summary>
    private const double STOP_SPEED = 0.0003;
    private const double STOP_ROTATION = 0.0015;
    /// <summary>
    /// Crossing x = ±2.3 takes a stone out of play; the sliding area is treated as running from -3
    /// to 3 in x and -20 to 4 in y.
    /// </summary>
    private const double BOARD_LIMIT_X = 2.3;
    
    //references to game objects
    Transform[] stone = new Transform[NUMBER_OF_STONES];
    Transform[] stone_highlight = new Transform[NUMBER_OF_STONES];
    Transform[] stone_shadow = new Transform[NUMBER_OF_STONES];
    public GameObject stone_prefab;
    /// <summary>
    /// Looked up by object name in Start and again in Update while it is still null.
    /// </summary>
    game_camera_script camera;

    //private vars
    double[] x  = new double[NUMBER_OF_STONES];
	double[] y  = new double[NUMBER_OF_STONES];
	double[] speed_x  = new double[NUMBER_OF_STONES];
	double[] speed_y  = new double[NUMBER_OF_STONES];
	double[] angle  = new double[NUMBER_OF_STONES];
	double[] rotation  = new double[NUMBER_OF_STONES];
    /// <summary>
    /// Set back to true at the start of every step and cleared for both stones of a contact, so
    /// touching stones change speed but do not move in that step.
    /// </summary>
    bool[] can_move = new bool[NUMBER_OF_STONES];
    /// <summary>
    /// Only stones with this flag can be picked by make_camera_follow_a_stone.
    /// </summary>
    bool[] can_be_camera_target = new bool[NUMBER_OF_STONES];
    /// <summary>
    /// Only stones in play collide, count as nearest stones and take part in scoring;
    /// calculate_score also clears this for stones outside the scoring circle.
    /// </summary>
    bool[] in_the_game = new bool[NUMBER_OF_STONES];
    /// <summary>
    /// Written by calculate_score; remove_other_stones slides away every stone whose entry is
    /// false.
    /// </summary>
    bool[] produces_score = new bool[NUMBER_OF_STONES];

    double camera_last_size = 1;

    /// <summary>
    /// Holds elapsed time not yet used up by physics steps.
    /// </summary>
    float physics_update_timer = 0;

    /// <summary>
    /// Static, so get_stone_to_throw can be read by other scripts without a reference to this
    /// component.
    /// </summary>
    static int stone_to_throw;
    /// <summary>
    /// Set to stone_to_throw - 1 when a throw starts, so the all-stopped branch of update_physics
    /// increments stone_to_throw only once per throw.
    /// </summary>
    static int previous_stone_to_throw;

    //nearest stones
    public static int nearest_count = 0;
    public static int second_nearest_count = 0;
    public static int[] nearest_stone_index = new int[6];
    public static int[] second_nearest_stone_index = new int[6];
    public static  Vector3[] nearest_stone_position = new Vector3[6];
    public static Vector3[] second_nearest_stone_position = new Vector3[6];
    public static int nearest_stone_distance;
    public static int second_nearest_stone_distance;
    
    /// <summary>
    /// Once true, Update stops running update_physics, which keeps the final layout fixed while the
    /// score is shown.
    /// </summary>
    bool score_calculation_finished = false;
    /// <summary>
    /// Parity of the scoring team (0 for the even, red indices and 1 for the odd, yellow ones), or
    /// -1 when nobody scores.
    /// </summary>
    public static int player_who_gets_points;
    public static int how_many_points;

    //friends
    AUDIO audio;

    public static int get_stone_to_throw()
    {
        return stone_to_throw;
    }

    //metadata
    int camera_target_stone = 0;
    double camera_last_x = 0;
    double camera_last_y = 0;

    //simulator things
    double[] x2 = new double[NUMBER_OF_STONES];
    double[] y2 = new double[NUMBER_OF_STONES];
    double[] speed_x2 = new double[NUMBER_OF_STONES];
    double[] speed_y2 = new double[NUMBER_OF_STONES];
    double[] rotation2 = new double[NUMBER_OF_STONES];
    bool[] can_move2 = new bool[NUMBER_OF_STONES];
    bool[] in_the_game2 = new bool[NUMBER_OF_STONES];
    
    /// <summary>
    /// One simulated step stands for SIMULATION_COEFFICIENT live steps: movement and curl are
    /// multiplied by it and damping is raised to its power, so 1200 steps of 4 cover 4800 live
    /// steps (40 s).
    /// </summary>
    double SIMULATION_SPEED_COEFFICIENT;
    double SIMULATION_ROTATION_COEFFICIENT;
    double SIMULATION_COEFFICIENT = 4;
    bool simulation_stops;
    /// <summary>
    /// Filled by simulate_throw with the predicted positions of stones still in play, grouped by
    /// whether they share the colour of stone_to_throw.
    /// </summary>
    public  int number_of_own_stones;
	public  int number_of_opponent_stones;
	double[] own_stone_position_x = new double[NUMBER_OF_STONES];
	double[] own_stone_position_y = new double[NUMBER_OF_STONES];
	double[] opponent_stone_position_x = new double[NUMBER_OF_STONES];
	double[] opponent_stone_position_y = new double[NUMBER_OF_STONES];
    /// <summary>
    /// Index of the last valid entry in swipe_simulation_points, so the path has
    /// swipe_simulation_length + 1 points.
    /// </summary>
    public  int swipe_simulation_length;
    
    swipe_visualization_script visualization;
    Vector3[] swipe_simulation_points = new Vector3[100];

    
    
    // Use this for initialization
    void Start () {
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
           
            GameObject st = (GameObject)Instantiate(stone_prefab, new Vector3(0, 0, 0), Quaternion.identity);

            stone[i] = st.transform;
            stone_highlight[i] = st.transform.FindChild("image_highlight");
            stone_shadow[i] = st.transform.FindChild("image_shadowpivot");

            stone[i].localScale = new Vector3(STONE_RADIUS, STONE_RADIUS, 1);

            // Colour comes only from index parity; scoring and the simulations use i % 2 to tell
            // the teams apart in the same way.
            if (i % 2 == 0)
            {
                stone[i].FindChild("image_red").gameObject.SetActive(true);
                stone[i].FindChild("image_yellow").gameObject.SetActive(false);
            }
            else
            {
                stone[i].FindChild("image_red").gameObject.SetActive(false);
                stone[i].FindChild("image_yellow").gameObject.SetActive(true);
            }

        }

        stones_to_starting_position();
        find_camera();
        audio = GameObject.Find("_AUDIO").GetComponent<AUDIO>();
    }
			
    /// <summary>
    /// Stops all motion, then launches stone_to_throw from (0, STONE_START_Y) with the given speed
    /// and spin and puts it in play; the index is moved on later, by update_physics, once all
    /// stones have stopped.
    /// </summary>
    public void start_new_throw(double new_speed_x, double new_speed_y, double new_rotation)
    {
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            speed_x[i] = 0;
            speed_y[i] = 0;
            rotation[i] = 0;
        }
        x[stone_to_throw] = 0;
        y[stone_to_throw] = STONE_START_Y;
        speed_x[stone_to_throw] = new_speed_x;
        speed_y[stone_to_throw] = new_speed_y;
        rotation[stone_to_throw] = new_rotation;
        can_be_camera_target[stone_to_throw] = true;
        in_the_game[stone_to_throw] = true;
        camera_target_stone = stone_to_throw;
        

        previous_stone_to_throw = stone_to_throw - 1;

        camera.start_new_throw();

        // Runs after the arrays have been indexed, so it only caps the stored index at the last
        // stone for later calls.
        if (stone_to_throw > 19)
        {
            stone_to_throw = 19;
        }
    }
	
    /// <summary>
    /// Parks every stone out of play in a column at x = -100 (stone 5 at y = -11), then places some
    /// of stones 0 to 9 around the origin according to options_startingshape, and resets the throw
    /// index and score. Parked stones leave the board on the first physics step.
    /// </summary>
    public void stones_to_starting_position()
    {
        for(int i=0;i<NUMBER_OF_STONES;i++)
        {
            x[i] = -100;
            y[i] = -8 - 0.6f*i;
            speed_x[i] = 0;
            speed_y[i] = 0;
            angle[i] = 0;
            rotation[i] = 0;

            can_be_camera_target[i] = false;
            in_the_game[i] = false;
        }

        if (GAME_STATE.options_startingshape == 1)
        {
			//simplest case, 2 stones
			for (int i = 0; i < 2; i ++)
			{
				// Two stones on the unit circle: i = 0 gives (1, 0) and i = 1 gives (-1, 0), one
				// of each colour.
				x[i] = System.Math.Cos(i * 2 * PI / 2);
				y[i] = System.Math.Sin(i * 2 * PI / 2);
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}       
        }

		if(GAME_STATE.options_startingshape == 2)
		{
            //4-gon
			for (int i = 0; i < 4; i ++)
			{
				// The half-step offset puts the four stones at -45°, 45°, 135° and 225° on the
				// unit circle, forming a square.
				x[i] = System.Math.Cos((i - 0.5f) * 2 * PI / 4);
				y[i] = System.Math.Sin((i - 0.5f) * 2 * PI / 4);
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}    
		}
		
		if(GAME_STATE.options_startingshape == 3)
		{
            //6-gon
			for (int i = 0; i < 6; i ++)
			{
				// Six stones every 60° on the unit circle, starting at (1, 0).
				x[i] = System.Math.Cos(i * 2 * PI / 6);
				y[i] = System.Math.Sin(i * 2 * PI / 6);
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}    
		}
		
		       
		if(GAME_STATE.options_startingshape == 4)
		{
            //8 -gon
			for (int i = 0; i < 8; i ++)
			{
				// Eight stones on the unit circle, turned by -22.5° so no stone lies on an axis.
				x[i] = System.Math.Cos((i - 0.5f) * 2 * PI / 8);
				y[i] = System.Math.Sin((i - 0.5f) * 2 * PI / 8);
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}    
		}	

		if(GAME_STATE.options_startingshape == 5)
		{
            //line

			for (int i = 0; i < 6; i ++)
			{
				// Six touching stones on y = -2, centred on x = 0; i = 0 gives x = -2.5 * 0.4001 =
				// -1.00025. The extra 0.0001 keeps neighbours just outside the contact distance.
				x[i] = (i-2.5)* (STONE_RADIUS + 0.0001);
				y[i] = -2;
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}    
		}
		
       
		if(GAME_STATE.options_startingshape == 6)
		{
            //hline+
			for (int i = 0; i < 5; i ++)
			{
				// Stones 0 to 4 form a column at x = -0.8 going down from y = -1.3, and stones 5
				// to 9 mirror it at x = 0.8.
				x[i] = -0.8;
				y[i] = -1.3 - i * (STONE_RADIUS + 0.0001);
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
            
					x[i + 5] = -x[i];
					y[i + 5] = y[i];
					can_be_camera_target[i + 5] = true;
            		in_the_game[i + 5] = true;
			}    
		}	
        
        if (GAME_STATE.options_startingshape == 7)
        {
            //X
			for (int i = 0; i < 5; i ++)
			{
				// Even indices step from (-0.5, -2.5) along an angle of 0.33 turns (about 119°),
				// each 0.4001 further; odd indices mirror them in x. For i = 4 that is about
				// (-1.27, -1.10) and (1.27, -1.10).
				x[i * 2] = -0.5+ System.Math.Cos(2 * PI * 0.33)*(STONE_RADIUS + 0.0001)*i;
				y[i * 2] = -2.5 +System.Math.Sin(2 * PI * 0.33)*(STONE_RADIUS + 0.0001)*i;
				can_be_camera_target[i * 2] = true;
            		in_the_game[i * 2] = true;
            
					x[i * 2+1] = -x[i * 2];
					y[i * 2+1] = y[i * 2];
					can_be_camera_target[i * 2+1] = true;
            		in_the_game[i * 2+1] = true;
			}    
        }
        if (GAME_STATE.options_startingshape == 8)
        {
            //c


			x[0] = 0;
            y[0] = 0;

			x[1] = 1;
            y[1] = 1;

            x[2] = 0;
            y[2] = 1;

			x[3] = 1;
            y[3] = 0;

			x[4] = 2;
            y[4] = 0;

            x[5] = 3;
            y[5] = 0;

            x[6] = 2;
            y[6] = 1;

            x[7] = 1;
            y[7] = 2;

			x[8] = 0;
            y[8] = 3;

            x[9] = 0;
            y[9] = 2;
			
			// Colour is set by index parity, so swapping the positions of stones 0 and 1 swaps
			// which colour holds the first two cells.
			if(GAME_STATE.red_starts())
			{
				x[0] = 1;
            	y[0] = 1;

				x[1] = 0;
            	y[1] = 0;			
			}

            for (int i=0;i<10;i++)
            {
                // Maps grid cell (a, b) onto a triangular lattice with basis vectors of length
                // 0.4001 at 120° and 60°, then shifts it down by 2.2; cell (1, 0) becomes about
                // (-0.200, -1.853).
                double rx = x[i] * System.Math.Cos(2 * PI / 3) * (STONE_RADIUS + 0.0001) + y[i] * System.Math.Cos(2 * PI / 6) * (STONE_RADIUS + 0.0001);
                double ry = x[i] * System.Math.Sin(2 * PI / 3) * (STONE_RADIUS + 0.0001) + y[i] * System.Math.Sin(2 * PI / 6) * (STONE_RADIUS + 0.0001);

                x[i] = rx;
                y[i] = ry-2.2;
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
            }   

        }

        if (GAME_STATE.options_startingshape == 9)
        {
            //obstacle

            for (int i = 0; i < 6; i ++)
			{
				// Six stones on an arc of radius 0.95 centred on (0, -0.8), spaced 0.45 rad around
				// straight down (1.5π).
				x[i] = System.Math.Cos(270f/180 *System.Math.PI + (i-2.5)*0.45)*0.95;
				y[i] = System.Math.Sin(270f/180*System.Math.PI + (i-2.5)*0.45)*0.95 - 0.8;
				can_be_camera_target[i] = true;
            		in_the_game[i] = true;
			}
                    
            int k;


            // k picks which indices hold the three inner stones: 6, 7, 8 (red, yellow, red) or 7,
            // 8, 9 (yellow, red, yellow).
            if (GAME_STATE.red_starts())
            {
                k = 7;
            }
            else
            {
                k = 6;
            }

            for (int i = 0; i < 3; i++)
            {
                // Three stones on a radius-0.8 arc around the origin, at straight down and 1.1 rad
                // to either side.
                x[i + k] = System.Math.Cos(270f / 180 * System.Math.PI + (i - 1) * 1.1) * 0.8;
                y[i + k] = System.Math.Sin(270f / 180 * System.Math.PI + (i - 1) * 1.1) * 0.8;
                can_be_camera_target[i + k] = true;
                in_the_game[i + k] = true;
            }
            
        }



        //first stone:
        if (GAME_STATE.red_starts())
        {
            stone_to_throw = RED_STONE;
        }
        else
        {
            stone_to_throw = YELLOW_STONE;
        }

        previous_stone_to_throw = stone_to_throw - 1;


        // The first stone waits at the start position but stays out of play and is not a camera
        // target until start_new_throw launches it.
        x[stone_to_throw] = 0;
        y[stone_to_throw] = STONE_START_Y;
        speed_x[stone_to_throw] = 0;
        speed_y[stone_to_throw] = 0;
        rotation[stone_to_throw] = 0;
        camera_target_stone = stone_to_throw;

        score_calculation_finished = false;
        player_who_gets_points = -1;
        how_many_points = 0;
    }

    void find_camera()
    {
        camera = GameObject.Find("Main Camera").GetComponent<game_camera_script>();
    }

    // Update is called once per frame
    void Update () {

        if (camera == null)
        {
            find_camera();
        }

		physics_update_timer += Mathf.Min(Time.deltaTime,0.2f);
		
		while (physics_update_timer > PHYSICS_UPDATE_INTERVAL)
		{
			physics_update_timer -= PHYSICS_UPDATE_INTERVAL;
            if (GAME_STATE.state(GAME_STATE.PHYSICS) && !score_calculation_finished)
            {
                update_physics();
            }
            // In GAME_OVER or SHOW_SCORE each step slides the non-scoring stones off the target
            // instead of running physics.
            if (GAME_STATE.state(GAME_STATE.GAME_OVER) || GAME_STATE.state(GAME_STATE.SHOW_SCORE))
            {
                remove_other_stones();
            }
		}
		
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            stone[i].position = new Vector3((float)x[i], (float)y[i], 0);
            // Radians are turned into degrees and negated, so the sprite turns the other way from
            // angle.
            float d = 360 - (float)(angle[i]*180/PI);
            stone[i].localRotation = Quaternion.Euler(0, 0, d);

            // The children get the opposite rotation, which cancels the parent's turn and keeps
            // highlight and shadow at a fixed world orientation.
            stone_highlight[i].localRotation = Quaternion.Euler(0, 0, -d);
            stone_shadow[i].localRotation = Quaternion.Euler(0, 0, -d);
        }

        if (GAME_STATE.state(GAME_STATE.PHYSICS))
        {
            calculate_nearest_stones();
        }

        // Clearing the counts while a swipe starts leaves no nearest-stone data for other scripts
        // to show.
        if (GAME_STATE.state(GAME_STATE.STARTSWIPE))
        {
            nearest_count = 0;
            second_nearest_count = 0;
        }
    }

    /// <summary>
    /// Runs one live step: collisions, taking stopped or stray stones out of play, curl and
    /// damping, movement, and, once every stone has stopped, the hand-over to the next throw or to
    /// scoring.
    /// </summary>
    void update_physics()
    {
        double speed;
        double distance_squared;

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            can_move[i] = true;
        }
		
        for (int i = 0; i < NUMBER_OF_STONES-1; i++)
        {
            for (int j = i+1; j < NUMBER_OF_STONES; j++)
            {
                if (in_the_game[i] && in_the_game[j] )
                {
                    // Tests where both stones will be after this step, so contact is handled
                    // before they overlap.
                    distance_squared = (x[i] + speed_x[i] - x[j] - speed_x[j]) * (x[i] + speed_x[i] - x[j] - speed_x[j]) + (y[i] + speed_y[i] - y[j] - speed_y[j]) * (y[i] + speed_y[i] - y[j] - speed_y[j]);

                    if (distance_squared <= STONE_RADIUS * STONE_RADIUS)
                    {   
                        can_move[i] = false;
                        can_move[j] = false;

                        stone_math.circle_and_circle_collision(x[i], y[i], x[j], y[j], ref speed_x[i], ref speed_y[i], ref speed_x[j], ref speed_y[j], ref rotation[i], ref rotation[j], STONE_RADIUS);

                        // Volume is 13 times the sum of the absolute speed components after the
                        // hit; a single stone left at speed_y 0.02 gives 0.26.
                        double volume = (System.Math.Abs(speed_x[i])+System.Math.Abs(speed_y[i])+System.Math.Abs(speed_x[j])+System.Math.Abs(speed_y[j])) * 13;
                        audio.play_stone_click(volume);
                        
                    }
                }
            }
        }

        // A stone that stops short, between y = -18 and -5 on the board, is taken out of play and
        // pushed sideways at 0.02 towards its nearer edge. The push covers about 0.02 / 0.0055 ≈
        // 3.6 units before damping, enough to reach BOARD_LIMIT_X.
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            speed = System.Math.Sqrt(speed_x[i] * speed_x[i] + speed_y[i] * speed_y[i]);
            if ( speed < STOP_SPEED && System.Math.Abs(rotation[i]) < STOP_ROTATION &&
                y[i] < -5 && y[i] > -18 && x[i] > -BOARD_LIMIT_X && x[i] < BOARD_LIMIT_X)
            {
                in_the_game[i] = false;
                speed_y[i] = 0;
                if (x[i] < 0)
                {
                    speed_x[i] = -0.02;
                }
                else
                {
                    speed_x[i] = 0.02;
                }
            }
        }

        // Stones are counted against the stop limits before this step's curl and damping are
        // applied.
        int ready = 0;

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        { 
            speed = System.Math.Sqrt(speed_x[i] * speed_x[i] + speed_y[i] * speed_y[i]);
            
            if (speed < STOP_SPEED && System.Math.Abs(rotation[i]) < STOP_ROTATION)
            {
                ready++;
            }
            
            // Turns the velocity by an angle that grows as the stone slows; see the SPIN_LIMITER
            // constants for example values.
            stone_math.rotate(ref speed_x[i], ref speed_y[i], rotation[i] / (SPIN_LIMITER_SLOW+ SPIN_LIMITER_FAST * speed));
            speed_x[i] = speed_x[i] *SPEED_COEFFICIENT;
            speed_y[i] = speed_y[i] * SPEED_COEFFICIENT;
            rotation[i] = rotation[i] * ROTATION_COEFFICIENT;

            if (can_move[i])
            {
                x[i] += speed_x[i];
                y[i] += speed_y[i];
            }
            angle[i] += rotation[i];
             
            if (angle[i] > 2 * PI)
            {
                angle[i] -= 2 * PI;
            }
            if (angle[i] < 0)
            {
                angle[i] += 2 * PI;
            }

            // Past a side limit the stone leaves play and its speed is set to 0.01 outward on
            // every step, so it keeps moving until it passes ±3 and is parked.
            if (x[i] < -BOARD_LIMIT_X)
            {
                speed_x[i] = -0.01;
                speed_y[i] = 0;        
                in_the_game[i] = false;
            }
            if (x[i] > BOARD_LIMIT_X)
            {
                speed_x[i] = 0.01;
                speed_y[i] = 0;
                in_the_game[i] = false;     
            }

            // Outside the sliding area the stone is parked far below at (0, -1000 - i), with no
            // motion and no camera role. Its y keeps meeting this test on later steps, which only
            // parks it again.
            if (x[i] < -3 || x[i] > 3 || y[i] > 4 || y[i] < -20)
            {
                x[i] = 0;
                y[i] = -1000-i;
                speed_x[i] = 0;
                speed_y[i] = 0;
                rotation[i] = 0;
                can_be_camera_target[i] = false;
                in_the_game[i] = false;
                
            }
        }
        

        // Every stone is below the stop limits, including parked ones whose speed is zero; motion
        // is cleared so no drift builds up.
        if (ready == NUMBER_OF_STONES)
        {
            for (int i = 0; i < NUMBER_OF_STONES; i++)
            {
                speed_x[i] = 0;
                speed_y[i] = 0;
                rotation[i] = 0;
            }


            if (GAME_STATE.state(GAME_STATE.PHYSICS))
            {
                // Moves to the next stone once per throw, since start_new_throw set
                // previous_stone_to_throw one below the thrown index.
                if (stone_to_throw == previous_stone_to_throw + 1)
                {
                    stone_to_throw++;   
                }

                if (stone_to_throw < NUMBER_OF_STONES)
                {
                    x[stone_to_throw] = 0;
                    y[stone_to_throw] = STONE_START_Y;
                    speed_x[stone_to_throw] = 0;
                    speed_y[stone_to_throw] = 0;
                    rotation[stone_to_throw] = 0;
                    can_be_camera_target[stone_to_throw] = true;
                    in_the_game[stone_to_throw] = true;
                }

                GAME_STATE.quit_game_question = false;


                // Red starts at 10 and yellow at 11, so the round ends after eight throws, when
                // the index reaches 18 or 19.
                if((GAME_STATE.red_starts() && stone_to_throw == 18)||
                    (!GAME_STATE.red_starts() && stone_to_throw == 19))
                {
                    //store score
                    calculate_score();
                    GAME_STATE.set_game_state(GAME_STATE.GAME_OVER, "all stones have been thrown");
                    score_calculation_finished = true;
                }
                else
                {
                    GAME_STATE.set_game_state(GAME_STATE.WAIT, "stone_updater:all stopped.");
                }
                

            }
        }
        else
        {
            if (GAME_STATE.state(GAME_STATE.WAIT) || GAME_STATE.state(GAME_STATE.PHYSICS))
            {
                //stones are moving, make camera follow one.
                make_camera_follow_a_stone();
            }
        }

    }
	      
	/// <summary>
	/// Picks the fastest stone that can be a camera target, with the current target as the first
	/// candidate, and suggests a camera position 5 steps ahead of it. The zoom is 1.5 + 50 * speed,
	/// so a speed of 0.03 gives 3.0.
	/// </summary>
	void make_camera_follow_a_stone()
	{
		double max_speed_squared = speed_x[camera_target_stone]* speed_x[camera_target_stone] + speed_y[camera_target_stone]* speed_y[camera_target_stone];
		int max_speed_stone = camera_target_stone;
        
        if (can_be_camera_target[max_speed_stone] == false)
        {
            max_speed_squared = 0;
        }

		for (int i = 0; i < NUMBER_OF_STONES; i++)
		{
			double speed = speed_x[i] * speed_x[i] + speed_y[i] * speed_y[i];
			if (speed > max_speed_squared && can_be_camera_target[i])
			{
				max_speed_squared = speed;
				max_speed_stone = i;
			}
		}

		double scale = 1.5 + 50 *System.Math.Sqrt(speed_x[max_speed_stone] * speed_x[max_speed_stone] + speed_y[max_speed_stone] * speed_y[max_speed_stone]);

		double x_target = x[max_speed_stone] + speed_x[max_speed_stone] * 5;
		double y_target = y[max_speed_stone] + speed_y[max_speed_stone] * 5;

        if (GAME_STATE.state(GAME_STATE.PHYSICS))
        {
            // The x test compares against the value of SPIN_LIMITER_SLOW (0.0001), the y test
            // against 0.001; the camera is only moved while the stone has some speed.
            if (System.Math.Abs(speed_x[max_speed_stone]) > SPIN_LIMITER_SLOW || System.Math.Abs(speed_y[max_speed_stone])>0.001)
            {
                //keep the camera inside board

                double free_distance = 2.2;

                double distance = System.Math.Sqrt(x[max_speed_stone] * x[max_speed_stone] + y[max_speed_stone] * y[max_speed_stone]);

                // Stones below y = -1 are treated as being at distance 0, so the pull towards the
                // target only applies near the scoring area.
                if (y[max_speed_stone] < -1f)
                {
                    distance = 0;
                }

                if (distance > free_distance)
                {
                    // Past 2.2 units from the origin the aim point is pulled towards the origin by
                    // 1 / c² and the zoom widened by c; at distance 3.2, c = 2, so the aim point
                    // is quartered and the zoom doubled.
                    double coefficient = distance - free_distance + 1f;

                    x_target *= 1f / (coefficient * coefficient);
                    y_target *= 1f / (coefficient * coefficient);

                    scale *= coefficient;
                }

                //attach camera to target 

                if (y_target < -8)
                {
                    camera.attach_camera_to_target(1);
                }

                // Between y = -8 and -2 the value falls linearly from 1 to 0; y = -5 gives 0.5.
                // Above -2 attach_camera_to_target is not called.
                if (y_target >= -8 && y_target <= -2)
                {
                    camera.attach_camera_to_target(1 - (float)((8 + y_target) / 6));
                }

                camera.suggest_camera_position((float)x_target, (float)y_target, (float)scale);

            }
        }
    }

    /// <summary>
    /// Finds the smallest and second-smallest distances from the origin among stones in play, then
    /// records up to six stones at each. Distances are truncated to whole hundredths, so stones
    /// that differ by less than 0.01 count as tied.
    /// </summary>
    void calculate_nearest_stones()
    {
       
        double epsilon = 0.001; //hack to get the 3 digits in integer to be correct
        int best_distance =99999;
        int second_distance = 99999;

        int[] score_circle_tester = new int[NUMBER_OF_STONES];
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            // The small epsilon stops a value such as 149.99999 from being truncated to 149 when
            // it should read 150.
            score_circle_tester[i] = (int)( System.Math.Sqrt(x[i] * x[i] + y[i] * y[i]) * 100 + epsilon);                
        }

        //FIND 2 best stones

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            if (in_the_game[i])
            {
                // A new best pushes the old best down to second; a stone equal to the best is
                // never taken as second, so the two distances always differ.
                if (score_circle_tester[i] < best_distance)
                {
                    second_distance = best_distance;
                    best_distance = score_circle_tester[i];
                }
                else if (score_circle_tester[i] > best_distance && score_circle_tester[i] < second_distance)
                {
                    second_distance = score_circle_tester[i];
                }
            }
        }



        nearest_count = 0;
        second_nearest_count = 0;

        //FIND stones at that distance

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            if (in_the_game[i] && score_circle_tester[i] == best_distance)
            {
                if (nearest_count < 6)
                {
                    nearest_stone_distance = best_distance;
                    nearest_stone_index[nearest_count] = i;                 
                    nearest_stone_position[nearest_count] = new Vector3((float)x[i], (float)y[i], 0);
                    nearest_count++;
                }
            }

            

            if (in_the_game[i] && score_circle_tester[i] == second_distance)
            {
                if (second_nearest_count < 6)
                {
                    second_nearest_stone_distance = second_distance;
                    second_nearest_stone_index[second_nearest_count] = i;
                    second_nearest_stone_position[second_nearest_count]= new Vector3((float)x[i], (float)y[i], 0);
                    second_nearest_count++;
                }
            }
        }

        // Nothing is reported beyond 5 units; with no stone in play both distances stay 99999 and
        // both counts end at 0.
        if (best_distance > 5 * 100)
        {
            nearest_count = 0;
        }
        if (second_distance > 5 * 100)
        {
            second_nearest_count = 0;
        }
    }

    /// <summary>
    /// Takes stones beyond 2 units out of play, then walks outwards through the distinct distances.
    /// The team of the closest stone scores one point for each of its stones closer than the
    /// nearest opposing stone. For example red 0.5, red 0.8, yellow 1.2, red 1.5 gives red 2
    /// points. A tie between colours at the closest distance means no score.
    /// </summary>
    void calculate_score()
    {
        double epsilon = 0.001; //hack to get the 3 digits in integer to be correct

        int best_distance = 99999;
        int previous_distance = -1;
        int scorer = -1;
        bool keep_counting = true;

        // -2 means no team chosen yet, -1 means no score, and 0 or 1 is the scoring team's parity.
        int scorer_is = -2;

        int score_count = 0;
        
        int[] score_circle_tester = new int[NUMBER_OF_STONES];

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            produces_score[i] = false;
        }


        for (int i=0; i< NUMBER_OF_STONES;i++)
        {
            score_circle_tester[i] = (int)(System.Math.Sqrt(x[i] * x[i] + y[i] * y[i]) * 100 + epsilon);
            if (score_circle_tester[i] > 2 * 100)
            {
                //stone is outside score circle
                in_the_game[i] = false;
            }
        }


        while (keep_counting)
        {
            scorer = -1;
            best_distance = 99999;
            for (int i = 0; i < NUMBER_OF_STONES; i++)
            {
                // Looks for the next distance strictly beyond the one already handled, so each
                // pass covers one distance band; scorer is the parity of the first stone found
                // there.
                if (in_the_game[i] && score_circle_tester[i] > previous_distance && score_circle_tester[i] < best_distance)
                {
                    best_distance = score_circle_tester[i];
                    scorer = i % 2;
                }
            }

            // check if there are closest stones from each team

            for (int i = 0; i < NUMBER_OF_STONES; i++)
            {
                if (in_the_game[i])
				{
                    // A stone of the other colour at the same distance ends the count; if it
                    // happens on the first band the round scores nothing, and a tie on a later
                    // band is simply not counted.
                    if (score_circle_tester[i] == best_distance && (i % 2) != scorer)
                    {
                        keep_counting = false;

                        if (scorer_is == -2)
                        {
                            scorer_is = -1;
                        }
                        
                    }
               }
            }

            if (keep_counting)
            {
                if (scorer_is == -2)
                {
                    scorer_is = scorer;
                }

                // A band belonging to the other team ends the count without adding its stones.
                if (scorer_is == scorer)
                {
                    for (int i = 0; i < NUMBER_OF_STONES; i++)
                    {
                        if (in_the_game[i] && score_circle_tester[i] == best_distance && produces_score[i] == false)
                        {
                            score_count++;
                            produces_score[i] = true;
                        }
                    }
                }
                else
                {
                    keep_counting = false;
                }
            }


            previous_distance = best_distance;
       


            // No stone was left beyond previous_distance, so the walk is over; with no stone in
            // the circle at all, scorer_is ends at -1 and player_who_gets_points keeps the -1 set
            // in stones_to_starting_position.
            if (best_distance == 99999)
            {
                keep_counting = false;
            }

            // With no score every stone still in play is marked, so remove_other_stones only
            // slides away the stones outside the circle.
            if (scorer_is == -1)
            {
                //no valid scores
                for(int i = 0; i < NUMBER_OF_STONES; i++)
                {
                    if (in_the_game[i])
                    {
                        produces_score[i] = true;
                    }
                }
            }
        }

        if (scorer_is >= 0)
        {
            player_who_gets_points = scorer_is;
            how_many_points = score_count;
        }


    }

    /// <summary>
    /// Moves every non-scoring stone 0.008 per step towards its nearer side (about 0.96 units per
    /// second); once past ±3 it is set to x = 1000 and stays beyond the limit. It also hides the
    /// nearest-stone markers.
    /// </summary>
    void remove_other_stones()
    {
        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            if (produces_score[i] == false)
            {
                if (x[i] < 0)
                {
                    x[i] -= 0.008;
                    if (x[i] < -3)
                    {
                        x[i] = 1000;
                    }
                }
                else
                {
                    x[i] += 0.008f;
                    if (x[i] > 3)
                    {
                        x[i] = 1000;
                    }
                }

            }
        }

        nearest_count = 0;
        second_nearest_count = 0;
    }

    /// <summary>
    /// Copies the live stones into the work arrays, launches stone_to_throw there, and runs up to
    /// 1200 coarse steps until all stones stop. The stones still in play are then sorted into own
    /// and opponent lists by colour parity.
    /// </summary>
    public void simulate_throw(double start_speed_x, double start_speed_y, double start_rotation)
    {
        Debug.Log("stone_update: simulate throw:" + start_speed_x + "  " + start_speed_y + "  " + start_rotation);
        // Raising the damping to the fourth power makes one coarse step decay like four live
        // steps: 0.9945^4 ≈ 0.978.
        SIMULATION_SPEED_COEFFICIENT = System.Math.Pow(SPEED_COEFFICIENT, SIMULATION_COEFFICIENT);
        SIMULATION_ROTATION_COEFFICIENT = System.Math.Pow(ROTATION_COEFFICIENT, SIMULATION_COEFFICIENT);

        simulation_stops = false;

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            x2[i] = x[i];
            y2[i] = y[i];
            speed_x2[i] = speed_x[i];
            speed_y2[i] = speed_y[i];
            rotation2[i] = rotation[i];
            in_the_game2[i] = in_the_game[i];
        }

        x2[stone_to_throw] = 0;
        y2[stone_to_throw] = STONE_START_Y;
        speed_x2[stone_to_throw] =start_speed_x;
        speed_y2[stone_to_throw] = start_speed_y;
        rotation2[stone_to_throw] =start_rotation;
        in_the_game2[stone_to_throw] = true;

        int infinite_loop = 0;

        while (simulation_stops == false && infinite_loop<1200)
        {
            infinite_loop++;
            simulate_physics();
        }

        Debug.Log("simualte throw: inf="+ infinite_loop);

        number_of_own_stones = 0;
        number_of_opponent_stones = 0;

        for(int i=0;i< NUMBER_OF_STONES; i++)
        {
            if (in_the_game2[i])
            {
                // Same parity as stone_to_throw means the same colour as the stone being thrown.
                if (i % 2 == stone_to_throw % 2)
                {
                    own_stone_position_x[number_of_own_stones] = x2[i];
                    own_stone_position_y[number_of_own_stones] = y2[i];

                    number_of_own_stones++;
                }
                else
                {
                    opponent_stone_position_x[number_of_opponent_stones] = x2[i];
                    opponent_stone_position_y[number_of_opponent_stones] = y2[i];

                    number_of_opponent_stones++;
                }
            }
        }


        Debug.Log("stone_updater: simulate throw finished");
    }

    /// <summary>
    /// Valid indices run from 0 to number_of_own_stones - 1 (or number_of_opponent_stones - 1);
    /// entries past that still hold values from earlier simulations.
    /// </summary>
    public double own_x(int index)
    {
        return own_stone_position_x[index];
    }
    public double own_y(int index)
    {
        return own_stone_position_y[index];
    }
    public double opponent_x(int index)
    {
        return opponent_stone_position_x[index];
    }
    public double opponent_y(int index)
    {
        return opponent_stone_position_y[index];
    }

    /// <summary>
    /// Runs one coarse step on the work arrays in the same way as update_physics, with movement and
    /// curl scaled by SIMULATION_COEFFICIENT. Stones that stop short or leave the area are just
    /// stopped and taken out of play rather than pushed off and parked, and there is no sound,
    /// angle or camera work.
    /// </summary>
    void simulate_physics()
    {
        double speed;
        double distance_squared;

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            can_move2[i] = true;
        }

        for (int i = 0; i < NUMBER_OF_STONES - 1; i++)
        {
            for (int j = i + 1; j < NUMBER_OF_STONES; j++)
            {
                if (in_the_game2[i] && in_the_game2[j])
                {
                    // Looks one coarse step ahead, so the contact test covers the full distance
                    // the stones will travel in this step.
                    distance_squared = (x2[i] + speed_x2[i]*SIMULATION_COEFFICIENT - x2[j] - speed_x2[j]*SIMULATION_COEFFICIENT) * (x2[i] + speed_x2[i]* SIMULATION_COEFFICIENT - x2[j] - speed_x2[j]* SIMULATION_COEFFICIENT) + 
                                    (y2[i] + speed_y2[i] * SIMULATION_COEFFICIENT - y2[j] - speed_y2[j] * SIMULATION_COEFFICIENT) * (y2[i] + speed_y2[i]* SIMULATION_COEFFICIENT - y2[j] - speed_y2[j]* SIMULATION_COEFFICIENT);

                    if (distance_squared <= STONE_RADIUS * STONE_RADIUS)
                    {
                        can_move2[i] = false;
                        can_move2[j] = false;

                        stone_math.circle_and_circle_collision(x2[i], y2[i], x2[j], y2[j], ref speed_x2[i], ref speed_y2[i], ref speed_x2[j], ref speed_y2[j], ref rotation2[i], ref rotation2[j], STONE_RADIUS);
                    }
                }
            }
        }

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            speed = System.Math.Sqrt(speed_x2[i] * speed_x2[i] + speed_y2[i] * speed_y2[i]);
            if (speed < STOP_SPEED && System.Math.Abs(rotation2[i]) < STOP_ROTATION &&
                y2[i] < -5 && y2[i] > -18 && x2[i] > -BOARD_LIMIT_X && x2[i] < BOARD_LIMIT_X)
            {
                in_the_game2[i] = false;
                speed_x2[i] = 0;
                speed_y2[i] = 0;
            }
        }

        int ready = 0;

        for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            speed = System.Math.Sqrt(speed_x2[i] * speed_x2[i] + speed_y2[i] * speed_y2[i]);

            if (speed < STOP_SPEED && System.Math.Abs(rotation2[i]) < STOP_ROTATION)
            {
                ready++;
            }

            // Multiplying the curl by the coefficient gives roughly the turn of that many live
            // steps.
            stone_math.rotate(ref speed_x2[i], ref speed_y2[i], rotation2[i]* SIMULATION_COEFFICIENT / (SPIN_LIMITER_SLOW + SPIN_LIMITER_FAST * speed));
            speed_x2[i] = speed_x2[i] * SIMULATION_SPEED_COEFFICIENT;
            speed_y2[i] = speed_y2[i] * SIMULATION_SPEED_COEFFICIENT;
            rotation2[i] = rotation2[i] * SIMULATION_ROTATION_COEFFICIENT;

            if (can_move2[i])
            {
                x2[i] += speed_x2[i] * SIMULATION_COEFFICIENT;
                y2[i] += speed_y2[i] * SIMULATION_COEFFICIENT;
            }

            if (x2[i] < -BOARD_LIMIT_X)
            {
                speed_x2[i] = 0;
                speed_y2[i] = 0;
                in_the_game2[i] = false;
            }
            if (x2[i] > BOARD_LIMIT_X)
            {
                speed_x2[i] = 0;
                speed_y2[i] = 0;
                in_the_game2[i] = false;
            }
            if (y2[i] > 4 || y2[i] < -20)
            {
                speed_x2[i] = 0;
                speed_y2[i] = 0;
                in_the_game2[i] = false;
            }

           
        }


        // simulation_stops ends the loops in simulate_throw and simulate_swipe_result; otherwise
        // they stop at their 1200-step limit.
        if (ready == NUMBER_OF_STONES)
        {
            for (int i = 0; i < NUMBER_OF_STONES; i++)
            {
                speed_x2[i] = 0;
                speed_y2[i] = 0;
                rotation2[i] = 0;

                simulation_stops = true;
            }

            
        }
    }


    /// <summary>
    /// Valid indices run from 0 to swipe_simulation_length.
    /// </summary>
    public Vector3 swipe_simulation_point(int index)
    {
        return swipe_simulation_points[index];
    }

    /// <summary>
    /// Predicts the path of a lone thrown stone with every other stone out of play, using slot 0
    /// and a coefficient of 1 so each step matches a live step. A point is recorded each time the
    /// stone has moved more than 0.2 from the last recorded point. Without show_path only the start
    /// point is stored and no physics runs.
    /// </summary>
    public void simulate_swipe_result(double start_speed_x, double start_speed_y,double start_rotation,bool show_path)
    {


         Debug.Log ("stone_updater: simulate swipe:" + start_speed_x + "  " + start_speed_y + "  " + start_rotation+"  "+show_path);
        if (visualization == null)
        {
            visualization = GameObject.Find("swipe_visualization").GetComponent<swipe_visualization_script>();
        }

        if (show_path)
        {
            visualization.visible();
        }

        // The coefficient is set to 1 only for this method and restored at the end, so
        // simulate_throw keeps its coarse steps.
        double saved_coefficient = SIMULATION_COEFFICIENT;
        SIMULATION_COEFFICIENT = 1;

        SIMULATION_SPEED_COEFFICIENT = System.Math.Pow(SPEED_COEFFICIENT, SIMULATION_COEFFICIENT);
        SIMULATION_ROTATION_COEFFICIENT = System.Math.Pow(ROTATION_COEFFICIENT, SIMULATION_COEFFICIENT);

        Debug.Log("---__--- STARTING SIMULATION with values: "+ start_speed_x + "  " + start_speed_y + "  " + start_rotation);
        simulation_stops = false;

       for (int i = 0; i < NUMBER_OF_STONES; i++)
        {
            in_the_game2[i] = false;
        }

        x2[0] = 0;
        y2[0] = STONE_START_Y;
        speed_x2[0] = start_speed_x;
        speed_y2[0] = start_speed_y;
        rotation2[0] = start_rotation;
        in_the_game2[0] = true;

        swipe_simulation_length = 0;
        swipe_simulation_points[swipe_simulation_length] = new Vector3((float)x2[0], (float)y2[0], 0);

        if (show_path)
        {
            int infinite_loop = 0;

            // 1200 steps at a coefficient of 1 cover 10 s of live motion.
            while (simulation_stops == false && infinite_loop < 1200)
            {
                infinite_loop++;
                simulate_physics();

                float d = Mathf.Sqrt((swipe_simulation_points[swipe_simulation_length].x - (float)x2[0]) * (swipe_simulation_points[swipe_simulation_length].x - (float)x2[0]) +
                                     (swipe_simulation_points[swipe_simulation_length].y - (float)y2[0]) * (swipe_simulation_points[swipe_simulation_length].y - (float)y2[0]));

                if (d > 0.2f)
                {
                    swipe_simulation_length++;

                    // After 99 points the last slot is overwritten again and again, so the final
                    // entry always holds the latest position.
                    if (swipe_simulation_length > 99)
                    {
                        swipe_simulation_length = 99;
                    }

                    swipe_simulation_points[swipe_simulation_length] = new Vector3((float)x2[0], (float)y2[0], 0);
                }
            }

            Debug.Log("infinity_test=" + infinite_loop);
        }

        SIMULATION_COEFFICIENT = saved_coefficient;

        Debug.Log("stone_updater: simulate swipe finished.");
    }
}
