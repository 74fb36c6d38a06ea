using UnityEngine;

/// <summary>
/// Owns the gold mall's table.
/// </summary>
public class MallManager : MonoBehaviour
{
	public MallData mallData;

	static MallManager s_Instance = null;
	public MallManager()
	{
		s_Instance = this;
	}

	static string dir = "GameData/MallData";

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		MallData loadMallData = (MallData)Resources.Load(dir, typeof(MallData));
		mallData = (MallData)Instantiate(loadMallData);
		Debug.Log("Mall table loaded: " + mallData.mallItem.Count + " mall items");
	}

	/// <summary>
	/// Finds the mall entry by its mallItemID; null when there is none.
	/// </summary>
	public MallItem GetItemInfo(int mallItemID)
	{
		foreach (MallItem item in mallData.mallItem)
		{
			if (item.mallItemID == mallItemID)
				return item;
		}
		return null;
	}

	public static MallManager Instance
	{
		get{ return s_Instance; }
	}
}
