/*
 * After a 1.41 s real-time wait for the cut-scene, turns on the GameManager's musician buff and
 * plays its sound. StopSkill turns the buff off.
 */
using System.Collections;
using UnityEngine;

public class SkillMusician : Skill
{
	public override void Fire()
	{
		UIManager.Instance.AddSkillCutScene(CHARACTERTYPE.MUSICIAN, 1);
		UIManager.Instance.OffSkillUIGroup();
		StartCoroutine(SkillFire());
	}

	public override IEnumerator SkillFire()
	{
		yield return new WaitForSecondsRealtime(1.41f);
		GameManager.Instance.MusicianBuffOn();
		AudioManager.Instance.PlaySFX("muse_skill");
	}

	public override void StopSkill()
	{
		GameManager.Instance.MusicianBuffOff();
	}
}
