/*
 * After a 1.41 s real-time wait for the cut-scene, fires shootCount pooled arrows in a fan from
 * 1.5 above the character. An arrow is skipped when the pool yields none.
 */
using System.Collections;
using UnityEngine;

public class SkillMultipleShot : Skill
{
	public int shootCount = 3;

	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.ARCHER, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		AudioManager.Instance.PlaySFX("archer_skill");
		Vector3 spawnPos = transform.position + new Vector3(0f, 1.5f, 0f);
		// A symmetric fan of shootCount arrows: 3 runs i from -1 to 1, 4 from -1.5 to 1.5.
		for (float i = -(shootCount - 1) / 2f; i <= (shootCount - 1) / 2f; i++)
		{
			if (ObjectPoolManager.TryGetNextObject("ArrowBall", spawnPos, Quaternion.identity, out var newObj))
			{
				Ball arrow = newObj.GetComponent<Ball>();
				Vector3 dir = Vector3.up;
				// Each step of i shifts x by 0.2 before normalizing, so with 3 arrows the outer
				// ones lean about 11 degrees from vertical.
				dir.x = i * 0.2f;
				dir.Normalize();
				arrow.transform.up = dir;
				arrow.Fire(dir, false, false);
			}
		}
	}

	public override void StopSkill()
	{
	}
}
