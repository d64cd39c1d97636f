/*
 * Healer ball that charges when it hits an enemy and spends the charge on its normal skill by
 * asking characterBarGroup to heal for it; the hidden skill does nothing. The charge flag and its
 * particle are switched together, and OnEnable clears both so a pooled ball starts uncharged.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class HealerBall : Ball
{
    public int healAmount = 1;

    public bool isEnergyCharge {
        get;
        private set;
    }

    [SerializeField]
    SpriteRenderer spriterenderer;
    [SerializeField]
    GameObject chargeParticle;

    public override void Awake()
    {
        base.Awake();
        myCharType = CHARACTERTYPE.HEALER;
        // Falls back to the first child SpriteRenderer when the Inspector leaves the field empty.
        if (spriterenderer == null)
        {
            spriterenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        UnCharging();
    }

    public override void CollisionOnlyEnemy()
    {
        Charging();
    }

    public void Charging()
    {
        // Repeated enemy hits while charged change nothing, so at most one charge is held.
        if (!isEnergyCharge )
        {
            isEnergyCharge = true;
            if (chargeParticle)
                chargeParticle.SetActive(true);
        }
    }

    public void UnCharging()
    {
        isEnergyCharge = false;
        if (chargeParticle)
            chargeParticle.SetActive(false);
    }

    public override void BallSkillNormal()
    {
        // Without a charge the skill does nothing, so healing needs an enemy hit between uses.
        if (isEnergyCharge)
        {
            GameManager.Instance.characterBarGroup.HealCheckForHealBall(this);
            AudioManager.Instance.PlaySFX("healball_heal");
            UnCharging();
        }
    }
    public override void BallSkillHidden()
    {

        
    }
}
