/*
 * A grid block that counts ball hits and removes itself when the count reaches maxCollisionCount.
 * On enable it bounces in from zero scale, resets its hits and shows its last sprite; each hit it
 * survives steps the sprite down, bursts particles and shakes the renderer. DestroyBlock frees the
 * spawn-list entry and the grid cell, runs the virtual particle and action hooks, deactivates the
 * block and plays the break sound; subclasses change behaviour by overriding those hooks.
 */
using UnityEngine;
using DG.Tweening;

public class Block : MonoBehaviour
{
	public BlockType myBlockType;
	public int posX;
	public int posY;
	public int collisionCount;
	public bool isInvincible; // 무적상태 판단여부
	public int maxCollisionCount = 1;
	[SerializeField]
	protected SpriteRenderer spriteRenderer;
	public Sprite[] sprites;

	int spriteNum;

	public virtual void Awake()
	{
		if (spriteRenderer == null)
			spriteRenderer = GetComponentInChildren<SpriteRenderer>();
	}

	public virtual void OnEnable()
	{
		collisionCount = 0;
		transform.localScale = Vector3.zero;
		transform.DOScale(1, 0.7f).SetEase(Ease.OutBounce);
		if (sprites.Length > 0)
		{
			spriteNum = sprites.Length - 1;
			spriteRenderer.sprite = sprites[spriteNum];
		}
		// Clears any offset that an earlier shake left on the pooled renderer.
		spriteRenderer.transform.localPosition = Vector3.zero;
	}

    public virtual void OnDisable()
    {
    }

    public virtual void OnCollisionEnter2D(Collision2D col)
	{

		var ball = col.gameObject.GetComponentInParent<Ball>();
		if (ball == null)
		{
			ball = col.gameObject.GetComponent<Ball>();
		}
		if (ball != null)
		{
			// A NecroBall destroys the block outright and passes ignoreInvincible, so even
			// isInvincible blocks go.
			if (ball is NecroBall)
			{
				DestroyBlock(true);
				return;
			}
		}

		// 무적블록인 경우
		if (maxCollisionCount == -1)
		{
			// BlockTeleport instances skip the invincible-hit sound.
			if (!(this is BlockTeleport))
				AudioManager.Instance.PlaySFX("block_invincible_hit");
			return;
		}

		collisionCount++;
		if (collisionCount >= maxCollisionCount)
		{
			// remove
			DestroyBlock();
		}
		else
		{
			HitSound();
			if (sprites.Length > 0)
			{
				// Three-hit blocks skip two sprites per hit and five-hit blocks skip one; with
				// four sprites and a max of 3, the index goes 3, 1, then clamps to 0 before the
				// third hit destroys the block.
				if (maxCollisionCount == 3)
					spriteNum -= 2;
				else if (maxCollisionCount == 5)
					spriteNum -= 1;
				spriteNum = Mathf.Max(0, spriteNum);
				spriteRenderer.sprite = sprites[spriteNum];
			}

			// 파티클 터트리기
			CollisionParticle();

			// DOTween
			spriteRenderer.transform.DOShakePosition(0.3f, 0.15f, 30);
		}
	}

	public virtual void DestroySound()
	{
		AudioManager.Instance.PlaySFX("block_break");
	}

	public virtual void HitSound()
	{
		AudioManager.Instance.PlaySFX("block_hit");
	}

	public virtual void DisableParticle()
	{
		ParticleManager.Instance.ParticleBurst("blockBreak", 10, transform.position, Quaternion.identity, Vector3.one);
	}

	public virtual void CollisionParticle()
	{
		ParticleManager.Instance.ParticleBurst("blockHit", 6, transform.position, Quaternion.identity, Vector3.one);
	}

	public virtual void DisableAction()
	{

	}

	public virtual void DestroyBlock(bool ignoreInvincible = false)
	{
		// Without ignoreInvincible, an invincible block ignores the request and stays in the grid.
		if (!ignoreInvincible && isInvincible) return;
		BlockManager.Instance.RemoveSpawnList(gameObject);
		DisableParticle();
		DisableAction();
		BlockManager.Instance.DisableBlockType(posX, posY);
		gameObject.SetActive(false);
		DestroySound();
	}
}
