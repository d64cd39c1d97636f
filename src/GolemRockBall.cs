/*
 * A golem rock that puffs dust when it spawns and bursts 15 RockHit particles with a sound when a
 * trigger hits it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GolemRockBall : EnemyBall
{
    public override void Awake()
    {
        base.Awake();

    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The dust burst waits one frame, so it uses the position the ball has by then rather than
        // at enable.
        StartCoroutine(EnableNextFrame());
        // Resets any sprite rotation that RotateLocalZ may have left on the pooled object.
        if (spriteRenderer)
            spriteRenderer.transform.localRotation = Quaternion.identity;
    }

    IEnumerator EnableNextFrame()
    {
        yield return null;
        ParticleManager.Instance.ParticleBurst("GolemRockDust", 20, transform.position, Quaternion.identity, 1f);
    }

    public override void OnTriggerEnterBeforeAction()
    {
        ParticleManager.Instance.ParticleBurst("RockHit", 15, transform.position, Quaternion.identity, 1f);
        AudioManager.Instance.PlaySFX("golem_rock_hit");
    }
}
