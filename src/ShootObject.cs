/*
 * Launches a pooled projectile with an impulse, and after a set time freezes it and either lets it
 * sink at a fixed speed or eases it toward the character bar. Velocity, physics and scale are
 * reset on enable, pending Invokes are cancelled on disable, and any trigger contact deactivates
 * the object.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ShootObject : MonoBehaviour
{
	/// <summary>
	/// Hides the inherited Component member and is filled in Awake, which runs before OnEnable uses
	/// it.
	/// </summary>
	[HideInInspector]
	public Transform transform;

	[HideInInspector]
	public Rigidbody2D rigidbody2D;

	[SerializeField]
	private float fallingSpeedPerSec = 2.5f;

	public float forcePower = 6f;

	private void OnEnable()
	{
		rigidbody2D.isKinematic = false;
		rigidbody2D.velocity = Vector3.zero;
		transform.localScale = Vector3.zero;
		transform.DOScale(1f, 0.3f);
	}

	private void Awake()
	{
		transform = GetComponent<Transform>();
		rigidbody2D = GetComponent<Rigidbody2D>();
	}

	public void Shoot(Vector3 dir, float forcePower = 7f, float durationTime = 0.7f)
	{
		rigidbody2D.AddForce(dir * forcePower, ForceMode2D.Impulse);
		Invoke("FallingAfterStop", durationTime);
	}

	private void OnDisable()
	{
		// Cancels the pending fall or homing so a reused object does not stop mid-flight from an
		// earlier shot.
		if (IsInvoking("FallingAfterStop"))
		{
			CancelInvoke("FallingAfterStop");
		}
		if (IsInvoking("MoveToPlayer"))
		{
			CancelInvoke("MoveToPlayer");
		}
	}

	public void ShootAfterMoveToPlayer(Vector3 dir, float forcePower = 7f, float durationTime = 0.7f)
	{
		rigidbody2D.AddForce(dir * forcePower, ForceMode2D.Impulse);
		Invoke("MoveToPlayer", durationTime);
	}

	public void MoveToPlayer()
	{
		// Stops a running fall or an earlier homing, so the object never moves under two loops at
		// once.
		StopAllCoroutines();
		rigidbody2D.velocity = Vector3.zero;
		rigidbody2D.isKinematic = true;
		if (gameObject.activeSelf)
		{
			StartCoroutine(MoveToPlayerCoroutine());
		}
	}

	private IEnumerator MoveToPlayerCoroutine()
	{
		Transform targetTrans = GameManager.Instance.characterBarGroup.transform;
		while (true)
		{
			if (targetTrans != null)
			{
				// Covers a fixed share of the remaining distance each frame, so it slows near the
				// point 0.8 above the bar and keeps following it until the object is disabled.
				transform.position = Vector3.Lerp(transform.position, targetTrans.position + new Vector3(0f, 0.8f), Time.deltaTime * 4f);
			}
			yield return null;
		}
	}

	private void FallingAfterStop()
	{
		rigidbody2D.velocity = Vector3.zero;
		rigidbody2D.isKinematic = true;
		StartCoroutine(FallingDown());
	}

	private IEnumerator FallingDown()
	{
		while (true)
		{
			transform.position += new Vector3(0f, -fallingSpeedPerSec * Time.deltaTime);
			yield return null;
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		gameObject.SetActive(false);
	}
}
