/*
 * Druid ball that leaves a slowing vine and a hit particle at every non-player collision. The
 * skills only choose the vine's final size, 1 for normal and 1.5 for hidden, and that size stays
 * until the other skill is used.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class DruidBall : Ball
{
    public GameObject druidBallVineSrc;
    public GameObject druidHitParticle;
    public float slowRatio = 0.5f;

    public float vineSize = 1f;
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.DRUID;
    }

    public override void BallSkillNormal()
    {
        vineSize = 1f;
    }
    public override void BallSkillHidden()
    {
        vineSize = 1.5f;
    }

    public override void CollisionBlockAction()
    {
        if (druidBallVineSrc != null)
        {
            // The vine is not parented, so it stays where the hit happened while the ball moves
            // on.
            var newObj = Instantiate(druidBallVineSrc, transform.position, Quaternion.identity);
            if( newObj != null)
            {
                // vineSize scales the slow area; the hidden skill's 1.5 covers 2.25 times the
                // area. The vine's own grow-in (to 1) gives way to one that ends at vineSize.
                newObj.transform.DOKill();
                newObj.transform.DOScale(vineSize, 0.8f).SetEase(Ease.OutBack);
                DruidBallVine script = newObj.GetComponent<DruidBallVine>();
                if (script != null)
                {
                    // The ratio is copied right after Instantiate, before the physics step in
                    // which the vine's triggers can fire, so every enemy the vine catches gets
                    // this ratio.
                    script.slowRatio = this.slowRatio;
                }
            }
        }

        if (druidHitParticle != null)
        {
            var newObj = Instantiate(druidHitParticle, transform.position, Quaternion.identity);
            if (newObj != null)
            {
                // The hit particle is spawned unparented at 0.6 scale.
                newObj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
        }
    }
}
