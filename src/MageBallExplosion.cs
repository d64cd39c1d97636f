/*
 * Explosion spawned by MageBall that destroys itself once its animation ends. It derives from Ball
 * but replaces OnEnable without calling the base, so it stays kinematic and unfired, and its
 * damage and trail are not reset there.
 */
using UnityEngine;
using System.Collections;
using Random = UnityEngine.Random;
using System.Collections.Generic;
using DG.Tweening;

public class MageBallExplosion : Ball
{
    public Transform spriteTrans;

    public override void OnEnable()
    {
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0f;
        rigidbody2D.isKinematic = true;    //발사 전에는 안움직이도록
        isFire = false;
        heightSave.Clear();
        transform.localScale = Vector3.one;
        StartCoroutine(AutoDestroy());

        if (spriteTrans == null)
            spriteTrans = transform.FindChild("sprite");
    }

    IEnumerator AutoDestroy()
    {
        // One frame is waited so the Animator has started its state before normalizedTime on layer
        // 0 is read; a value of 1 or more means one full play has finished.
        yield return null;
        var anim = GetComponent<Animator>();
        while (true)
        {
            if( anim != null)
            {
                if(anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    Destroy(gameObject);
                }
            }
            yield return null;
        }
    }
}
