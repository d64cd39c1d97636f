/*
 * When destroyed, fires fireCount pooled shots in a fan from spawnLocalPos and registers each one
 * with GameManager.
 */
using UnityEngine;

public class BlockRadialFire : Block
{
    public int fireCount = 3;
    public float intervalAngle = 15f;
    public Vector3 spawnLocalPos = new Vector3(0, 0.4f, 0);
    [Range(0, 360f)]
    public float startAngle = 255;

    void Fire()
    {
        GameObject newObj;
        Vector3 position = this.transform.position + spawnLocalPos;
        for (int i = 0; i < fireCount; i++)
        {
            // The angles step from startAngle: with 255, 15 and 3 shots they are 255, 270 and 285
            // degrees, the middle one straight down; each shot is rotated to its angle plus 90.
            float myAngle = startAngle + intervalAngle * i;
            float angleToRad = myAngle * Mathf.Deg2Rad;
            Vector3 dir = new Vector3(Mathf.Cos(angleToRad), Mathf.Sin(angleToRad), 0);
            float rotateAngle = myAngle + 90;
            if (ObjectPoolManager.TryGetNextObject("BlockRadialFireObj", position, Quaternion.Euler(0, 0, rotateAngle), out newObj))
            {
                GameManager.Instance.AddShootMonsterTooSaChe(newObj);
                EnemyBall enemyBall = newObj.GetComponent<EnemyBall>();
                if (enemyBall != null)
                {
                    // Passing true skips EnemyBall's isFire check.
                    enemyBall.Fire(dir, true);
                }
            }
        }
    }

    public override void CollisionParticle()
    {
    }

    public override void DisableAction()
    {
        Fire();
    }
}
