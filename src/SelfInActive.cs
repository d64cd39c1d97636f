/*
 * Deactivates its object selfdestruct_in seconds after each enable, using Invoke.
 */
using UnityEngine;


public class SelfInActive : MonoBehaviour {

	public float selfdestruct_in = 4f;
	
	void OnEnable () {
		Invoke ("InActive", selfdestruct_in);
	}

	void InActive()
	{
		gameObject.SetActive (false);
	}

}
