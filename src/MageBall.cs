/*
 * Mage ball that spawns an explosion at every non-player collision and plays the explosion sound,
 * even when no prefab is set. The skills choose the explosion's sprite scale: 1.5 for normal or 2
 * for hidden.
 */
using UnityEngine;
using DG.Tweening;

public class MageBall : Ball
{
    float explosionScale = 1.5f;
    public GameObject mageExplosionSrc;
    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.MAGE;
    }

    public override void BallSkillNormal()
    {
        explosionScale = 1.5f;
    }

    public override void BallSkillHidden()
    {
        explosionScale = 2f;
    }
    public override void CollisionBlockAction()
    {
        if (mageExplosionSrc != null)
        {
            var newObj = Instantiate(mageExplosionSrc, transform.position, Quaternion.identity);
            if (newObj != null)
            {
                var explosionScript = newObj.GetComponent<MageBallExplosion>();
                if (explosionScript != null && explosionScript.spriteTrans != null)
                {
                    // Only the sprite child is scaled, because the explosion's OnEnable runs
                    // during Instantiate, sets its root scale to one, and looks up spriteTrans
                    // before this line.
                    explosionScript.spriteTrans.localScale = new Vector3(explosionScale, explosionScale, explosionScale);
                }
            }
        }
        AudioManager.Instance.PlaySFX("ball_explosion");
    }
}
