/*
 * Applies a timed slow-and-damage field: each Enemy found on an entering collider or its parent is
 * slowed to half speed and given damage over time once, then kept in enemySet so it can be
 * restored. OnEnable restarts the schedule, RollBack resets the slow ratios once duration passes,
 * and Destroy rolls back again before removing the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Blizzard : MonoBehaviour
{
    private float totalTime;

    HashSet<Enemy> enemySet = new HashSet<Enemy>();
    public float destroyTime = 3.8f;
    public float duration = 3f;
    private void OnEnable()
    {
        if (IsInvoking("Destroy"))
            CancelInvoke("Destroy");
        Invoke("Destroy", destroyTime);
        // Enemies get their speed back when the damage duration ends.
        Invoke("RollBack", duration);

        totalTime = 0;
    }

    private void Update()
    {
        totalTime += Time.deltaTime;
    }

    void Destroy()
    {
        // An enemy that entered after the damage duration is restored as the field goes.
        RollBack();
        GameObject.Destroy(gameObject);
    }

    void RollBack()
    {
        foreach (var item in enemySet)
        {
            if (item != null)
                item.SetSlowRatio(1);
        }
        enemySet.Clear();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        var enemy = col.GetComponent<Enemy>();
        if (enemy == null)
        {
            enemy = col.GetComponentInParent<Enemy>();
        }
        // The set gives each enemy one application, even if several of its colliders enter.
        if (enemy != null && !enemySet.Contains(enemy))
        {
            enemy.SetSlowRatio(0.5f);
            // The damage lasts only for what remains of the window: with duration 3 and an entry
            // at 1.2 s, this passes 1.8.
            enemy.enemyHealth.GiveDotDamage(0.05f, duration - totalTime, 0.3f);
            enemySet.Add(enemy);
        }
    }
}
