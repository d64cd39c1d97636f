using System.Collections;
using UnityEngine;

public class SkillNecroBoneWall : Skill
{
	public GameObject skillEffectSrc;

	private Animator effectAnim;

	private GameObject effectObj;

	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.NECRO, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		// The earlier wall goes when the new one rises.
		DestroyBoneWall();
		if (skillEffectSrc)
		{
			effectObj = Object.Instantiate(skillEffectSrc, Vector3.zero, Quaternion.identity);
		}
		// Recasting restarts the 15-second lifetime rather than stacking a second timer.
		if (IsInvoking("DestroyBoneWall"))
		{
			CancelInvoke("DestroyBoneWall");
		}
		Invoke("DestroyBoneWall", 15f);
	}

	public override void StopSkill()
	{
		// A wall still waiting out its cut-scene does not rise after it is stopped.
		StopAllCoroutines();
		DestroyBoneWall();
	}

	/// <summary>
	/// Can run from StopSkill or from the Invoke; both paths cancel the pending call and null
	/// effectObj so a repeat does nothing.
	/// </summary>
	private void DestroyBoneWall()
	{
		if (IsInvoking("DestroyBoneWall"))
		{
			CancelInvoke("DestroyBoneWall");
		}
		if (effectObj)
		{
			Object.Destroy(effectObj);
			effectObj = null;
		}
	}
}
