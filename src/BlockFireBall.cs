/*
 * Enemy ball that, in EnemyBall's before-action trigger hook, plays the mucus hit sound and bursts
 * 15 particles just below itself, tinted by myColor.GetColor.
 */
using UnityEngine;

public class BlockFireBall : EnemyBall {

	public override void OnTriggerEnterBeforeAction()
	{
		AudioManager.Instance.PlaySFX("slime_mucus_hit");
		ParticleManager.Instance.ParticleBurst("SlimeMucusHit", 15, transform.position + new Vector3(0, -0.2f), Quaternion.Euler(0, 0, 30f), 1.3f, myColor.GetColor(229, 167, 171));

	}
}
