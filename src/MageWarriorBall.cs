/*
 * Mage warrior ball whose skills add damage up to 10: 0.2 for normal and 1 for hidden; for
 * example, 9.5 becomes 10 after a hidden skill.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class MageWarriorBall : Ball
{
    
    float maxDamage = 10f;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.MAGEWARRIOR;
    }

    public override void BallSkillNormal()
    {
        damage = Mathf.Min(maxDamage, damage + 0.2f);
    }

    public override void BallSkillHidden()
    {
        damage = Mathf.Min(maxDamage, damage + 1f);
    }
}
