/*
 * Picks a throw (sideways speed, forward speed, rotation) for a computer opponent and spreads the
 * search over many frames. make_move primes the static state and raises making_move. While that
 * flag is up, each Update runs one step of the chosen bot's search. Most bots simulate a candidate
 * throw through stone_updater, score the resulting stone layout with evaluate and keep the best
 * noisy score. When iteration reaches iterations the bot sets move_ready, and the result_* fields
 * then hold the throw until the game state becomes PLAYER_THROWING. All search state is static, so
 * only one search can run at a time.
 */
using UnityEngine;

public class bot : MonoBehaviour {

	/// <summary>
	/// making_move is true while a search is running. move_ready is true once it has finished and
	/// the result has not yet been used; make_move refuses to start while either is set.
	/// </summary>
	public static bool making_move;
	public static bool move_ready;
	/// <summary>
	/// The chosen throw, read by other scripts once move_ready is true; bots overwrite these values
	/// as better candidates appear.
	/// </summary>
	public static double result_speed_x;
	public static double result_speed_y;
	public static double result_rotation;

	/// <summary>
	/// Best noisy score seen so far in the current search; each scoring bot sets it on iteration 0.
	/// </summary>
	static double best_evaluation;
	static int bot_index;
	/// <summary>
	/// iteration counts Update steps of the current search and iterations is the step at which it
	/// ends; each bot branch sets iterations every frame.
	/// </summary>
	static int iterations;
	static int iteration;
	/// <summary>
	/// Search progress from 0 to 1, for example 50/100 = 0.5 at step 50.
	/// </summary>
	public static float bot_thinking_bar;

	/// <summary>
	/// Weights read by evaluate; Update resets them every frame before bot-specific overrides, so
	/// they must be set before any evaluate call in that frame.
	/// </summary>
	static double EVALUATION_VALUE_CURRENT_WINNER;
	static double EVALUATION_VALUE_OWN_NEAREST;
	static double EVALUATION_VALUE_OPPONENT_NEAREST;
	static double EVALUATION_VALUE_OWN_CENTER_MASKED;
	static double EVALUATION_VALUE_OPPONENT_CENTER_MASKED;

	/// <summary>
	/// Simulation and stone-position source, found by name on the "_game_functions" object.
	/// </summary>
	static stone_updater stones;

	public GameObject TEST_GIZMO_1;
	public GameObject TEST_GIZMO_2;

	/// <summary>
	/// Five preset throws filled in by Update; Emma, Daniela and Travis perturb them.
	/// </summary>
	static double[] move_speed_x = new double[5];
	static double[] move_speed_y = new double[5];
	static double[] move_rotation = new double[5];
	static double[] move_evaluation = new double[5];
	/// <summary>
	/// Jake's mode for the whole search: 1 means his later candidates use no rotation and a forward
	/// speed of 0.13–0.17.
	/// </summary>
	static int move_type = 0;

	private System.Random rnd_for_the_function_RND = new System.Random();
	/// <summary>
	/// Uniform value in [min, max), because NextDouble returns a value in [0, 1).
	/// </summary>
	double RND (double min, double max) {
		return (rnd_for_the_function_RND.NextDouble ()*(max-min)+min);
	}

	//======== static functions ========

	public static string get_bot_name (int index) {
		// Index 0 is the human player, and any index not matched below, including 11, gets the
		// last name.
		if (index == 0)
			return "Human";
		else if (index == 1)
			return "Mona";
		else if (index == 2)
			return "Jim";
		else if (index == 3)
			return "Ben";
		else if (index == 4)
			return "Mai";
		else if (index == 5)
			return "Emma";
		else if (index == 6)
			return "Andy";
		else if (index == 7)
			return "Daniela";
		else if (index == 8)
			return "Jake";
		else if (index == 9)
			return "Constbot";
		else if (index == 10)
			return "Travis";
		return "Newsis";
	}
	
	/// <summary>
	/// This table and the two that follow return the last value for index 0 and for any index not
	/// listed, so get_bot_accuracy(0) gives 10.
	/// </summary>
	public static int get_bot_accuracy (int index) {
		if (index == 1) // Mona
			return 3;
		else if (index == 2) // Jim
			return 4;
		else if (index == 3) // Ben
			return 1;
		else if (index == 4) // Mai
			return 2;
		else if (index == 5) // Emma
			return 4;
		else if (index == 6) // Andy
			return 7;
		else if (index == 7) // Daniela
			return 6;
		else if (index == 8) // Jake
			return 5;
		else if (index == 9) // Constbot
			return 10;
		else if (index == 10) // Travis
			return 9;
		return 10; // Newsis
	}
	
	public static int get_bot_tactics (int index) {
		if (index == 1) // Mona
			return 2;
		else if (index == 2) // Jim
			return 3;
		else if (index == 3) // Ben
			return 2;
		else if (index == 4) // Mai
			return 4;
		else if (index == 5) // Emma
			return 6;
		else if (index == 6) // Andy
			return 5;
		else if (index == 7) // Daniela
			return 8;
		else if (index == 8) // Jake
			return 9;
		else if (index == 9) // Constbot
			return 1;
		else if (index == 10) // Travis
			return 10;
		return 9; // Newsis
	}

	public static int get_bot_difficulty (int index) {
		if (index == 1) // Mona
			return 3;
		else if (index == 2) // Jim
			return 4;
		else if (index == 3) // Ben
			return 2;
		else if (index == 4) // Mai
			return 3;
		else if (index == 5) // Emma
			return 5;
		else if (index == 6) // Andy
			return 7;
		else if (index == 7) // Daniela
			return 7;
		else if (index == 8) // Jake
			return 9;
		else if (index == 9) // Constbot
			return 7;
		else if (index == 10) // Travis
			return 10;
		return 10; // Newsis
	}

	//======== common functions ========

	void Start () {
		// Clears both flags so a new search can start; find_stones needs the "_game_functions"
		// object to exist.
		making_move = false;
		move_ready = false;
		find_stones ();
		bot_thinking_bar = 0.0f;
	}
	
	void find_stones () {
		stones = GameObject.Find("_game_functions").GetComponent <stone_updater>();
	}
	
	void Update () {
		// Releases the finished result once the throw is under way, which allows make_move to
		// start the next search.
		if (GAME_STATE.state(GAME_STATE.PLAYER_THROWING))
			move_ready = false;

		if (making_move) {
			if (!stones)
				find_stones ();

			// who starts?
			bool i_start = false;
			// True when the stone colour to throw matches the side that started, as judged by
			// GAME_STATE.red_starts.
			if ((GAME_STATE.red_starts() && (stone_updater.get_stone_to_throw() == stone_updater.RED_STONE))||(!GAME_STATE.red_starts() && (stone_updater.get_stone_to_throw() == stone_updater.YELLOW_STONE))) {
				i_start = true;
			}

			// evaluation weights
			EVALUATION_VALUE_CURRENT_WINNER = 1000;
			// These baseline weights are rewritten on every frame, so an override made by one bot
			// never leaks into another bot's search.
			EVALUATION_VALUE_OWN_NEAREST = 300;
			EVALUATION_VALUE_OPPONENT_NEAREST = -500;
			EVALUATION_VALUE_OWN_CENTER_MASKED = 300;
			EVALUATION_VALUE_OPPONENT_CENTER_MASKED = -300;

			// Only the own center-mask weight is zeroed; Jim and Mai assign it again afterwards,
			// so their values still apply when they throw first.
			if (i_start) {
				// when throwing first, don't mask, because the opponent stone is not in the center anyways yet
				EVALUATION_VALUE_OWN_CENTER_MASKED = 0;
			}

			// general throws used in many bots

			move_speed_x[0] = -0.018;
			move_speed_y[0] = 0.1017;
			move_rotation[0]=  0.44;

			move_speed_x[1] = +0.018;
			move_speed_y[1] = 0.1017;
			move_rotation[1]=  -0.42;

			move_speed_x[2] = 0.000;
			move_speed_y[2] = 0.1015;
			move_rotation[2]=   0.0;

			move_speed_x[3] = 0.000;
			move_speed_y[3] = 0.08;
			move_rotation[3]=   0.0;

			move_speed_x[4] = 0.002;
			move_speed_y[4] = 0.18;
			move_rotation[4]=   0.0;

			// Called on every search frame, not only at the start of a search.
			bot_face_changer.show_face(bot_index);

			// Mona = Monte Carlo, decent
			if (bot_index == 1) {
				// Mona keeps one random start throw and tries a new random throw at iterations 10,
				// 30, 50, 70 and 90. Because score noise of ±350 is added, the one she keeps is
				// not always the best by raw score.
				iterations = 100;	
				if (iteration == 0) {		
					result_speed_x = RND (-0.005,+0.005);
					result_speed_y = RND (+0.07,+0.18);
					result_rotation = RND (-0.16,+0.16);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-250,+250);
				}			
				// 5 candidates in total; noise of ±350 on candidates against ±250 on the start
				// throw lets weaker throws win.
				if ((iteration % 20)==10) {
					double t_x = RND (-0.005,+0.005);
					double t_y = RND (+0.06,+0.2);
					double t_rotation = RND (-0.25,+0.25);
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-350,+350);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				// Every bot ends this way after 101 frames (iterations 0 to 100), because
				// iteration is incremented only after this check.
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}
		
			// Jim is quite good
			if (bot_index == 2) {
				// Lower own-nearest and own-mask weights than the baseline; they are set every
				// frame before any evaluate call.
				EVALUATION_VALUE_OWN_NEAREST = 150;
				EVALUATION_VALUE_OPPONENT_NEAREST = -500;
				EVALUATION_VALUE_OWN_CENTER_MASKED = 200;
				iterations = 100;
				if (iteration == 0) {
					result_speed_x = RND (-0.005,+0.005);
					result_speed_y = RND (+0.07,+0.2);
					result_rotation = RND (-0.16,+0.16);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-250,+250);
				}
				// Candidates are tried at 5, 15, …, 95, giving 10 tries, with wider ranges and
				// ±450 noise.
				if ((iteration % 10)==5) {
					double t_x = RND (-0.006,+0.006);
					double t_y = RND (+0.06,+0.23);
					double t_rotation = RND (-0.25,+0.25);
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-450,+450);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}
			
			// Ben
			if (bot_index == 3) {
				iterations = 100;				
				//his/hers throw is very close to hitting the middle stone the opposite side
				if ((iteration != 100) && (iteration % 20 == 0)) {
					// Ben never calls evaluate: at iterations 0, 20, 40, 60 and 80 he replaces his
					// throw with a fresh random one, so the last draw, at 80, is what he throws.
					float r = (UnityEngine.Random.value-0.5f)*0.05f;
					result_speed_x = r;
					result_speed_y = 0.1015+(UnityEngine.Random.value-0.5f)*0.03f;
					// Rotation is tied to the sideways offset; r in [-0.025, 0.025] gives a
					// rotation in [-0.3, 0.3] with the opposite sign.
					result_rotation = -r*12;
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}
			
			// Mai
			if (bot_index == 4) {
				// Stronger reward for an own stone in the center mask (500), milder opponent
				// penalty.
				EVALUATION_VALUE_OWN_NEAREST = 150;
				EVALUATION_VALUE_OPPONENT_NEAREST = -300;
				EVALUATION_VALUE_OWN_CENTER_MASKED = 500;
				iterations = 100;
				if (iteration == 0) {
					result_speed_x = RND (-0.006,+0.006);
					result_speed_y = RND (+0.075,+0.13);
					result_rotation = RND (-0.16,+0.16);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-300,+300);
				}
				// Tries at 5, 20, 35, 50, 65, 80 and 95, giving 7 candidates.
				if ((iteration % 15)==5) {
					double t_x = RND (-0.006,+0.006);
					double t_y = RND (+0.07,+0.14);
					double t_rotation = RND (-0.15,+0.15);
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-350,+350);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}
			
			// Emma
			if (bot_index == 5) {
				iterations = 100;
				if (iteration == 0) {
					result_speed_x = move_speed_x[0]+RND (-0.002,+0.002);
					result_speed_y = move_speed_y[0]+RND (-0.02,+0.02);
					result_rotation = move_rotation[0]+ RND (-0.05,+0.05);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-200,+200);
				}
				// The start throw perturbs preset 0. Tries at iterations 30, 50, 70 and 90 map to
				// move_step 1 to 4, so each of the other four presets is tried once; iteration 10
				// gives step 0 and is skipped.
				int move_step = iteration/20;
				if (((iteration % 20)==10)&&(move_step >= 1)&&(move_step <= 4)) {
					double t_x = move_speed_x[move_step]+RND (-0.002,+0.002);
					double t_y = move_speed_y[move_step]+RND (-0.02,+0.02);
					double t_rotation = move_rotation[move_step]+ RND (-0.05,+0.05);
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-200,+200);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Andy has a few preset throws to choose from
			if (bot_index == 6) {
				iterations = 100;
				if (iteration == 0) {
					// A simulated throw is run and scored before number_of_opponent_stones and the
					// opponent coordinates are read; the score itself is discarded.
					stones.simulate_throw(1,0,0);
					evaluate ();
					int number_of_opponent_stones = stones.number_of_opponent_stones;

					if (number_of_opponent_stones != 0) { // throw to the first random stone close to the center of the house
						
						// find the first stone that is close to the center of the house, amongst visible opponent stones
						int c = 0;	
						// Picks the opponent stone with |y| < 2 and the smallest y, falling back
						// to stone 0 when none qualifies; for y values {3, 1.5, -0.5}, c goes 0 →
						// 1 → 2.
						for (int i=1;i<number_of_opponent_stones;i++) {
							if ((System.Math.Abs(stones.opponent_y(i)) < 2.0)&&((System.Math.Abs(stones.opponent_y(c)) >= 2.0)||(stones.opponent_y(i)<stones.opponent_y(c))))
								c = i;
						}
						
						float r = (UnityEngine.Random.value-0.5f)*0.05f;
						// Aims at the chosen stone by scaling its position by 0.01, with a small
						// random sideways jitter that is mirrored in the rotation at 60 times its
						// size.
						result_speed_x = stones.opponent_x(c)*0.01+r;
						result_speed_y = 0.15+stones.opponent_y(c)*0.01; // physics must be the same as in throwing stones
						result_rotation = -r*60;
						
					}
					else
					{
						// don't throw to the center if there are no opponent stones on the ice yet, throw somewhere to guard the center
						int k = UnityEngine.Random.Range(0,3);
						// Range(0,3) over ints yields 0, 1 or 2, picking one of three fixed throws
						// that match presets 2, 0 and 1.
						switch (k) {
							case 0:
								result_speed_x = 0;
								result_speed_y = 0.1015;
								result_rotation = 0.0;
								break;
							case 1:
								result_speed_x = -0.018;
								result_speed_y = 0.1017;
								result_rotation = 0.44;
								break;
							default:
								result_speed_x = +0.018;
								result_speed_y = 0.1017;
								result_rotation = -0.42;
								break;
						}
						// A jitter of ±0.0015 is applied to the speeds, and the rotation is
						// corrected by 4 times the sideways jitter.
						float r = (UnityEngine.Random.value-0.5f)*0.003f;
						result_speed_x += r;
						result_speed_y += (UnityEngine.Random.value-0.5f)*0.003f;
						result_rotation -= r*4;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Daniela has a few preset throws to choose from
			if (bot_index == 7) {
				iterations = 100;
				if (iteration == 0) {
					result_speed_x = move_speed_x[0]+RND (-0.002,+0.002);
					result_speed_y = move_speed_y[0]+RND (+0.02,+0.05);
					result_rotation = move_rotation[0]+ RND (-0.05,+0.05);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-400,+400);
				}
				// Tries at 10, 22, 34, …, 94. Steps 1 to 4 (iterations 22, 34, 46, 58) perturb
				// presets; the others (10, 70, 82, 94) draw random throws. Wide ±400 noise makes
				// the choice loose.
				int move_step = iteration/12;
				if ((iteration % 12)==10) {
					double t_x = RND (-0.005,+0.005);
					double t_y = RND (+0.08,+0.13);
					double t_rotation = RND (-0.08,+0.08);
					if ((move_step >= 1)&&(move_step <= 4)) {
						t_x = move_speed_x[move_step]+RND (-0.002,+0.002);
						t_y = move_speed_y[move_step]+RND (-0.02,+0.02);
						t_rotation = move_rotation[move_step]+ RND (-0.05,+0.05);
					}
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-400,+400);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Jake, add small variations to throwing, which the opponent may or may not add into consideration, or just prepare to defence
			if (bot_index == 8) {

				iterations = 100;
				if (iteration == 0) {
					// move_type is 1 with probability 1/1.7, about 0.59, fixed for the whole
					// search.
					if (RND (-0.70,1) > 0) move_type = 1; else move_type = 0;
					result_speed_x = RND (-0.010,+0.010);
					result_speed_y = 0.095+RND (-0.010,+0.010);
					result_rotation = 0.0;
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-200,+200);
				}
				if ((iteration % 10)==5) {
					// Candidates perturb the current best throw, so improvements compound like a
					// local search.
					double t_x = result_speed_x+RND (-0.003,+0.003);
					double t_y = result_speed_y+RND (-0.010,+0.010);
					double t_rotation = result_rotation + RND (-0.20,+0.20);
					// In mode 1 the forward speed is redrawn outright, so only the sideways
					// perturbation carries over from the best throw.
					if (move_type == 1) {
						t_rotation = 0.0;
						t_y = RND (+0.13,+0.17);
					}
					stones.simulate_throw(t_x,t_y,t_rotation);
					double t_evaluation = evaluate()+RND(-200,+200);
					if (t_evaluation > best_evaluation) {
						best_evaluation = t_evaluation;
						result_speed_x = t_x;
						result_speed_y = t_y;
						result_rotation = t_rotation;
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Constbot
			if (bot_index == 9) {
				// it will never think, just a emergency add, should also never get over limit
				iterations = 60;
				// Constbot always returns the same straight throw and ends after 61 frames; the
				// result is set both every frame and on finishing.
				result_speed_x = +0.000;
				result_speed_y = 0.1015;
				result_rotation = 0.0;
				
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
					result_speed_x = +0.000;
					result_speed_y = 0.1015;
					result_rotation = 0.0;
				}
			}		

			// Travis Test
			if (bot_index == 10) {
				iterations = 100;
				if (iteration == 0) {		
					result_speed_x = RND (-0.005,+0.005);
					result_speed_y = RND (+0.07,+0.2);
					result_rotation = RND (-0.16,+0.16);
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-100,100);
				}
				if ((iteration % 10)== 5) {
					// At each of iterations 5, 15, …, 95 all five presets are perturbed and
					// scored, giving 50 candidates with low ±100 noise.
					for (int k=0;k < 5;k++) {
						double t_x = move_speed_x[k]+RND (-0.003,+0.003);
						double t_y = move_speed_y[k]+RND (-0.007,+0.007);
						double t_rotation = move_rotation[k]+RND (-0.08,0.08);

						stones.simulate_throw(t_x,t_y,t_rotation);
						double t_evaluation = evaluate()+RND(-100,100);
						if (t_evaluation > best_evaluation) {
							best_evaluation = t_evaluation;
							result_speed_x = t_x;
							result_speed_y = t_y;
							result_rotation = t_rotation;
						}
					}
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Newsis
			if (bot_index == 11) {
				iterations = 100;
				if (iteration == 0) {
					result_speed_x = (UnityEngine.Random.value-0.5f)*0.01f;
					result_speed_y = 0.1015;
					result_rotation = (UnityEngine.Random.value-0.5f)*0.01f;
					stones.simulate_throw(result_speed_x,result_speed_y,result_rotation);
					best_evaluation = evaluate()+RND(-100,100);
				}
				// Hill-climbing: every frame, iteration 0 included, perturbs the best throw so far
				// and keeps it if its noisy score is higher, giving 101 tries.
				double t_x = result_speed_x+RND (-1,+1)*0.004;
				double t_y = result_speed_y+RND (-1,+1)*0.01;
				double t_rotation = result_rotation+RND (-1,+1)*0.16;
				
				stones.simulate_throw(t_x,t_y,t_rotation);
				double t_evaluation = evaluate()+RND(-100,100);
				if (t_evaluation > best_evaluation) {
					best_evaluation = t_evaluation;
					result_speed_x = t_x;
					result_speed_y = t_y;
					result_rotation = t_rotation;
				}
				if (iteration >= iterations){
					making_move = false;
					move_ready = true;
				}
			}

			// Incremented after the bot step, so iteration 0 runs on the first frame after
			// make_move.
			iteration++;
			// Float division; the bar reaches 1 or slightly above on the final frame.
			bot_thinking_bar = (float)iteration/iterations;		
		}
	}
	
	public static void make_move (int index) {
		// Ignored while a search is running or a result is still waiting, so repeated calls cannot
		// restart a search in progress.
		if (!making_move && !move_ready) {
			bot_index = index;
			making_move = true;
			move_ready = false;
			iteration = 0;
			// Starting values only; every scoring bot replaces best_evaluation and the result on
			// iteration 0.
			best_evaluation = -999999;
			result_speed_x = 0;
			result_speed_y = +0.4;
			result_rotation = 0;
		}
	}
	
	/// <summary>
	/// Scores the current stone layout from the bot's side, using the positions left by the last
	/// simulate_throw. Example: an own stone at distance 0.5 adds 300/1.5 = 200, an opponent at 1
	/// adds -500/2 = -250, and own nearest 0.5 &lt; 1 - 0.1 adds 1000, giving 950 before the mask
	/// term.
	/// </summary>
	static double evaluate () {
		double evaluate_value = 0;
		double my_nearest = 999999;
		double opponent_nearest = 999999;
		bool stone_in_center_mask = false;
		for (int k=0;k<stones.number_of_own_stones;k++) {
			// Distance is measured from the origin of the stone coordinates; 999999 stands for no
			// stone when none exist.
			double d = System.Math.Sqrt(stones.own_x(k)*stones.own_x(k)+stones.own_y(k)*stones.own_y(k));
			if (d < my_nearest) 
				my_nearest = d;
			// A stone of either colour inside this rectangle sets the mask flag.
			if ((stones.own_x(k) > -0.3)&&(stones.own_x(k) < +0.3)&&(stones.own_y(k) > -5)&&(stones.own_y(k) < -2.5)) {
				stone_in_center_mask = true;
			}
			// Only stones within distance 2 score, each weighted by 1/(d+1), so closer stones
			// count more.
			if (d < 2)
				evaluate_value += EVALUATION_VALUE_OWN_NEAREST/(d+1);
		}
		for (int k=0;k<stones.number_of_opponent_stones;k++) {
			double d = System.Math.Sqrt(stones.opponent_x(k)*stones.opponent_x(k)+stones.opponent_y(k)*stones.opponent_y(k));
			if (d < opponent_nearest) 
				opponent_nearest = d;
			if ((stones.opponent_x(k) > -0.3)&&(stones.opponent_x(k) < +0.3)&&(stones.opponent_y(k) > -5)&&(stones.opponent_y(k) < -2.5)) {
				stone_in_center_mask = true;
			}
			if (d < 2)
				evaluate_value += EVALUATION_VALUE_OPPONENT_NEAREST/(d+1);
		}

		// A margin of 0.1 makes near-ties score neither bonus nor penalty.
		if (my_nearest < opponent_nearest-0.1) {
			evaluate_value += EVALUATION_VALUE_CURRENT_WINNER;
		}
		else if (my_nearest > opponent_nearest+0.1) {
			evaluate_value -= EVALUATION_VALUE_CURRENT_WINNER;
		}
		Debug.Log ("****ev=" + evaluate_value + " no=" + my_nearest + " nop=" + opponent_nearest);	
		// The mask bonus goes to whoever is strictly nearer, so on a tie the opponent weight
		// applies.
		if (stone_in_center_mask) {
			if (my_nearest < opponent_nearest) {
				evaluate_value += EVALUATION_VALUE_OWN_CENTER_MASKED;
			}
			else {
				evaluate_value += EVALUATION_VALUE_OPPONENT_CENTER_MASKED;
			}
		}
		return evaluate_value;
	}
}
