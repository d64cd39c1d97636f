/*
 * Counts hits on a shield. Each hit shakes the owning enemy's model and plays one of six random
 * sounds. When the count reaches zero, the enemy's skill goes back on cooldown, its pre-hit action
 * is cleared and the shield is destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class SkeletonShieldSkill : MonoBehaviour
{
	[HideInInspector]
	public EnemyType enemyType;

	[HideInInspector]
	public Transform transform;

	public int touchCollisionCount = 3;

	private void Awake()
	{
		transform = GetComponent<Transform>();
	}

	private void OnCollisionEnter2D(Collision2D col)
	{
		touchCollisionCount--;
		enemyType.enemy.modelTrans.DOShakePosition(0.2f, 0.15f).OnComplete(delegate
		{
			// The shield can be destroyed before the 0.2 s shake ends, and this check skips the
			// reset in that case.
			if (transform)
			{
				transform.localPosition = Vector3.zero;
			}
		});
		switch (Random.Range(0, 6))
		{
		case 0:
			AudioManager.Instance.PlaySFX("skull_shieldhit1");
			break;
		case 1:
			AudioManager.Instance.PlaySFX("skull_shieldhit2");
			break;
		case 2:
			AudioManager.Instance.PlaySFX("skull_shieldhit3");
			break;
		case 3:
			AudioManager.Instance.PlaySFX("skull_shieldhit4");
			break;
		case 4:
			AudioManager.Instance.PlaySFX("skull_shieldhit5");
			break;
		case 5:
			AudioManager.Instance.PlaySFX("skull_shieldhit6");
			break;
		}
		if (touchCollisionCount <= 0)
		{
			if (enemyType)
			{
				enemyType.SkillOverReCoolTime();
				enemyType.enemy.hitBeforeAction = null;
			}
			Object.Destroy(gameObject);
		}
	}

	public void DestroyThisObject()
	{
		Object.Destroy(gameObject);
	}
}
