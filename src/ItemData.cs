/*
 * Keeps the item catalogue as a Unity asset and applies the item rules to it: buying, acquiring,
 * upgrading, equipping and unequipping for either character, and reading localized text, prices
 * and upgrade costs. Methods that change state index the item list directly by position, while the
 * read methods go through ItemManager.Instance.GetItemInfo by item ID. Changes are passed on to
 * the achievement manager, the notification window and the players' equipment slots. An item goes
 * from locked to level 1 when unlocked, then up to level 3 through upgrades.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[System.Serializable]
public class GradeItemData : ScriptableObject
{
    public LevelGradeItem[] levelGradeItems;
    public GradeItemData()
    {
        // Eight slots; their entries are not filled here.
        levelGradeItems = new LevelGradeItem[8];
    }
}

public class ItemData : ScriptableObject
{
    public List<Item> item;

    public ItemData()
    {
        
    }

    /// <summary>
    /// In demo mode, every equipment item is relocked, reset to level 0 and unequipped; other items
    /// are left alone.
    /// </summary>
    public void CheckIntegrity()
    {
        if (GlobalSystemData.IsDemo())
        {
            foreach (Item it in item)
            {
                if (it.isEquipment)
                {
                    it.isLocked = true;
                    it.itemLevel = 0;
                    it.equipState = Item.EquipmentState.None;
                }
            }
        }
    }
    /// <summary>
    /// Counts unlocked items at list positions 22, 23 and 24, giving 0 to 3; for example, with 22
    /// and 24 unlocked it returns 2. Demo mode always gives 0.
    /// </summary>
    public int GetAdditionalSlotNumber()
    {
        if (GlobalSystemData.IsDemo())
        {
            return 0;
        }
        else
        {
            int number = 0;
            for (int i = 22; i < 25; ++i)
            {
                if (!item[i].isLocked)
                {
                    number++;
                }
            }
            return number;
        }
    }
    /**********************************************/
    // data operation-purchase/acquire/upgrade
    /**********************************************/
    public void PurchaseItem(int id)
    {
        // Buying a single item only unlocks it. The item must be locked merchandise with a nonzero
        // itemID and a count of at most 99, and count is not changed. Each rejection logs and
        // returns before any state changes.
        if (item[id].count > 99)
        {
            Debug.LogWarning("can't get more");
            return;
        }
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Rang");
            return;
        }
        if (!item[id].isMerchandise)
        {
            Debug.LogError("this is not a Merchandise");
            return;
        }
        if (!item[id].isLocked)
        {
            Debug.LogError("this item has already been unlocked");
            return;
        }
        if (item[id].itemID == 0)
        {
            Debug.LogError("You cannot buy an empty equipment");
            return;
        }

        // UnlockItem sets level 1, so a bought item starts at its first level.
        item[id].UnlockItem();
        AchievementManager.Instance.Achievement_UnlockItem(id);

    }
    public void PurchaseItem(int id, int amount)
    {

        // Clamps amount so count cannot pass a positive maxCount; with maxCount 10, count 8 and
        // amount 5, amount becomes 2 and count ends at 10. A maxCount of 0 means no cap here.
        if (item[id].maxCount > 0 && item[id].count + amount > item[id].maxCount)
        {
            amount = item[id].maxCount - item[id].count;
        }
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Range");
            return;
        }
        if (item[id].itemID == 0)
        {
            Debug.LogError("You cannot buy an empty equipment");
            return;
        }

        // Unlike the single-item overload, this one requires neither merchandise status nor a
        // locked item, so it can add to a stack that is already owned.
        item[id].UnlockItem();
        item[id].count += amount;
        AchievementManager.Instance.Achievement_UnlockItem(id);

    }
    /// <summary>
    /// Acquiring unlocks the item. Items marked onlyOne can be acquired only while locked and never
    /// gain count; other items add amount, clamped the same way as in PurchaseItem.
    /// </summary>
    public void AcquireItem(int id, int amount)
    {
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Range");
            return;
        }
        if (!item[id].isLocked && item[id].onlyOne)
        {
            Debug.LogError("this item has already been unlocked");
            return;
        }
        if (item[id].itemID == 0)
        {
            Debug.LogError("You cannot buy an empty equipment");
            return;
        }

        item[id].UnlockItem();
        if (!item[id].onlyOne)
        {
            if (item[id].maxCount > 0 && item[id].count + amount > item[id].maxCount)
            {
                amount = item[id].maxCount - item[id].count;
            }
            item[id].count += amount;
        }
        // The notification and achievement fire only when the clamped amount is positive; with
        // maxCount 5, count 5 and amount 3, amount drops to 0 and nothing is announced. For
        // onlyOne items, the amount passed in decides this.
        if (amount > 0)
        {
            GameMain.Instance.UI.notificationWindow.AddItemNote(id);
            AchievementManager.Instance.Achievement_UnlockItem(id);
        }

    }
    /// <summary>
    /// Adds one unit to stackable items only while count + 1 stays within maxCount, so a maxCount
    /// of 0 never adds here, unlike the amount overload, where 0 means no cap. The notification and
    /// achievement fire even when nothing was added.
    /// </summary>
    public void AcquireItem(int id)
    {
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Rang");
            return;
        }
        if (!item[id].isLocked && item[id].onlyOne)
        {
            Debug.LogError("this item has already been unlocked");
            return;
        }
        if (item[id].itemID == 0)
        {
            Debug.LogError("You cannot buy an empty equipment");
            return;
        }

        item[id].UnlockItem();
        if (!item[id].onlyOne && item[id].count + 1 <= item[id].maxCount)
        {
            item[id].IncreaseItem();
        }
        AchievementManager.Instance.Achievement_UnlockItem(id);
        GameMain.Instance.UI.notificationWindow.AddItemNote(id);
    }
    /// <summary>
    /// Only unlocked items can be upgraded. Item.UpgradeItem caps the level at 3, so a call at
    /// level 3 logs the level and leaves it at 3.
    /// </summary>
    public void UpgradeItem(int id)
    {
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Rang");
            return;
        }
        if (item[id].isLocked)
        {
            Debug.LogError("this item is locked");
            return;
        }
        if (item[id].itemLevel >= 3)
        {
            Debug.LogError("item level is " + item[id].itemLevel);

        }

        item[id].UpgradeItem();
        AchievementManager.Instance.Achievement_UpgradeItem(id);
    }

    /// <summary>
    /// Clears the item's equipped state, then empties the given slot on the chosen character; the
    /// slot comes from the caller and is not checked against the item. Any player value other than
    /// Hun or Shang clears the state but touches no slot.
    /// </summary>
    public void TakeOf(int id, int slot, CurPlayer player)
    {

        if (id > item.Count)
        {
            Debug.LogWarning("Out of Rang");
            return;
        }
        if (!item[id].isEquipment)
        {
            Debug.LogError("this is not a Equipment");
            return;
        }
        if (item[id].isLocked)
        {
            Debug.LogError("this item is locked");
            return;
        }
        if (item[id].itemID == 0)
        {
            Debug.LogError("You cannot take off an empty equipment");
            return;
        }
        if (item[id].equipState == Item.EquipmentState.None)
        {
            Debug.LogError("this one is not equipped " + id);
            return;
        }
        item[id].equipState = Item.EquipmentState.None;
        if (player == CurPlayer.Hun)
        {
            DataManager.Instance.player.hunData.TakeOffEquip(slot);
        }
        else if (player == CurPlayer.Shang)
        {
            DataManager.Instance.player.shangData.TakeOffEquip(slot);
        }
    }
    /// <summary>
    /// Marks the item as worn by one character and places it in that character's slot. Hun or Shang
    /// is used as given; any other player value falls back to DataManager's current player. An item
    /// already worn by either character is refused, so one item cannot sit on both.
    /// </summary>
    public void PutOn(int id, int slot, CurPlayer player)
    {
        if (id > item.Count)
        {
            Debug.LogWarning("Out of Rang");
            return;
        }
        if (!item[id].isEquipment)
        {
            Debug.LogError("this is not a Equipment");
            return;
        }
        if (item[id].isLocked)
        {
            Debug.LogError("this item is locked");
            return;
        }
        // An empty item (itemID 0) returns silently here, without the log that the other checks
        // write.
        if (item[id].itemID == 0)
        {
           return;
        }
        if (item[id].equipState != Item.EquipmentState.None)
        {
            Debug.LogError(item[id].equipState.ToString() + "Already equip this one");
            return;
        }

        if (player == CurPlayer.Hun)
        {
            item[id].equipState = Item.EquipmentState.Hun;
            DataManager.Instance.player.hunData.ChangeEquip(slot, id);
        }
        else if (player == CurPlayer.Shang)
        {
            item[id].equipState = Item.EquipmentState.Shang;
            DataManager.Instance.player.shangData.ChangeEquip(slot, id);
        }
        else if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
        {
            item[id].equipState = Item.EquipmentState.Hun;
            DataManager.Instance.player.hunData.ChangeEquip(slot, id);
        }
        else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
        {
            item[id].equipState = Item.EquipmentState.Shang;
            DataManager.Instance.player.shangData.ChangeEquip(slot, id);
        }

    }

    /**********************************************/
    // data operation -Get character data(use enum)
    /**********************************************/
    public string GetName(int itemID)
    {
        // Chinese, English and Japan read chineseName, name and japName; any other language leaves
        // null.
        string name = null;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            name = ItemManager.Instance.GetItemInfo(itemID).chineseName;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            name = ItemManager.Instance.GetItemInfo(itemID).name;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            name = ItemManager.Instance.GetItemInfo(itemID).japName;
        }
        return name;
    }
    /// <summary>
    /// Reads effectiveNumberOne at itemLevel - 1, so level 1 uses entry 0 and level 3 uses entry 2;
    /// level 0 logs a warning and returns 0.
    /// </summary>
    public float EffectiveNumberOne(int itemID)
    {
        Item item = ItemManager.Instance.GetItemInfo(itemID);
        if (item.itemLevel == 0)
        {
            Debug.LogWarning("You did not get this item yet");
            return 0;
        }
        else
        {
            return item.effectiveNumberOne[item.itemLevel - 1];
        }
    }

    /// <summary>
    /// Uses the same level-to-index mapping as EffectiveNumberOne, reading effectiveNumberTwo.
    /// </summary>
    public float EffectiveNumberTwo(int itemID)
    {
        Item item = ItemManager.Instance.GetItemInfo(itemID);
        if (item.itemLevel == 0)
        {
            Debug.LogWarning("You did not get this item yet");
            return 0;
        }
        else
        {
            return item.effectiveNumberTwo[item.itemLevel - 1];
        }
    }
    public int GetLevel(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).itemLevel;
    }
    /// <summary>
    /// Returns true only for items not marked onlyOne whose count is still below maxCount; for
    /// example, count 3 with maxCount 5 gives true, count 5 gives false, and onlyOne items always
    /// give false.
    /// </summary>
    public bool ReachMaximum(int itemID)
    {
        bool isEnough = false;
        int count = GetAmount(itemID);
        int maxCount = GetMaxAmount(itemID);
        if (!IsOnlyOne(itemID))
        {
            if (count < maxCount)
            {
                isEnough = true;
            }
        }
        return isEnough;

    }
    public int GetAmount(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).count;
    }
    public int GetMaxAmount(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).maxCount;
    }
    public Item.EquipmentState GetCharactor(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).charactor;
    }
    public string GetDescription(int itemID)
    {
        // Chinese, English and Japan read chineseDesc, description and japDesc; other languages
        // give null.
        string descrip = null;
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            descrip = ItemManager.Instance.GetItemInfo(itemID).chineseDesc;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            descrip = ItemManager.Instance.GetItemInfo(itemID).description;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            descrip = ItemManager.Instance.GetItemInfo(itemID).japDesc;
        }
        return descrip;
    }
    /// <summary>
    /// Picks the text for the level after the current one: level 0 gives the base function text,
    /// level 1 the level-two text, level 2 the level-three text, and level 3 or any other value
    /// gives null. The language then picks the Chinese, English or Japanese field.
    /// </summary>
    public string GetFunction_NextLevel(int itemID)
    {
        string fun = null;
        if (GetLevel(itemID) == 0)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chineseFunction;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFunction;
            }

        }
        else if (GetLevel(itemID) == 1)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chineseFun_nextLevelTwo;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function_nextLevelTwo;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFun_nextLevelTwo;
            }
        }
        else if (GetLevel(itemID) == 2)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chinesefun_nextLevelThree;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function_nextLevelThree;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFun_nextLevelThree;
            }
        }
        
        return fun;
    }

    /// <summary>
    /// Picks the text for the current level, one step behind GetFunction_NextLevel: levels 0 and 1
    /// give the base text, 2 the level-two text and 3 the level-three text; other levels give null.
    /// </summary>
    public string GetInfomation(int itemID)
    {
        string fun = null;
        if (GetLevel(itemID) == 0 || GetLevel(itemID)==1)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chineseFunction;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFunction;
            }

        }
        else if (GetLevel(itemID) == 2)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chineseFun_nextLevelTwo;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function_nextLevelTwo;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFun_nextLevelTwo;
            }
        }
        else if (GetLevel(itemID) == 3)
        {
            if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).chinesefun_nextLevelThree;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.English)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).function_nextLevelThree;
            }
            else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
            {
                fun = ItemManager.Instance.GetItemInfo(itemID).japFun_nextLevelThree;
            }
        }
        return fun;
    }
    public string GetImage(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).itemImage;
    }
    public string GetIcon(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).itemIcon;
    }
    /// <summary>
    /// Locked items, and merchandise that is not equipment, cost their Value; otherwise the price
    /// is the upgrade cost from NextLevelPoint. For example, an unlocked level-2 equipment returns
    /// levelThreePointThree, and at level 3 the result is -1.
    /// </summary>
    public int GetMoney(int itemID)
    {
        int money = 0;
        if (IsLocked(itemID) || (!IsEquipment(itemID) && IsMerchandise(itemID)))
        {
            money = ItemManager.Instance.GetItemInfo(itemID).Value;
        }
        else
        {
            money = NextLevelPoint(itemID);
        }
        return money;
    }
    public int GetValue(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).Value;
    }
    /// <summary>
    /// True when the item has a positive Value and its count is below maxCount; with a maxCount of
    /// 0 it is never buyable.
    /// </summary>
    public Boolean CanBuy(int itemID)
    {
        bool isPrice = false;
        if (ItemManager.Instance.GetItemInfo(itemID).Value > 0 &&
            GetMaxAmount(itemID) > GetAmount(itemID))
        {
            isPrice = true;
        }
        else
        {
            isPrice = false;
        }
        return isPrice;
    }
    public int NextLevelPoint(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).NextLevelPoint();
    }
    /// <summary>
    /// Returns the quantity for the next upgrade tier: bronzeAmount at level 0, silverAmount at 1,
    /// goldAmount at 2, and -1 at level 3 or any other level.
    /// </summary>
    public int NextUpgradeItem(int itemID)
    {
        int amount = -1;
        if (GetLevel(itemID) == 0)
        {
            amount = ItemManager.Instance.GetItemInfo(itemID).bronzeAmount;
        }
        else if (GetLevel(itemID) == 1)
        {
            amount = ItemManager.Instance.GetItemInfo(itemID).silverAmount;
        }
        else if (GetLevel(itemID) == 2)
        {
            amount = ItemManager.Instance.GetItemInfo(itemID).goldAmount;
        }
        return amount;
    }

    public Item.Currency GetCurrency(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).currency;
    }
    public Item.EquipmentState GetEquipmentState(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).equipState;
    }
    public Boolean IsLocked(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).isLocked;
    }
    public Boolean IsOnlyOne(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).onlyOne;
    }
    public Boolean IsMerchandise(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).isMerchandise;
    }
    public Boolean IsEquipment(int itemID)
    {
        return ItemManager.Instance.GetItemInfo(itemID).isEquipment;
    }
}
/// <summary>
/// One catalogue entry: counts and caps, localized text for three levels of function, per-level
/// effect values, prices and upgrade costs, equip state and stat bonuses.
/// </summary>
[System.Serializable]
public class Item
{
	public int itemID;
	public int count;
	/***Attribute***/
	public int maxCount;
	public Boolean onlyOne;
	public string name;
    public string chineseName;
    public string japName;
	public string description;
    public string chineseDesc;
    public string japDesc;
	public string function;
    public string chineseFunction;
    public string japFunction;
    public string function_nextLevelTwo;
    public string chineseFun_nextLevelTwo;
    public string japFun_nextLevelTwo;
    public string function_nextLevelThree;
    public string chinesefun_nextLevelThree;
    public string japFun_nextLevelThree;
	/// <summary>
	/// Indexed by itemLevel - 1, so each array needs at least three entries for a level-3 item.
	/// </summary>
	public int[] effectiveNumberOne;
	public int[] effectiveNumberTwo;	
	public string itemIcon;
	public string itemImage;
    public int bronzeAmount =1;
    public int silverAmount = 1;
    public int goldAmount = 1;
	public EquipmentState charactor;
	/***Transaction***/
	public Currency currency;	
	public int Value;
	/**Equipment Upgrade**/
	public int itemLevel;
	/// <summary>
	/// Returned by NextLevelPoint while itemLevel is 1.
	/// </summary>
	public int levelTwoPointTwo;
	/// <summary>
	/// Returned by NextLevelPoint while itemLevel is 2.
	/// </summary>
	public int levelThreePointThree;

	/***Bool Value***/
	public Boolean isEquipment;
	public Boolean isMerchandise;
	public Boolean isLocked;
	/// <summary>
	/// Which character wears this item; None means it is not worn. PutOn and TakeOf keep this in
	/// step with the characters' slots.
	/// </summary>
	public EquipmentState equipState;
    public int AddMaxHp;
    public int AddMaxKillingForce;
    public int AddAttack;
    public int AddCritRate;
    public int AddComboLastTime;

    /**************************/
    /******Attribute******/
    /**************************/
    public enum EquipmentState
    {
        None = 0,
        Hun,
        Shang
    }
    public enum Currency
    {
        coin,
        hunpoint,          
    }

    /**************************/
    /******Constructor******/
    /**************************/
    public Item() 
	{
	}
	public Item(int ID, string newName) 
	{
		itemID = ID;
		name = newName;
	}

    /**************************/
    /******Member Function******/
    /**************************/
    public void UnlockItem()
    {
        // Sets itemLevel to 1 whatever its earlier value, so unlocking also resets an upgraded
        // item to level 1.
        this.isLocked = false;
        this.itemLevel = 1;
    }

    /// <summary>
    /// Raises the level by one and clamps it at 3; level 2 becomes 3, and 3 stays 3.
    /// </summary>
    public void UpgradeItem()
    {
        this.itemLevel++;
        if(this.itemLevel>3)
        {
            itemLevel = 3;
        }
    }
    /// <summary>
    /// onlyOne items log and keep their count. This method does not check maxCount, so callers
    /// must.
    /// </summary>
    public void IncreaseItem()
    {
        if(onlyOne)
        {
            Debug.LogError("You can have only one of this one");
            return;
        }
        count++;
    }
    /// <summary>
    /// Maps the current level to the next upgrade cost: 1 gives levelTwoPointTwo, 2 gives
    /// levelThreePointThree, 3 gives -1, and any other level, including 0, gives 0.
    /// </summary>
    public int NextLevelPoint()
    {
        int value = 0;
        switch(itemLevel)
        {
            case 1:
                value= levelTwoPointTwo;
                break;
            case 2:
                value = levelThreePointThree;
                break;
            case 3:
                value = -1;
                break;
        }
        return value;
    }
}
