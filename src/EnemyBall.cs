/*
 * A pooled enemy projectile driven by a Rigidbody2D. OnEnable resets physics, damage, scale and
 * the rotate effect, and ReadyShoot parks the ball kinematic and still. A Fire overload then
 * clears velocity and gravity, applies one impulse, starts the rotate and sprite-change effects
 * and schedules deactivation after durationTime. Any trigger contact runs the
 * OnTriggerEnterBeforeAction hook, which subclasses use for effects, and then deactivates the
 * ball.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class EnemyBall : MonoBehaviour
{
    /// <summary>
    /// These cached references hide the inherited Component members of the same names; Awake fills
    /// them, except collider2D, which comes only from the inspector and is null-checked wherever it
    /// is used.
    /// </summary>
    [HideInInspector] public new Transform transform;
    [HideInInspector] public new Rigidbody2D rigidbody2D;
    public new Collider2D collider2D;
    protected bool isFire;
    public bool isSlow;
    public float moveSpeed = 5f;
    public float damage = 1f;
    protected float collisionTotalTime;
    protected float collisionIntervalTime = 0.3f;
    public float durationTime = 5f;
    public List<float> heightSave;
    public SpriteRenderer spriteRenderer;

    RotateLocalZ rotateLocal;
    SpriteChange spriteChange;

    public void Slow()
    {
        // Slow and UnSlow scale by 0.25 and 4, so one of each restores the original values; two
        // Slow calls in a row leave velocity and gravity at one sixteenth.
        rigidbody2D.velocity *= 0.25f;
        isSlow = true;
        rigidbody2D.gravityScale *= 0.25f;
    }

    public void UnSlow()
    {
        rigidbody2D.velocity *= 4f;
        isSlow = false;
        rigidbody2D.gravityScale *= 4f;
    }

    public void BuffOn()
    {
        damage = 2f;
        Debug.Log("buffCall!");
    }

    public void BuffOff()
    {
        damage = 1f;
    }

    public virtual void Awake()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        transform = GetComponent<Transform>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        rotateLocal = GetComponentInChildren<RotateLocalZ>();
        spriteChange = GetComponentInChildren<SpriteChange>();

        if (rotateLocal)
            rotateLocal.enabled = false;
        heightSave = new List<float>();
    }

    public virtual void OnEnable()
    {
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0;
        isFire = false;
        if (collider2D != null)
            collider2D.isTrigger = false;
        heightSave.Clear();
        damage = 1f;
        transform.localScale = Vector3.one;
        if (rotateLocal)
            rotateLocal.enabled = false;
    }

    public void ReadyShoot()
    {
        rigidbody2D.velocity = Vector3.zero;
        rigidbody2D.gravityScale = 0;
        rigidbody2D.angularVelocity = 0;
        rigidbody2D.isKinematic = true;
        if (collider2D)
            collider2D.enabled = true;
    }

    protected virtual void ColorReset()
    {
        if (spriteRenderer != null)
        {
            spriteRenderer.color = Color.white;
        }
    }


    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public virtual void Fire(bool isIgnoreFire = false)
    {
        // Unless isIgnoreFire is set, a ball that has already fired ignores further calls until
        // OnEnable clears isFire.
        if (!isIgnoreFire && isFire)
            return;
        isFire = true;
        // The y component is at least 0.1 before normalizing, so the shot always has an upward
        // part.
        Vector2 dir = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(0.1f, 1.0f));
        if (rigidbody2D.isKinematic)
            rigidbody2D.isKinematic = false;
        // Zeroing velocity and gravity first makes the launch depend only on the impulse: with
        // mass 1 and moveSpeed 5 the speed becomes 5, or 1.25 while isSlow.
        rigidbody2D.gravityScale = 0;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(dir.normalized * moveSpeed * (isSlow ? 0.25f : 1f), ForceMode2D.Impulse);
        if (rotateLocal)
            rotateLocal.enabled = true;
        if (spriteChange)
            spriteChange.ChangeSprite();
        InActiveInvoke(durationTime);
    }

    public virtual void Fire(Vector3 dir, bool isIgnoreFire = false)
    {
        if (!isIgnoreFire && isFire)
            return;
        if (rigidbody2D.isKinematic)
            rigidbody2D.isKinematic = false;
        isFire = true;
        rigidbody2D.gravityScale = 0;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.AddForce(dir.normalized * moveSpeed * (isSlow ? 0.25f : 1f), ForceMode2D.Impulse);
        if (rotateLocal)
            rotateLocal.enabled = true;
        if (spriteChange)
            spriteChange.ChangeSprite();
        InActiveInvoke(durationTime);
    }

    void InActiveInvoke(float time)
    {
        // Cancelling first makes a repeated Fire restart the timeout instead of queueing a second
        // deactivation.
        if (IsInvoking("InActive"))
            CancelInvoke("InActive");
        Invoke("InActive", time);
    }

    void InActive()
    {
        gameObject.SetActive(false);
    }

    protected virtual void CollisionBlockSound()
    {

    }

    protected virtual void CollisionBarSound()
    {

    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        // The hook runs while the object is still active, so it can read the position and spawn
        // effects there.
        OnTriggerEnterBeforeAction();
        gameObject.SetActive(false);
    }

    public virtual void OnTriggerEnterBeforeAction()
    {

    }
}
