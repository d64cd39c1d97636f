/*
 * After a 1.41 s real-time wait for the cut-scene, detaches the character, draws it on the
 * particle layer and spawns the effect at its x. A coroutine follows the effect's animation: at
 * 55.7% it lifts the character 6.55 and enables the effect's box collider, and at the end it
 * restores everything and deals damage. SkillOver undoes the detach, sorting and effect, and
 * StopSkill runs it early.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SkillMageWarriorPhysics : Skill
{
	private Character myCharacter;

	private SpriteRenderer spriteRenderer;

	private Transform prevParent;

	/// <summary>
	/// Vector3.one means no position is saved. SkillOver tweens back only when the value differs,
	/// then resets it, so a second SkillOver leaves the character where it is.
	/// </summary>
	private Vector3 prevLocalPos = Vector3.one;

	public GameObject mageWarriorPhysicsSrc;

	private GameObject skillObj;

	private Animator skillAnim;

	private MageWarriorPhysicsCollision mwpc;

	private void Awake()
	{
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		myCharacter = GetComponent<Character>();
	}

	public override void Fire()
	{
		prevParent = transform.parent;
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.MAGEWARRIOR, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		myCharacter.isCantPush = true;
		prevLocalPos = transform.localPosition;
		transform.SetParent(null);
		if (spriteRenderer)
		{
			spriteRenderer.sortingLayerName = "particle";
			spriteRenderer.sortingOrder = 2;
		}
		if (mageWarriorPhysicsSrc != null)
		{
			Vector3 position = Vector3.zero;
			position.x = transform.position.x;
			skillObj = Object.Instantiate(mageWarriorPhysicsSrc, position, Quaternion.identity);
			if (skillObj)
			{
				skillAnim = skillObj.GetComponent<Animator>();
				mwpc = skillObj.GetComponent<MageWarriorPhysicsCollision>();
			}
		}
		StartCoroutine(SkillCoroutine());
	}

	public override void StopSkill()
	{
		// A skill still waiting out its cut-scene does not start after it is stopped.
		StopAllCoroutines();
		SkillOver();
	}

	private IEnumerator SkillCoroutine()
	{
		// Skips the spawn frame before the effect's Animator state is read.
		yield return null;
		bool isOnce = false;
		while (true)
		{
			if (skillAnim == null)
			{
				break;
			}
			AnimatorStateInfo currentAnimatorStateInfo = skillAnim.GetCurrentAnimatorStateInfo(0);
			if (!isOnce && currentAnimatorStateInfo.normalizedTime >= 0.557f)
			{
				transform.position += new Vector3(0f, 6.55f, 0f);
				isOnce = true;
				if (mwpc)
				{
					mwpc.OnBoxCollider();
				}
			}
			if (currentAnimatorStateInfo.normalizedTime >= 1f)
			{
				SkillOver();
				if (mwpc)
				{
					// SkillOver has already called Destroy on the effect, but Unity destroys
					// objects only at the end of the frame, so mwpc still responds here.
					mwpc.EnemyHurt(1f * (int)GameManager.Instance.PHYSICSDAMAGEUP);
				}
				break;
			}
			yield return null;
		}
	}

	private void SkillOver()
	{
		myCharacter.isCantPush = false;
		if (prevParent)
		{
			transform.SetParent(prevParent);
		}
		if (prevLocalPos != Vector3.one)
		{
			transform.DOLocalMove(prevLocalPos, 0.6f).SetEase(Ease.OutCubic);
			prevLocalPos = Vector3.one;
		}
		if (spriteRenderer)
		{
			spriteRenderer.sortingLayerName = "Character";
			spriteRenderer.sortingOrder = 0;
		}
		if (skillObj)
		{
			Object.Destroy(skillObj);
		}
	}
}
