/*
 * Removes any ball touching this trigger from the GameManager's ball set, then deactivates it.
 */
using UnityEngine;

public class CheckObjectOut : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D col)
	{
		Ball ball = col.GetComponentInParent<Ball>();
		if (ball != null)
		{
			GameManager.Instance.RemoveBallSet(ball);
			ball.gameObject.SetActive(false);
		}
	}
}
