/*
 * A bomb block: on destruction it spawns an explosion prefab 0.25 units up, turned -90 degrees
 * about x, as well as the usual break burst, and ordinary hits burst no particles.
 */
using UnityEngine;

public class BlockBomb : Block
{
	public GameObject explosionSrc;

	public override void DisableParticle()
	{
		ParticleManager.Instance.ParticleBurst("blockBreak", 10, transform.position, Quaternion.identity, Vector3.one);
		if (explosionSrc)
			GameObject.Instantiate(explosionSrc, transform.position + new Vector3(0, 0.25f, 0), Quaternion.Euler(-90, 0, 0));
	}

	public override void CollisionParticle()
	{
	}
}
