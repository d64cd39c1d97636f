/*
 * An explosion that calls DestroyBlock on any Block sitting on a collider its trigger touches,
 * without ignoreInvincible, so invincible blocks survive. Its collider switches off 0.1 s after
 * enabling, so only overlaps in that first moment count.
 */
using UnityEngine;

public class BlockBombExplosion : MonoBehaviour
{
    public Collider2D collider2D;


    private void Awake()
    {
        if (collider2D == null)
            collider2D = GetComponent<Collider2D>();
    }

    private void OnEnable()
    {
        Invoke("ColliderDisable", 0.1f);
    }

    void ColliderDisable()
    {
        if (collider2D)
            collider2D.enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        Block block = col.GetComponent<Block>();
        if (block != null)
        {
            block.DestroyBlock();
        }
    }
}
