/*
 * Archer ball whose skills launch extra balls. Each skill plays the recharge effect at the launch
 * point, takes pooled "ArcherNormalBall" objects from ObjectPoolManager at that point and fires
 * them upward at a random angle. A ball is skipped when the pool yields nothing or the object has
 * no Ball.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class ArcherBall : Ball
{

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.ARCHER;
    }

    public override void BallSkillNormal()
    {
        Particle();
        GameObject newBall;
        if (ObjectPoolManager.TryGetNextObject("ArcherNormalBall", GameManager.Instance.ballStartPosition, Quaternion.identity, out newBall))
        {
            Ball archerNormalBall = newBall.GetComponent<Ball>();
            if (archerNormalBall != null)
            {
                // With x in [-1, 1] and y fixed at 1, the shot stays within 45 degrees of straight
                // up; for example, x = -1 fires up-left at 45 degrees.
                Vector3 randomDir = new Vector3(Random.Range(-1f, 1f), 1f , 0);

                // isFire is not ignored here, but Ball.OnEnable clears it on pooled balls, so a
                // freshly taken ball still fires.
                archerNormalBall.Fire(randomDir,false,true);
            }
        }
    }
    public override void BallSkillHidden()
    {
        Particle();
        GameObject newBall;
        if (ObjectPoolManager.TryGetNextObject("ArcherNormalBall", GameManager.Instance.ballStartPosition, Quaternion.identity, out newBall))
        {
            Ball archerNormalBall = newBall.GetComponent<Ball>();
            if (archerNormalBall != null)
            {
                // With y at 0.5 the spread widens to about 63 degrees either side of up, and the
                // hidden skill fires two such balls.
                Vector3 randomDir = new Vector3(Random.Range(-1f, 1f), 0.5f, 0);

                archerNormalBall.Fire(randomDir,false,true);
            }
        }
        newBall = null;
        if (ObjectPoolManager.TryGetNextObject("ArcherNormalBall", GameManager.Instance.ballStartPosition, Quaternion.identity, out newBall))
        {
            Ball archerNormalBall = newBall.GetComponent<Ball>();
            if (archerNormalBall != null)
            {
                Vector3 randomDir = new Vector3(Random.Range(-1f, 1f), 0.5f, 0);

                archerNormalBall.Fire(randomDir, false, true);
            }
        }
    }

    void Particle()
    {
        ParticleManager.Instance.CharacterSkillReCharge(GameManager.Instance.ballStartPosition, Quaternion.identity, 1f);
    }

}
