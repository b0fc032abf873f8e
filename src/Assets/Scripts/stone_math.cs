/*
 * Static 2D helpers for stone collisions: a vector rotation, a direction angle between two points,
 * and a bounce between two equal circles.
 */
using System;
 
public class stone_math : UnityEngine.MonoBehaviour
{
	void Start (){
	}
	
	void Update (){
	}
	
	public static void rotate (ref double x, ref double y, double angle) {
		double xx = Math.Cos(angle)*x + Math.Sin(angle)*y;
		double yy = Math.Sin(angle)*-x + Math.Cos(angle)*y;
		x = xx;
		y = yy;
	}
	
	/// <summary>
	/// The y difference is taken as start minus target, so y counts downward; equal x gives 270° if
	/// target_y is larger, else 90°, including when the points are equal.
	/// </summary>
	public static double get_absolute_angle (double start_x, double start_y, double target_x, double target_y) {
		double angle = Math.PI/2;
		if (target_x > start_x) {
			angle = Math.Atan( (start_y-target_y)/(target_x-start_x) );
		} else if (target_x < start_x) {
			angle = Math.Atan ((start_y-target_y)/(target_x-start_x)) + Math.PI;
		} else if (target_y > start_y) {
			angle = 270.0/180*Math.PI;
		}
		return angle;
	}
	
	public static void circle_and_circle_collision (double x1, double y1, double x2, double y2, ref double speed_x1, ref double speed_y1, ref double speed_x2, ref double speed_y2, ref double rotation_1, ref double rotation_2, double radius) {
		double friction = (rotation_2 + rotation_1) * radius / (Math.PI * 4);
		double new_r = (rotation_1 - rotation_2) / 2;
		double angle = get_absolute_angle(x1, y1, x2, y2);
		double temp;
		
		// Turning by -angle puts the line of centres on x; e.g. centres (0,0) and (1,1) give angle
		// -π/4, and (1,1) maps to (√2, 0).
		rotate (ref speed_x1, ref speed_y1, -angle);
		rotate (ref speed_x2, ref speed_y2, -angle);
		
		// Swapping the x parts exchanges the speeds along the line of centres; e.g. speed 1 into a
		// resting stone leaves the first stone at 0 and the second at 1.
		temp = speed_x1;
		speed_x1 = speed_x2;
		speed_x2 = temp;

		double dv = ((speed_y1-speed_y2)*2/radius);
		rotation_1 = new_r + dv;
		rotation_2 = -new_r + dv;
		
		speed_y1 += friction;
		speed_y2 -= friction;
		
		rotate (ref speed_x1, ref speed_y1, angle);
		rotate (ref speed_x2, ref speed_y2, angle);
	}
}
