/*
 * Gathers the enemies whose colliders enter the box once OnBoxCollider turns it on; EnemyHurt then
 * damages each gathered enemy still present and active.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hit box of the Magic Knight's physics skill: remembers the enemies that entered its box.
/// </summary>
public class MageWarriorPhysicsCollision : MonoBehaviour
{
    private BoxCollider2D boxCollider2D;
    private HashSet<Enemy> enemySet = new HashSet<Enemy>();

    private void Awake()
    {
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    public void OnBoxCollider()
    {
        boxCollider2D.enabled = true;
    }

    public void EnemyHurt(float damage)
    {
        foreach (Enemy enemy in enemySet)
        {
            if (enemy && enemy.gameObject.activeSelf)
            {
                enemy.enemyHealth.Hurt(damage);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Enemy enemy = col.GetComponent<Enemy>();
        if (enemy == null)
        {
            // Falls back to a parent Enemy, so a hit on a child collider still counts.
            enemy = col.GetComponentInParent<Enemy>();
        }
        if (enemy != null)
        {
            // The set keeps each enemy once, however often it enters.
            enemySet.Add(enemy);
        }
    }
}
