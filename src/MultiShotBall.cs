/*
 * A player ball whose damage on enable is startDamage × truncated PHYSICSDAMAGEUP × 2, so a
 * multiplier below 1 gives 0. Any collision spawns particleSrc at half scale and deactivates it.
 */
using UnityEngine;

public class MultiShotBall : Ball
{
    public GameObject particleSrc;

    public override void OnCollisionEnter2D(Collision2D col)
    {
        GameObject obj = GameObject.Instantiate(particleSrc, transform.position, Quaternion.identity);
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        gameObject.SetActive(false);

    }

    public override void OnEnable()
    {
        base.OnEnable();
        damage = startDamage * ((int)GameManager.Instance.PHYSICSDAMAGEUP * 2f);
        if (collider2D != null)
            collider2D.isTrigger = false;
    }
}
