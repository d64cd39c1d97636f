/*
 * After a 1.41 s real-time wait for the cut-scene, fires a pooled knife ball straight up from 1.5
 * above the character.
 */
using System.Collections;
using UnityEngine;

public class SkillThief : Skill
{
	/// <summary>
	/// These three values are copied onto the knife ball just before Fire. Changes apply from the
	/// next cast and do not affect a ball already in flight.
	/// </summary>
	public int damage = 1;

	public float duration = 3f;

	public float damageInterval = 0.5f;

	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.THIEF, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		if (ObjectPoolManager.TryGetNextObject("KnifeBall", transform.position + new Vector3(0f, 1.5f, 0f), Quaternion.identity, out var newObj))
		{
			KnifeBall knifeBall = newObj.GetComponent<KnifeBall>();
			knifeBall.damage = damage;
			knifeBall.durationTime = duration;
			knifeBall.dotInterval = damageInterval;
			knifeBall.Fire(Vector3.up, true, false);
		}
	}

	public override void StopSkill()
	{
	}
}
