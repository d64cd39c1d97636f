/*
 * Scrolls side trees downward and recycles them. Once the lowest tree falls below loopLimitPosY,
 * it jumps up by loopHeight times the tree count. The list is then re-sorted by height, and
 * sorting orders are reassigned so that higher trees draw further back. MoveStart runs both
 * coroutines, and MoveStop halts them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageLoop : MonoBehaviour
{
	public List<Transform> sideTreeList;

	public int startSortingOrder = -4;

	public float loopLimitPosY = -8.5f;

	public float loopHeight = 4.5f;

	public float movePerSec = 5f;

	private void OnEnable()
	{
		sideTreeList.Sort(ListCompare);
	}

	private IEnumerator Looping()
	{
		while (true)
		{
			if (sideTreeList.Count > 0)
			{
				yield return new WaitUntil(() => sideTreeList[0].position.y < loopLimitPosY);
				// With 4 trees spaced 4.5 apart, the bottom tree at -8.6 moves up 18 to 9.4, one
				// spacing above the top tree.
				sideTreeList[0].position += new Vector3(0f, loopHeight * sideTreeList.Count);
				sideTreeList.Sort(ListCompare);
				for (int i = 0; i < sideTreeList.Count; i++)
				{
					sideTreeList[i].GetComponent<SpriteRenderer>().sortingOrder = startSortingOrder + i * -1;
				}
			}
			else
			{
				yield return null;
			}
		}
	}

	public void MoveStart()
	{
		StartCoroutine(Looping());
		StartCoroutine(Move());
	}

	public void MoveStop()
	{
		StopAllCoroutines();
	}

	private IEnumerator Move()
	{
		while (true)
		{
			for (int i = 0; i < sideTreeList.Count; i++)
			{
				sideTreeList[i].Translate(0f, -movePerSec * Time.deltaTime, 0f, Space.World);
			}
			yield return null;
		}
	}

	public int ListCompare(Transform x, Transform y)
	{
		if (x.position.y < y.position.y)
		{
			return -1;
		}
		if (x.position.y > y.position.y)
		{
			return 1;
		}
		return 0;
	}
}
