using UnityEngine;
using DG.Tweening;

/// <summary>
/// After every hit that does not break it, the block jumps to a random empty cell.
/// </summary>
public class BlockTeleport : Block
{
	/// <summary>
	/// Teleport runs only while the block survives the base call; a destroyed block stays out of
	/// the grid.
	/// </summary>
	public override void OnCollisionEnter2D(Collision2D col)
	{
		base.OnCollisionEnter2D(col);
		if (gameObject.activeSelf)
			TelePort();
	}

	void TelePort()
	{
		int resultPosX, resultPosY;
		// With every cell taken the block stays where it is.
		bool hasEmpty = false;
		for (int y = 0; y < BlockManager.Instance.blockStageList[0].BlockLineList.Count; y++)
			for (int x = 0; x < BlockManager.Instance.horizontalCount; x++)
				hasEmpty |= !BlockManager.Instance.CheckTileIsHave(x, y);
		if (!hasEmpty)
		{
			return;
		}
		while (true)
		{
			resultPosY = Random.Range(0, BlockManager.Instance.blockStageList[0].BlockLineList.Count);
			resultPosX = Random.Range(0, BlockManager.Instance.horizontalCount);

			if (!BlockManager.Instance.CheckTileIsHave(resultPosX, resultPosY))
			{
				//disable
				BlockManager.Instance.DisableBlockType(posX, posY);
				// enable
				posX = resultPosX;
				posY = resultPosY;
				break;
			}
		}
		// Sorting by row keeps overlapping blocks layered consistently.
		spriteRenderer.sortingOrder = posY;
		BlockManager.Instance.EnableBlockType(posX, posY, myBlockType);
		transform.position = BlockManager.Instance.GetPositionTile(posX, posY);

		// Active shake tweens are killed and the offset reset, so the shake starts from the new
		// centre.
		spriteRenderer.transform.DOKill();
		spriteRenderer.transform.localPosition = Vector3.zero;
		spriteRenderer.transform.DOShakePosition(0.3f, 0.15f, 30);
		AudioManager.Instance.PlaySFX("block_tele");
	}

	public override void CollisionParticle()
	{
	}
}
