/*
 * A launcher block that fires a pooled BlockFireObj straight down on a timer. isFire is the gate:
 * OnEnable closes it and schedules FireReady after one second, and FireReady opens it. Update then
 * closes it again, schedules the next FireReady after fireIntervalTime and starts FireCoroutine.
 * The coroutine plays Fire, waits 0.3 s and spawns the shot at 0.6 scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlockLauncher : Block
{
    public float fireIntervalTime = 2;
    private Animator anim;
    private bool isFire;
    /// <summary>
    /// Does not call base.Awake, so spriteRenderer comes only from the serialized field.
    /// </summary>
    public override void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        isFire = true;
        Invoke("FireReady", 1f);
    }

    private void Update()
    {
        if(!isFire)
        {
            isFire = true;
            if (IsInvoking("FireReady"))
                CancelInvoke("FireReady");
            Invoke("FireReady", fireIntervalTime);
            StartCoroutine(FireCoroutine());
        }
    }

    IEnumerator FireCoroutine()
    {
        if (anim)
            anim.Play("Fire");
        yield return new WaitForSeconds(0.3f);
        GameObject newObj;
        if (ObjectPoolManager.TryGetNextObject("BlockFireObj", transform.position + new Vector3(0, 0.1f, 0), Quaternion.identity, out newObj))
        {
            newObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            EnemyBall enemyBall = newObj.GetComponent<EnemyBall>();
            if (enemyBall != null)
            {
                enemyBall.Fire(Vector3.down);
            }
        }
    }

    public override void CollisionParticle()
    {

    }

    void FireReady()
    {
        isFire = false;
    }
}
