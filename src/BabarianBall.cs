/*
 * Barbarian ball whose two skills are identical: each call raises damage by 0.3 up to 5 and speed
 * by 0.5 up to maxSpeed.
 */
using UnityEngine;
using Random = UnityEngine.Random;
public class BabarianBall : Ball
{
    float maxDamage = 5;
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.BABARIAN;
    }

    public override void BallSkillNormal()
    {

        Vector2 pastVelocity = rigidbody2D.velocity;
        damage = Mathf.Min(maxDamage, damage + 0.3f);


        float speed = pastVelocity.magnitude;
        // Only the magnitude changes and the direction is kept; for example, speed 6.8 with
        // maxSpeed 7 becomes 7. A ball at rest stays at rest, since its normalized velocity is
        // zero.
        speed = Mathf.Min(maxSpeed, speed + 0.5f);
        rigidbody2D.velocity = (pastVelocity.normalized * speed);

    }
    public override void BallSkillHidden()
    {

        Vector2 pastVelocity = rigidbody2D.velocity;
        damage = Mathf.Min(maxDamage, damage + 0.3f);
        float speed = pastVelocity.magnitude;
        speed = Mathf.Min(maxSpeed, speed + 0.5f);
        rigidbody2D.velocity = (pastVelocity.normalized * speed);
    }
}
