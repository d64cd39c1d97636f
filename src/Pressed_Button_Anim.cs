/*
 * Gives a press effect: Go shrinks the object to factor of its start scale, then FixedUpdate grows
 * it by speed each step until the start size returns.
 */
using UnityEngine;


public class Pressed_Button_Anim : MonoBehaviour {

	private float initial_size_x;
	private float initial_size_y;

	private bool ENABLED = true;

	private float factor = 0.75f;

	private float speed= 1.5f; 
	private bool GO;

	private SpriteRenderer mySR;
	// Use this for initialization
	void Start () {

		initial_size_x = transform.localScale.x; 
		initial_size_y = transform.localScale.y;
		
	}

	void FixedUpdate()
	{
		if (GO)
		{
			Vector3 new_tmp = transform.localScale;
			
			// Example: from 0.75 one step gives 1.125, not below 1, so the next step snaps back to
			// the start size.
			if (transform.localScale.y < initial_size_y)
			{
				new_tmp.x *= speed;
				new_tmp.y *= speed;
				
			}
			else
			{
				new_tmp.x = initial_size_x;
				new_tmp.y = initial_size_y;
				GO = false;
			}			
			
			transform.localScale = new_tmp;
		}
	}


	public void Go()
	{
		if (ENABLED)
		{
			GO = true;
			
			Vector3 new_tmp = transform.localScale;
			
			
			new_tmp.x = initial_size_x * factor;
			new_tmp.y = initial_size_y * factor;
			
			transform.localScale = new_tmp;
			
		}
	}
	

}
