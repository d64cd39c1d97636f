/*
 * Once selfdestruct_in seconds pass after each enable, destroys the object if isDestroy is set,
 * otherwise deactivates it.
 */
using UnityEngine;


public class SelfInActive2 : MonoBehaviour {

	public bool isDestroy;
	public float selfdestruct_in = 4f;
	
	void OnEnable () {
		Invoke ("InActive", selfdestruct_in);
	}

	void InActive()
	{
		if (isDestroy)
			Destroy(gameObject);
		else
		   gameObject.SetActive (false);
	}

}
