/*
 * Each frame turns the object's height plus offset into a phase, rotates the object by it and
 * shrinks its first child as the phase moves away from zero.
 */
using UnityEngine;

public class HighlightUpdater : MonoBehaviour
{
	public float offset;
	public bool IS_LEFT = true;
	
	public float SCALE_MUL = 1f;
	
	void Start()
	{
		
	}
	
	void Update ()
	{
		float LOOP = 10;
		
		float value = (transform.position.y*2.9f+offset-100f)%LOOP/(LOOP/2);
		
		value += 0.8f;
		
		float scale = 1 - Mathf.Abs( value );
		
		if (!IS_LEFT)
		{
			transform.rotation = new Quaternion(0,0,1,value);
		}
		else
		{
			transform.rotation = Quaternion.Euler(0,0,value*100);
		}
		transform.GetChild(0).localScale = Vector3.one*scale*SCALE_MUL;
	}
}
