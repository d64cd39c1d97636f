/*
 * After a 1.41 s real-time wait for the cut-scene, spawns the effect at the boss enemy's position
 * with its circle collider off. A coroutine follows the animation. At 34% it enables the collider
 * and grows it to radius 1.8. At 38% it calls AllEnemyPercentHurt with 0.6, plays the blast and
 * puts a hit particle on each enemy. At the end it destroys the effect.
 */
using System.Collections;
using UnityEngine;

public class SkillNecroFoot : Skill
{
	public GameObject skillEffectSrc;

	private Animator effectAnim;

	private GameObject effectObj;

	[SerializeField]
	private CircleCollider2D circleCollider2D;

	public AudioSource audioSource;

	public AudioClip explo;

	private void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.NECRO, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		if (skillEffectSrc)
		{
			effectObj = Object.Instantiate(skillEffectSrc, EnemyManager.Instance.bossEnemy.transform.position, Quaternion.identity);
			if (effectObj)
			{
				effectAnim = effectObj.GetComponent<Animator>();
				circleCollider2D = effectObj.GetComponentInChildren<CircleCollider2D>();
				if (circleCollider2D)
				{
					// Stays off until the animation reaches 34%, so nothing is touched at spawn.
					circleCollider2D.enabled = false;
				}
			}
		}
		StartCoroutine(AnimSyncCoroutine());
	}

	public override void StopSkill()
	{
	}

	private IEnumerator AnimSyncCoroutine()
	{
		yield return null;
		bool isHurt = false;
		bool isOnCollider = false;
		while (true)
		{
			if (effectAnim == null)
			{
				break;
			}
			AnimatorStateInfo currentAnimatorStateInfo = effectAnim.GetCurrentAnimatorStateInfo(0);
			if (!isOnCollider && currentAnimatorStateInfo.normalizedTime >= 0.34f)
			{
				isOnCollider = true;
				StartCoroutine(CircleColliderRadius());
				if (circleCollider2D)
				{
					circleCollider2D.enabled = true;
				}
			}
			// The end check is in the else branch, so it is tested only on frames after the hurt
			// step has run.
			if (!isHurt)
			{
				if (currentAnimatorStateInfo.normalizedTime >= 0.38f)
				{
					isHurt = true;
					EnemyManager.Instance.AllEnemyPercentHurt(0.6f);
					if (audioSource && explo)
					{
						audioSource.PlayOneShot(explo);
					}
					foreach (Enemy enemy in EnemyManager.Instance.enemySet)
					{
						if (enemy != null)
						{
							ParticleManager.Instance.ParticlePlay("HitBerserker", enemy.transform.position, Quaternion.identity, Vector3.one);
						}
					}
				}
			}
			else if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				Object.Destroy(effectObj);
				yield break;
			}
			yield return null;
		}
	}

	private IEnumerator CircleColliderRadius()
	{
		// Lerps from the starting radius in fixed steps. With a 0.02 s fixed step, t reaches 1
		// after about 10 steps, and the last pass sets exactly 1.8 before the loop ends.
		float radius = circleCollider2D.radius;
		float targetRadius = 1.8f;
		float totalTime = 0f;
		float intervalTime = 0.2f;
		WaitForFixedUpdate wait = new WaitForFixedUpdate();
		while (true)
		{
			totalTime += Time.fixedDeltaTime;
			float t = Mathf.Clamp01(totalTime / intervalTime);
			float newRadius = Mathf.Lerp(radius, targetRadius, t);
			if (circleCollider2D)
			{
				circleCollider2D.radius = newRadius;
			}
			if (totalTime >= intervalTime)
			{
				break;
			}
			yield return wait;
		}
	}
}
