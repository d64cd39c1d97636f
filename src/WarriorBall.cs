/*
 * Warrior ball whose skills grow it and raise its damage: normal adds 0.3 scale and 0.5 damage,
 * and hidden adds 0.6 and 1. Scale is capped at 3 and damage at 4, and each growth is tweened over
 * 0.2 seconds. Ball.OnEnable puts scale and damage back.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class WarriorBall : Ball
{
    float scaleMultipleRatio = 0.3f;
    float scaleMultipleRatioHidden = 0.6f;
    float maxScale = 3f;
    float maxDamage = 4;
    float sumDamageNormal = 0.5f;
    float sumDamageHidden = 1f;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.WARRIOR;
    }

    public override void BallSkillNormal()
    {
        // A growth still running is finished first, so the next one adds to its end scale.
        transform.DOKill(true);
        float scale = transform.localScale.x;
        // At full size the skill returns before the damage step, so damage stops rising too.
        // Mathf.Min makes the cap exact so the equality holds; for example, hidden skills from 1
        // give 1.6, 2.2, 2.8, then 3.
        if (scale == maxScale)
        {
            return;
        }
        scale = Mathf.Min(scale + scaleMultipleRatio, maxScale);
        transform.DOScale(scale, 0.2f);

        // From damage 1, normal skills reach 4 on the sixth call (1 + 6 × 0.5), when scale is 2.8.
        damage = Mathf.Min(maxDamage, damage + sumDamageNormal);
    }

    public override void BallSkillHidden()
    {
        transform.DOKill(true);
        float scale = transform.localScale.x;
        if (scale == maxScale)
        {
            return;
        }
        scale = Mathf.Min(scale + scaleMultipleRatioHidden, maxScale);
        transform.DOScale(scale, 0.2f);

        damage = Mathf.Min(maxDamage, damage + sumDamageHidden);
    }
}
