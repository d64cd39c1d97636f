/*
 * A player knife ball that deactivates once above y 7 and on any collision, spawning particleSrc
 * at half scale.
 */
using UnityEngine;

public class KnifeBall : Ball
{
    public GameObject particleSrc;
    public float durationTime = 3;
    public float dotInterval = 0.5f;
    public override void OnCollisionEnter2D(Collision2D col)
    {
        GameObject obj = GameObject.Instantiate(particleSrc, transform.position, Quaternion.identity);
        obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        gameObject.SetActive(false);
    }

    public override void OnEnable()
    {
        // Skips base.OnEnable and resets only physics, fire state, the height list, scale and the
        // trigger flag, so no damage is set here.
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0;
        isFire = false;
        heightSave.Clear();
        transform.localScale = Vector3.one;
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
}
