/*
 * A player sword ball whose damage, set on enable, is startDamage × truncated PHYSICSDAMAGEUP × 2.
 * It deactivates once above y 7 and on any collision, spawning particleSrc at half scale.
 */
using UnityEngine;

public class SwardBall : Ball
{
    public GameObject particleSrc;

    public override void OnEnable()
    {
        base.OnEnable();
        damage = startDamage * ((int)GameManager.Instance.PHYSICSDAMAGEUP * 2f);
        if (collider2D != null)
            collider2D.isTrigger = false;
    }

    private void FixedUpdate()
    {
        if (transform.position.y > 7f)
        {
            gameObject.SetActive(false);
        }
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        GameObject obj = GameObject.Instantiate(particleSrc, transform.position, Quaternion.identity);
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        gameObject.SetActive(false);
    }
}
