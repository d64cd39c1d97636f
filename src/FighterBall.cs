/*
 * Fighter ball whose normal skill does nothing.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class FighterBall : Ball
{
    float maxDamage = 5;
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.FIGHTER;
    }

    public override void BallSkillNormal()
    {
        
    }

    public override void BallSkillHidden()
    {
        Vector2 pastVelocity = rigidbody2D.velocity;
        // The hidden skill adds 0.5 damage up to 5 and 0.8 speed up to maxSpeed while keeping
        // direction; for example, damage 4.8 becomes 5.
        damage = Mathf.Min(maxDamage, damage + 0.5f);
        float speed = pastVelocity.magnitude;
        speed = Mathf.Min(maxSpeed, speed + 0.8f);
        rigidbody2D.velocity = (pastVelocity.normalized * speed);
    }
}
