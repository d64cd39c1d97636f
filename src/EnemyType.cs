using UnityEngine;

/// <summary>
/// An enemy's attack: when its cool time (scaled by slowRatio) is full it fires its enemy ball
/// downward from the pool.
/// </summary>
public class EnemyType : MonoBehaviour
{
    public Enemy enemy;
    public string enemyBallName;
    public float skillCoolTime = 3f;
    public float slowRatio = 1f;

    private float coolTime;

    private void Update()
    {
        coolTime += Time.deltaTime * slowRatio;
        if (coolTime >= skillCoolTime)
        {
            coolTime = 0f;
            if (ObjectPoolManager.TryGetNextObject(enemyBallName, transform.position, Quaternion.identity, out GameObject obj))
            {
                GameManager.Instance.AddShootMonsterTooSaChe(obj);
                obj.GetComponent<EnemyBall>().Fire(Vector3.down);
            }
        }
    }

    public void SkillOverReCoolTime()
    {
        coolTime = 0f;
    }
}
