/*
 * A slime projectile whose look depends on the number passed to SetMucus. Values 1 to 4 pick the
 * matching sprite, set the particle start color, play the particles and store that color in
 * mySlimeColor, which tints the burst when a trigger hits. Other values fall back to the first
 * sprite and leave the color as it was.
 */
using UnityEngine;

public class SlimeMucusBall : EnemyBall
{
    public Sprite slime1Mucus;
    public Sprite slime2Mucus;
    public Sprite slime3Mucus;
    public Sprite slime4Mucus;

    public int slimeNumber = 1;

    Color mySlimeColor;

    public ParticleSystem ps;

    public void SetMucus(int num)
    {
        // With no spriteRenderer nothing changes, not even the particle color.
        if (spriteRenderer)
        {
            switch (num)
            {
                case 1:
                    if (slime1Mucus)
                        spriteRenderer.sprite = slime1Mucus;
                    if (ps != null)
                    {
                        // The chained assignment keeps the hit burst in the same color as the
                        // particle system.
                        ps.startColor = mySlimeColor = Color.green;
                        ps.Play();
                    }
                    break;
                case 2:
                    if (slime2Mucus)
                        spriteRenderer.sprite = slime2Mucus;
                    if (ps != null)
                    {
                        ps.startColor = mySlimeColor = Color.red;
                        ps.Play();
                    }
                    break;
                case 3:
                    if (slime3Mucus)
                        spriteRenderer.sprite = slime3Mucus;
                    if (ps != null)
                    {
                        ps.startColor = mySlimeColor = myColor.GetColor(130, 133, 164);
                        ps.Play();
                    }
                    break;
                case 4:
                    if (slime4Mucus)
                        spriteRenderer.sprite = slime4Mucus;
                    if (ps != null)
                    {
                        ps.startColor = mySlimeColor = myColor.GetColor(140, 197, 207);
                        ps.Play();
                    }
                    break;
                // Because the object is pooled, mySlimeColor here keeps the color from its
                // previous use.
                default:
                    if (slime1Mucus)
                        spriteRenderer.sprite = slime1Mucus;
                    break;
            }
        }
    }

    public override void OnTriggerEnterBeforeAction()
    {
        AudioManager.Instance.PlaySFX("slime_mucus_hit");
        // The burst sits 0.2 below the ball, turned 30 degrees, at scale 1.3.
        ParticleManager.Instance.ParticleBurst("SlimeMucusHit", 15, transform.position + new Vector3(0, -0.2f), Quaternion.Euler(0, 0, 30), 1.3f, mySlimeColor);
    }
}
