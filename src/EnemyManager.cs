using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;

    public HashSet<Enemy> enemySet = new HashSet<Enemy>();
    public Enemy bossEnemy;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hurts every enemy by ratio of its full hp; a copy is iterated because dying enemies leave the set.
    /// </summary>
    public void AllEnemyPercentHurt(float ratio)
    {
        foreach (Enemy enemy in new List<Enemy>(enemySet))
        {
            enemy.enemyHealth.Hurt(enemy.enemyHealth.maxHp * ratio);
        }
    }
}
