using UnityEngine;

public class CheckObjectOut : MonoBehaviour
{
	private void OnTriggerEnter2D(Collider2D col)
	{
		// GetComponentInParent lets a child collider of a ball still count.
		Ball componentInParent = col.GetComponentInParent<Ball>();
		if (componentInParent != null)
		{
			// The ball leaves the game's set before it is deactivated.
			GameManager.Instance.RemoveBallSet(componentInParent);
			componentInParent.gameObject.SetActive(false);
		}
	}
}
