/*
 * Grim reaper ball; only the hidden skill acts.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class ReaperBall : Ball
{
    public float deathPercent = 2f;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.GRIMREAPER;
        deathPercent = 2f;
    }

    public override void BallSkillNormal()
    {
        
    }
    public override void BallSkillHidden()
    {
        // Each hidden skill adds 1 to deathPercent up to 5, giving 2, 3, 4, 5, 5; OnEnable does
        // not reset it.
        deathPercent = Mathf.Min(deathPercent + 1, 5f);
    }
}
