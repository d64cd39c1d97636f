/*
 * A hit resolves by the ball's class: a berserker may multiply damage, and a reaper may deal the
 * enemy's whole remaining hp. An elemental halts the attack cycle for stunTime, and a knife adds
 * damage over time. Hurt then applies the damage.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// A monster (tag "Enemy"), listed in EnemyManager.enemySet while active. A hero ball's own
/// effect is applied before its damage.
/// </summary>
public class Enemy : MonoBehaviour
{
    public EnemyHealth enemyHealth;
    public EnemyType enemyType;
    public Transform modelTrans;
    public Action hitBeforeAction;

    private void OnEnable()
    {
        // EnemyManager must exist before an enemy is enabled; deactivation by Hurt removes it from
        // the set through OnDisable.
        EnemyManager.Instance.enemySet.Add(this);
    }

    private void OnDisable()
    {
        EnemyManager.Instance.enemySet.Remove(this);
    }

    public void SetSlowRatio(float ratio)
    {
        if (enemyType)
        {
            enemyType.slowRatio = ratio;
        }
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        Ball ball = col.gameObject.GetComponent<Ball>();
        if (ball == null)
        {
            return;
        }
        if (hitBeforeAction != null)
        {
            hitBeforeAction();
        }

        float damage = ball.damage;
        // Percent rolls run over 0–100: criticalPercent 25 succeeds about a quarter of the time,
        // and with damage 2 and damageRatio 3 a critical deals 6.
        if (ball is BerserkerBall berserker && Random.Range(0f, 100f) < berserker.criticalPercent)
        {
            damage *= berserker.damageRatio;
            berserker.CriticalSuccess();
        }
        else if (ball is ReaperBall reaper && Random.Range(0f, 100f) < reaper.deathPercent)
        {
            // Equal to the current hp, so Hurt brings it to 0 and deactivates the enemy.
            damage = enemyHealth.hp;
        }
        else if (ball is ElementalBall elemental)
        {
            StartCoroutine(Stun(elemental.stunTime));
        }
        else if (ball is KnifeBall knife)
        {
            // The ticks use the ball's base damage and come on top of the immediate hit below.
            enemyHealth.GiveDotDamage(ball.damage, knife.durationTime, knife.dotInterval);
        }
        enemyHealth.Hurt(damage);
    }

    private IEnumerator Stun(float time)
    {
        SetSlowRatio(0f);
        yield return new WaitForSeconds(time);
        SetSlowRatio(1f);
    }
}
