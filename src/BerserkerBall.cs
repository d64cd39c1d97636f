/*
 * Berserker ball whose skills raise the critical chance and damage ratio held in its fields;
 * CriticalSuccess plays the critical hit effect at the ball.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BerserkerBall : Ball
{
    public GameObject criticalParticle;

    public float criticalPercent = 10f;
    public float damageRatio = 1f;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.BERSERKER;
    }

    public override void BallSkillNormal()
    {
        // The values are set, not added, so repeated calls leave 20 and 1.5; nothing in this class
        // puts them back to 10 and 1.
        criticalPercent = 20f;
        damageRatio = 1.5f;
    }

    public override void BallSkillHidden()
    {
        criticalPercent = 20f;
        damageRatio = 2f;
    }

    public void CriticalSuccess()
    {
        if (criticalParticle)
        {
            // The effect is spawned unparented at 0.3 scale, so it does not follow the ball.
            var newParticle = Instantiate(criticalParticle, transform.position, Quaternion.identity);
            if (newParticle)
                newParticle.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }
    }
}
