/*
 * After a 1.41 s real-time wait for the cut-scene, takes a SwardBall from the pool 1.5 above the
 * character and fires it straight up. Nothing fires if the pool yields none.
 */
using System.Collections;
using UnityEngine;

public class SkillSwardBall : Skill
{
	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.WARRIOR, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		if (ObjectPoolManager.TryGetNextObject("SwardBall", transform.position + new Vector3(0f, 1.5f, 0f), Quaternion.identity, out var newObj))
		{
			SwardBall swardBall = newObj.GetComponent<SwardBall>();
			swardBall.Fire(Vector3.up, true, false);
		}
	}

	public override void StopSkill()
	{
	}
}
