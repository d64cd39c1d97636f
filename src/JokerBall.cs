/*
 * Joker ball that only sets its character type; both skills are empty.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class JokerBall : Ball
{
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.JOKER;
    }

    public override void BallSkillNormal()
    {

    }

    public override void BallSkillHidden()
    {
        
    }
}
