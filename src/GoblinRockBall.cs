/*
 * Bursts 12 RockHit particles at half scale just before a trigger hit deactivates the ball.
 */
using UnityEngine;

public class GoblinRockBall : EnemyBall
{
    public override void OnTriggerEnterBeforeAction()
    {
        ParticleManager.Instance.ParticleBurst("RockHit", 12, transform.position, Quaternion.identity, 0.5f);
    }
}
