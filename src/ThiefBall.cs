/*
 * Thief ball that throws coins on every enemy hit; the skills set how many, 2 for normal and 4 for
 * hidden.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ThiefBall : Ball
{
    int coinCount = 2;
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.THIEF;
    }

    public override void BallSkillNormal()
    {
        coinCount = 2;
    }

    public override void BallSkillHidden()
    {
        coinCount = 4;
    }
    public override void CollisionOnlyEnemy()
    {
        // Coins start at the ball's own position.
        Vector3 enemyPos = transform.position;
        GameObject coinObj;
        for (int i = 0; i < coinCount; i++)
        {

            // A coin the pool cannot supply is skipped, so fewer coins may appear; the sound plays
            // regardless.
            if (ObjectPoolManager.TryGetNextObject("Coin", enemyPos, Quaternion.identity, out coinObj))
            {
                ShootObject coin = coinObj.GetComponent<ShootObject>();
                
                // Each coin goes mostly upward, with x in [-0.6, 0.6] and y in [0.6, 1] before
                // normalizing, at a random 4 to 5, with 0.7 as the last argument.
                coin.ShootAfterMoveToPlayer(new Vector3(Random.Range( -0.6f , 0.6f) , Random.Range( 0.6f , 1f) , 0).normalized, Random.Range(4f, 5f), 0.7f);
            }
        }

        AudioManager.Instance.PlaySFX("get_coin");
    }
}
