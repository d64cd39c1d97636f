/*
 * Elemental master ball whose skills set stunTime to 1 or 2; the value is replaced, not added, and
 * OnEnable does not reset it.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class ElementalBall : Ball
{
    public float stunTime = 1f;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.ELEMENTALMASTER;
    }

    public override void BallSkillNormal()
    {
        stunTime = 1f;
    }

    public override void BallSkillHidden()
    {
        stunTime = 2f;
    }
}
