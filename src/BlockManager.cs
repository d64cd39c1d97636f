/*
 * Lays out block stages on a grid and tracks which cells hold a block. A stage is a list of rows,
 * each a list of BlockType, and GetPositionTile turns column x and row y into a world position.
 * SpawnStage pools one object per entry that is not NONE, keyed by the type's name, and records it
 * in tileMap and spawnList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BlockLine
{
    public List<BlockType> BlockTypeList;
}

[Serializable]
public class BlockStage
{
    public List<BlockLine> BlockLineList;
}

public class BlockManager : MonoBehaviour
{
    public static BlockManager Instance;

    public List<BlockStage> blockStageList;
    public int horizontalCount = 7;
    public Vector3 startPosition;
    public float tileWidth = 0.8f;
    public float tileHeight = 0.4f;
    public List<GameObject> spawnList = new List<GameObject>();

    private BlockType[,] tileMap;

    private void Awake()
    {
        Instance = this;
        // The grid is horizontalCount wide and as tall as the first layout's row count, so
        // blockStageList needs at least one stage before Awake.
        tileMap = new BlockType[horizontalCount, blockStageList[0].BlockLineList.Count];
    }

    private void Start()
    {
        SpawnStage(0);
    }

    public bool CheckTileIsHave(int x, int y)
    {
        return tileMap[x, y] != BlockType.NONE;
    }

    public void EnableBlockType(int x, int y, BlockType type)
    {
        tileMap[x, y] = type;
    }

    public void DisableBlockType(int x, int y)
    {
        tileMap[x, y] = BlockType.NONE;
    }

    public Vector3 GetPositionTile(int x, int y)
    {
        // Rows grow downward: with tileWidth 0.8 and tileHeight 0.4, cell (2, 3) sits at
        // startPosition + (1.6, -1.2, 0).
        return startPosition + new Vector3(x * tileWidth, -y * tileHeight, 0f);
    }

    public void RemoveSpawnList(GameObject obj)
    {
        spawnList.Remove(obj);
    }

    /// <summary>
    /// Layouts repeat once stageNum passes the last one. Blocks left from the previous stage are
    /// removed first.
    /// </summary>
    public void SpawnStage(int stageNum)
    {
        // With three layouts, stageNum 4 picks layout 1.
        BlockStage stage = blockStageList[stageNum % blockStageList.Count];
        foreach (GameObject obj in spawnList)
        {
            Block old = obj.GetComponent<Block>();
            DisableBlockType(old.posX, old.posY);
            obj.SetActive(false);
        }
        spawnList.Clear();

        for (int y = 0; y < stage.BlockLineList.Count; y++)
        {
            List<BlockType> line = stage.BlockLineList[y].BlockTypeList;
            for (int x = 0; x < line.Count; x++)
            {
                BlockType type = line[x];
                GameObject obj;
                // A type with no pool of its name, or whose pool has every instance active, is
                // skipped and its cell stays empty.
                if (type == BlockType.NONE || !ObjectPoolManager.TryGetNextObject(type.ToString(), GetPositionTile(x, y), Quaternion.identity, out obj))
                {
                    continue;
                }
                Block block = obj.GetComponent<Block>();
                block.posX = x;
                block.posY = y;
                block.myBlockType = type;
                EnableBlockType(x, y, type);
                spawnList.Add(obj);
            }
        }
    }
}
