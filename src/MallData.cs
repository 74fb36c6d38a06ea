/*
 * Holds the mall's item list as a Unity asset and picks an item's description for the current game
 * language. Each MallItem pairs display texts in three languages with a linked item ID, a type, an
 * amount and a cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class MallData : ScriptableObject
{
    public List<MallItem> mallItem;

    public string GetDescription(int id)
    {
        string description = null;
        // Reads through MallManager rather than this asset's own list; a language other than the
        // three handled returns null.
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            description = MallManager.Instance.GetItemInfo(id).descriptionChinese;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            description = MallManager.Instance.GetItemInfo(id).description;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            description = MallManager.Instance.GetItemInfo(id).descriptionJap;
        }
        return description;
    }
}

[System.Serializable]
public class MallItem
{

    public enum ItemType
    {
        HunPoint,
        ShangPoint,
        Money,
        /// <summary>
        /// Item is pinned to 4, so no member has the value 3.
        /// </summary>
        Item = 4
    }
    //item name in game
    //MallItemTable.txt
    public string name;
    public string chineseName;
    public string japName;
    public string description;
    public string descriptionChinese;
    public string descriptionJap;
   
    //映射的ID,ReItemTable.txt中的Index
    public int mallItemID;

    //映射的道具ID，ReItemTable.txt中的ID
    public int itemID;

    public ItemType type = ItemType.HunPoint;
    public int amount;
    public int cost;


}
