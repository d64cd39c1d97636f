/*
 * Cycles its SpriteRenderer through sprites, one step per ChangeSprite call.
 */
using UnityEngine;

public class SpriteChange : MonoBehaviour
{
    public Sprite[] sprites;

    private SpriteRenderer spriteRenderer;
    private int index;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void ChangeSprite()
    {
        // Wraps to 0 after the last; the first call shows sprites[1].
        index = (index + 1) % sprites.Length;
        spriteRenderer.sprite = sprites[index];
    }
}
