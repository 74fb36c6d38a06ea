/*
 * Builds object pools when the component wakes. For each SpawnData entry it creates a
 * GameObjectPool keyed by the prefab's name, with a new child object of this one as its container.
 * It then registers itself as ResourceManager's pool manager. Pools are built only in Awake, so
 * entries added afterwards with AddNew or InsertNew are not pooled by that pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPool : MonoBehaviour
{
    [SerializeField]
    public bool notDestoryOnLoad = false;

    [SerializeField]
    public List<SpawnData> spawnDataPool = new List<SpawnData>();

    public Dictionary<string, GameObjectPool> pools = new Dictionary<string, GameObjectPool>();
    

	// Use this for initialization
	void Awake ()
    {
        if (notDestoryOnLoad == true)
        {
            DontDestroyOnLoad(this);
        }
        foreach (SpawnData data in spawnDataPool)
        {
            GameObjectPool new_pool = new GameObjectPool();
            GameObject go = new GameObject(data.prefab.name);
            go.transform.parent = transform;
            new_pool.Init(data.prefab, data.preloadNumber, go);
            // Dictionary.Add throws on a repeated key, so two entries whose prefabs share a name
            // cannot both be registered.
            pools.Add(data.prefab.name, new_pool);
        }
        ResourceManager.Instance.poolManager = this;
    }

    void Start ()
    {

    }
	
	void Update ()
    {
	
	}

    public void AddNew()
    {
        SpawnData data = new SpawnData();
        spawnDataPool.Add(data);
    }

    public void Delete(SpawnData data)
    {
        spawnDataPool.Remove(data);
    }

    public void InsertNew(int index)
    {
        SpawnData data = new SpawnData();
        spawnDataPool.Insert(index, data);
    }
}

[System.Serializable]
public class SpawnData
{
    public GameObject prefab;
    public int preloadNumber;
}
