using UnityEngine;

/// <summary>
/// Front over the scene's SpawnPool: objects are requested from and returned to the pool kept for
/// their prefab's name. The SpawnPool registers itself here in its Awake.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	public SpawnPool poolManager;

	static ResourceManager s_Instance = null;
	public ResourceManager()
	{
		s_Instance = this;
	}

	public static ResourceManager Instance
	{
		get{ return s_Instance; }
	}

	public bool CheckPool(string name)
	{
		return poolManager != null && poolManager.pools.ContainsKey(name);
	}

	/// <summary>
	/// Null when there is no pool of that name.
	/// </summary>
	public GameObjectPool GetPool(string name)
	{
		if (!CheckPool(name))
		{
			Debug.LogError("No pool named " + name);
			return null;
		}
		return poolManager.pools[name];
	}

	/// <summary>
	/// A free instance out of the pool, still inactive: the caller places and activates it. Null
	/// when there is no such pool or it is exhausted.
	/// </summary>
	public GameObject RequestResource(string name)
	{
		GameObjectPool pool = GetPool(name);
		return pool == null ? null : pool.Request();
	}

	public GameObject RequestResource(string name, Vector3 position, Quaternion rotation)
	{
		GameObjectPool pool = GetPool(name);
		return pool == null ? null : pool.Request(position, rotation);
	}

	public void ReturnResource(GameObject obj, string name)
	{
		ReturnResource(obj, name, false);
	}

	/// <summary>
	/// Puts the instance back into its pool, leaving it active or not as asked.
	/// </summary>
	public void ReturnResource(GameObject obj, string name, bool active)
	{
		GameObjectPool pool = GetPool(name);
		if (pool == null)
		{
			return;
		}
		GlobalSystemData.SetActiveRecursively(obj, active);
		pool.Return(obj);
	}
}
