/*
 * Same hit feedback as BlockFireBall; only the three values passed to myColor.GetColor for the
 * particle tint differ.
 */
using UnityEngine;

public class BlockRadialFireBall : EnemyBall {

	public override void OnTriggerEnterBeforeAction()
	{
		AudioManager.Instance.PlaySFX("slime_mucus_hit");
		ParticleManager.Instance.ParticleBurst("SlimeMucusHit", 15, transform.position + new Vector3(0, -0.2f), Quaternion.Euler(0, 0, 30f), 1.3f, myColor.GetColor(100, 111, 147));

	}
}
