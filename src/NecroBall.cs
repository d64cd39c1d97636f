/*
 * Necro ball whose skills replace damage rather than add to it: normal sets it back to startDamage
 * and hidden to twice that, for example 2 for a startDamage of 1.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class NecroBall : Ball
{
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.NECRO;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (collider2D != null)
        {
        }
    }

    public override void BallSkillNormal()
    {
        damage = startDamage;
    }
    public override void BallSkillHidden()
    {
        damage = startDamage* 2;
    }
}
