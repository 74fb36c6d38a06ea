using UnityEngine;

/// <summary>
/// Owns the item table. Init loads a copy of the table asset, so runtime changes never reach the
/// asset itself.
/// </summary>
public class ItemManager : MonoBehaviour
{
	public ItemData itemData;

	static ItemManager s_Instance = null;
	public ItemManager()
	{
		s_Instance = this;
	}

	static string dir = "GameData/ItemData";

	void Awake()
	{
		Init();
	}

	public void Init()
	{
		ItemData loadItemData = (ItemData)Resources.Load(dir, typeof(ItemData));
		itemData = (ItemData)Instantiate(loadItemData);
		Debug.Log("Item table loaded: " + itemData.item.Count + " items");
		itemData.CheckIntegrity();
	}

	/// <summary>
	/// Finds the item by its itemID; null when there is none.
	/// </summary>
	public Item GetItemInfo(int itemID)
	{
		foreach (Item item in itemData.item)
		{
			if (item.itemID == itemID)
				return item;
		}
		return null;
	}

	public static ItemManager Instance
	{
		get{ return s_Instance; }
	}
}
