/*
 * Creates inactive instances of each prefab in poolList ahead of time, under a holder object named
 * after the prefab, and hands them out by that name. Each key has a fixed count: TryGetNextObject
 * reuses the first inactive instance and never adds more. Callers return an object by deactivating
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PoolData
{
    public GameObject prefab;
    public int count = 10;
}

public class ObjectPoolManager : MonoBehaviour
{
    public static ObjectPoolManager Instance;

    public List<PoolData> poolList;
    /// <summary>
    /// Maps each key to its holder GameObject, not to the prefab.
    /// </summary>
    public Dictionary<string, GameObject> objectPoolTable;

    private Dictionary<string, PoolData> poolDataTable = new Dictionary<string, PoolData>();
    private Dictionary<string, List<GameObject>> objectListTable = new Dictionary<string, List<GameObject>>();

    private void Awake()
    {
        Instance = this;
        objectPoolTable = new Dictionary<string, GameObject>();
        foreach (PoolData data in poolList)
        {
            string key = data.prefab.name;
            GameObject holder = new GameObject(key);
            holder.transform.SetParent(transform);
            objectPoolTable[key] = holder;
            // A later entry whose prefab has the same name replaces the earlier one in the tables.
            poolDataTable[key] = data;
            List<GameObject> objects = new List<GameObject>();
            for (int i = 0; i < data.count; i++)
            {
                objects.Add(CreateObject(key));
            }
            objectListTable[key] = objects;
        }
    }

    private GameObject CreateObject(string key)
    {
        GameObject obj = Instantiate(poolDataTable[key].prefab, objectPoolTable[key].transform);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// False when the key is unknown or every instance is active. A destroyed instance is replaced.
    /// </summary>
    public static bool TryGetNextObject(string key, Vector3 position, Quaternion rotation, out GameObject obj)
    {
        obj = null;
        List<GameObject> objects;
        if (!Instance.objectListTable.TryGetValue(key, out objects))
        {
            return false;
        }
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i] == null)
            {
                // A replacement is created inactive, so it is handed out just below.
                objects[i] = Instance.CreateObject(key);
            }
            if (!objects[i].activeSelf)
            {
                obj = objects[i];
                // Position and rotation are set before SetActive, so the object's OnEnable already
                // sees its new place.
                obj.transform.position = position;
                obj.transform.rotation = rotation;
                obj.SetActive(true);
                return true;
            }
        }
        // For example, with count 10 and all ten active, the call returns false with obj null.
        return false;
    }

    public static bool ContainsKeyTable(string key)
    {
        // Checks the holder table, which has the same keys as the pools.
        return Instance.objectPoolTable.ContainsKey(key);
    }
}
