/*
 * A player ball whose damage on enable is startDamage times the truncated MAGICDAMAGEUP times 2: a
 * multiplier of 1.7 gives startDamage × 2. Any collision spawns particleSrc at 0.3 scale and
 * deactivates it, without calling the base handler.
 */
using UnityEngine;

public class FireBall : Ball
{
    public GameObject particleSrc;

    public override void OnCollisionEnter2D(Collision2D col)
    {
        GameObject obj = GameObject.Instantiate(particleSrc, transform.position, Quaternion.identity);
        obj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        gameObject.SetActive(false);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        damage = startDamage * ((int)GameManager.Instance.MAGICDAMAGEUP * 2f);
        if (collider2D != null)
            collider2D.isTrigger = false;
    }
}
