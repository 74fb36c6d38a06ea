/*
 * Draws one item button and runs its store and equipment actions, with each item fact fetched from
 * ItemManager.Instance.itemData by the current itemID. SetButtonInfo picks a layout from
 * buttonType: a store tile, a battle list entry, or a per-character equipment icon that loads its
 * itemID from the player's equipment array. Start calls SetButtonInfo once; later changes such as
 * SetEquipment only show after it is called again. Hovering goes through OnHover to
 * UpdateBackGround, while PurchaseItem, PutOnEquipment and TakeOffEquipment change shared item and
 * player data through ItemManager and DataManager.
 */
using UnityEngine;

public class UIItem : MonoBehaviour
{
    public enum ItemButtonType
    {
        None = 0,
        InStore,
        InBattle,
        InBattleIconHun,
        InBattleIconShang
    }

    /// <summary>
    /// Chooses the layout in SetButtonInfo and the hover effect in UpdateBackGround; None matches
    /// no branch there, so such a button only gets the whitelist reset.
    /// </summary>
    public ItemButtonType buttonType = ItemButtonType.None;
    public int number;
    /// <summary>
    /// Key for every lookup in this class; 0 is treated as an empty slot by the battle layouts and
    /// by TakeOffEquipment.
    /// </summary>
    public int itemID;
    /// <summary>
    /// Index into playerEquipment for the two icon types, and compared with the additional slot
    /// number to decide whether the slot is drawn.
    /// </summary>
    public int slotID;
    public UILabel buttonLabel;
    public UISprite back_Ring;
    public UISprite back_Bar;
    public UISprite item_pic;
    public UISprite item_Level;
    public UISprite equipped_Pic;

	void Awake()
	{
	}

    void OnEnable()
    {
    }

    public void SetButtonInfo()
    {
        // Items outside the whitelist are forced back to locked, level 0 and unequipped in the
        // shared ItemManager entry on every call, so progress recorded for them is overwritten
        // before the button reads it.
        if (!GlobalSystemData.IsWhiteListItem(itemID))
        {
            ItemManager.Instance.GetItemInfo(itemID).isLocked = true;
            ItemManager.Instance.GetItemInfo(itemID).itemLevel = 0;
            ItemManager.Instance.GetItemInfo(itemID).equipState = Item.EquipmentState.None;
        }

        if(buttonType == ItemButtonType.InStore)
        {
            buttonLabel.enabled = false;

            // Locked items show the placeholder sprite "ask" instead of their icon.
            if (IsLocked())
            {
                item_pic.spriteName = "ask";
            }
            else 
            {
                item_pic.spriteName = GetIcon();

                // An empty itemID or an empty icon name both fall back to "ITEM_001".
                if (itemID == 0){
                    item_pic.spriteName = "ITEM_001";
                }

                if (item_pic.spriteName == string.Empty){
                    item_pic.spriteName = "ITEM_001";
                }
            }
            // Equipment returns from inside this branch; its background follows the owning
            // character (Hun, Shang, or shared), with the "2" sprite variant used for hover and
            // pressed states.
            if (IsEquipment())
            {
                item_Level.enabled = true;
                // The level sprite is built from the number, e.g. level 2 gives "lv2".
                item_Level.spriteName = "lv" + GetLevel();
                if (GetCharactor() == Item.EquipmentState.Hun)
                {
                    back_Bar.spriteName = "hunonly";
                    GetComponent<UIImageButton>().normalSprite = "hunonly";
                    GetComponent<UIImageButton>().hoverSprite = "hunonly2";
                    GetComponent<UIImageButton>().pressedSprite = "hunonly2";
                }
                else if (GetCharactor() == Item.EquipmentState.Shang)
                {
                    back_Bar.spriteName = "shangonly";
                    GetComponent<UIImageButton>().normalSprite = "shangonly";
                    GetComponent<UIImageButton>().hoverSprite = "shangonly2";
                    GetComponent<UIImageButton>().pressedSprite = "shangonly2";
                }
                else
                {
                    back_Bar.spriteName = "publicbg";
                    GetComponent<UIImageButton>().normalSprite = "publicbg";
                    GetComponent<UIImageButton>().hoverSprite = "publicbg2";
                    GetComponent<UIImageButton>().pressedSprite = "publicbg2";
                }
                
                // The equipped marker appears only while someone wears the item and takes that
                // wearer's colour.
                if (GetEquipmentState() != Item.EquipmentState.None)
                {
                    equipped_Pic.enabled = true;
                    if (GetEquipmentState() == Item.EquipmentState.Hun)
                    {
                        equipped_Pic.color = GlobalSystemData.RED_HUN;
                    }
                    else if (GetEquipmentState() == Item.EquipmentState.Shang)
                    {
                        equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                    }
                }
                else
                {
                    equipped_Pic.enabled = false;
                }
                
                return;
            }
            else
            {
                // Non-equipment hides level, marker and background bar; the count label appears
                // only for stackable items, e.g. an amount of 3 reads "X 3", while single-copy
                // items keep the label hidden from the start of this branch.
                item_Level.enabled = false;
                equipped_Pic.enabled = false;
                back_Bar.enabled = false;

                // Only 1 for each item
                if (!IsOnlyOne())
                {
                    buttonLabel.enabled = true;
                    buttonLabel.text = "X " + GetAmount().ToString();
                }

                return;
            }
        }
        else if (buttonType == ItemButtonType.InBattle)
        {
            // Battle entries show the icon and tint the marker by the current wearer; a None state
            // leaves the previous colour in place.
            item_pic.enabled = true;
            item_pic.spriteName = GetIcon();

            if (GetEquipmentState() == Item.EquipmentState.Hun)
            {
                equipped_Pic.color = GlobalSystemData.RED_HUN;
            }
            else if (GetEquipmentState() == Item.EquipmentState.Shang)
            {
                equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
            }

            // An empty slot hides the picture and tints by side: the current player's own colour
            // normally, the other side's colour when escWindow.anotherPlayer is set, e.g. Hun with
            // anotherPlayer true gets YELLOW_SHANG. The two chains test different curPlayer
            // values, so at most one assignment runs.
            if (itemID == 0)
            {
                item_pic.enabled = false;
                bool mLeftTeam = GameMain.Instance.UI.escWindow.anotherPlayer;
                if(DataManager.Instance.player.curPlayer == CurPlayer.Hun && !mLeftTeam)
                {
                    equipped_Pic.color = GlobalSystemData.RED_HUN;
                }
                else if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && mLeftTeam)
                {
                    equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                }
                if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && !mLeftTeam)
                {
                    equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                }
                else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && mLeftTeam)
                {
                    equipped_Pic.color = GlobalSystemData.RED_HUN;
                }
                
            }

            if (item_pic.spriteName == string.Empty)
            {
                item_pic.spriteName = "ITEM_001";
            }

            // In this layout the label carries the item name rather than a count.
            buttonLabel.text = GetName();
        }
        else if (buttonType == ItemButtonType.InBattleIconHun || buttonType == ItemButtonType.InBattleIconShang)
        {
            // Icon rows draw slots 0 through the additional slot number inclusive; e.g. with 2,
            // slots 0 to 2 are drawn and slot 3 is hidden. A drawn slot replaces itemID with the
            // id stored in that character's equipment array, so later getters describe the
            // equipped item, and id 0 hides only the picture.
            int extraSlot = ItemManager.Instance.itemData.GetAdditionalSlotNumber();
            if (slotID > extraSlot)
            {
                equipped_Pic.enabled = false;
                item_pic.enabled = false;
            }
            else
            {
                equipped_Pic.enabled = true;
                item_pic.enabled = true;
                int[] equipment;
                if (buttonType == ItemButtonType.InBattleIconHun)
                {
                    equipment = DataManager.Instance.player.hunData.playerdata.playerEquipment;
                }
                else
                {
                    equipment = DataManager.Instance.player.shangData.playerdata.playerEquipment;
                }
                itemID = equipment[slotID];
                if (itemID == 0)
                {
                    item_pic.enabled = false;
                }
                else
                {
                    item_pic.spriteName = GetIcon();
                }
            }
        }
    }

    /// <summary>
    /// Runs the first layout after all Awake calls, so buttonType, itemID and slotID must be set
    /// before the first frame.
    /// </summary>
    void Start()
    {
        SetButtonInfo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; here it fills the
    /// label with the item name.
    /// </summary>
    void Reset()
    {
        buttonLabel.GetComponent<UILabel>().text = GetName();
    }

    void OnHover(bool isOver)
    {
        UpdateBackGround(isOver);
    }

    /// <summary>
    /// Store tiles swap the ring sprite and spin it while hovered; on exit the spin stops and the
    /// angle returns to zero so the ring rests upright. Battle entries switch the marker between
    /// highlight and normal colours; the icon types react to nothing here.
    /// </summary>
    public void UpdateBackGround(bool isOver)
    {
        if (buttonType == ItemButtonType.InStore)
        {
            if (isOver)
            {
                back_Ring.spriteName = "ring_red";
                back_Ring.GetComponent<AutoRotation>().enabled = true;
            }
            else
            {
                back_Ring.spriteName = "ring";
                back_Ring.GetComponent<AutoRotation>().enabled = false;
                back_Ring.gameObject.transform.localEulerAngles = Vector3.zero;
            }
        }
        else if (buttonType == ItemButtonType.InBattle)
        {
            if (isOver)
            {

                if (GetEquipmentState() == Item.EquipmentState.Hun)
                {
                    equipped_Pic.color = GlobalSystemData.RED_HUN_HIGHTLIGHT;
                }
                else if (GetEquipmentState() == Item.EquipmentState.Shang)
                {
                    equipped_Pic.color = GlobalSystemData.YELLOW_SHANG_HIGHTLIGHT;
                }
                else if (GetEquipmentState() == Item.EquipmentState.None)
                {
                    // With no wearer the highlight follows the same side rule as the empty slot in
                    // SetButtonInfo, whatever the itemID.
                    bool mLeftTeam = GameMain.Instance.UI.escWindow.anotherPlayer;
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && !mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.RED_HUN_HIGHTLIGHT;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.YELLOW_SHANG_HIGHTLIGHT;
                    }
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && !mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.YELLOW_SHANG_HIGHTLIGHT;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.RED_HUN_HIGHTLIGHT;
                    }
                }
            }
            else
            {
                if (GetEquipmentState() == Item.EquipmentState.Hun)
                {
                    equipped_Pic.color = GlobalSystemData.RED_HUN;
                }
                else if (GetEquipmentState() == Item.EquipmentState.Shang)
                {
                    equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                }

                // Leaving an empty slot repeats the side colouring from SetButtonInfo, undoing the
                // highlight set on hover.
                if (itemID == 0)
                {
                    item_pic.enabled = false;
                    bool mLeftTeam = GameMain.Instance.UI.escWindow.anotherPlayer;
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && !mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.RED_HUN;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                    }
                    if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && !mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.YELLOW_SHANG;
                    }
                    else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && mLeftTeam)
                    {
                        equipped_Pic.color = GlobalSystemData.RED_HUN;
                    }
                }
            }
        }
    }

    /// <summary>
    /// This and the getters below pass the current itemID to itemData, so their answers change
    /// whenever itemID is reassigned.
    /// </summary>
    public string GetName()
    {
        return ItemManager.Instance.itemData.GetName(itemID);
    }

    public int GetLevel()
    {
        return ItemManager.Instance.itemData.GetLevel(itemID);
    }

    public bool ReachMaximum()
    {
        return ItemManager.Instance.itemData.ReachMaximum(itemID);
    }

    public int GetAmount()
    {
        return ItemManager.Instance.itemData.GetAmount(itemID);
    }

    public int GetMaxAmount()
    {
        return ItemManager.Instance.itemData.GetMaxAmount(itemID);
    }

    public Item.EquipmentState GetCharactor()
    {
        return ItemManager.Instance.itemData.GetCharactor(itemID);
    }

    public string GetDescription()
    {
        return ItemManager.Instance.itemData.GetDescription(itemID);
    }

    public string GetFunction_NextLevel()
    {
        return ItemManager.Instance.itemData.GetFunction_NextLevel(itemID);
    }

    public string GetInfomation()
    {
        return ItemManager.Instance.itemData.GetInfomation(itemID);
    }

    public string GetImage()
    {
        return ItemManager.Instance.itemData.GetImage(itemID);
    }

    public string GetIcon()
    {
        return ItemManager.Instance.itemData.GetIcon(itemID);
    }
    
    public int GetMoney()
    {
        return ItemManager.Instance.itemData.GetMoney(itemID);
    }

    public int GetValue()
    {
        return ItemManager.Instance.itemData.GetValue(itemID);
    }

    public bool CanBuy()
    {
        return ItemManager.Instance.itemData.CanBuy(itemID);
    }
    
    public int NextLevelPoint()
    {
        return ItemManager.Instance.itemData.NextLevelPoint(itemID);
    }

    public int NextUpgradeItem()
    {
        return ItemManager.Instance.itemData.NextUpgradeItem(itemID);
    }

    public Item.Currency GetCurrency()
    {
        return ItemManager.Instance.itemData.GetCurrency(itemID);
    }

    public Item.EquipmentState GetEquipmentState()
    {
        return ItemManager.Instance.itemData.GetEquipmentState(itemID);
    }

    public bool IsLocked()
    {
        return ItemManager.Instance.itemData.IsLocked(itemID);
    }
    
    public bool IsOnlyOne()
    {
        return ItemManager.Instance.itemData.IsOnlyOne(itemID);
    }

    public bool IsMerchandise()
    {
        return ItemManager.Instance.itemData.IsMerchandise(itemID);
    }

    public bool IsEquipment()
    {
        return ItemManager.Instance.itemData.IsEquipment(itemID);
    }

    /// <summary>
    /// Charges first, then spends upgrade material, then unlocks, upgrades or adds stock. Coin
    /// prices come from GetMoney for equipment and GetValue otherwise; hunpoint prices are taken
    /// from the Hun or Shang point pool by owning character, and other combinations charge nothing.
    /// No balance is checked here, so callers decide whether the purchase may go ahead.
    /// </summary>
    public void PurchaseItem()
    {
        if (GetCurrency() == Item.Currency.coin)
        {
            if (IsEquipment())
            {
                DataManager.Instance.player.AddMoney(-GetMoney());
            }
            else
            {
                DataManager.Instance.player.AddMoney(-GetValue());
            }
        }
        else if (GetCurrency() == Item.Currency.hunpoint)
        {
            if (GetCharactor() == Item.EquipmentState.Hun)
            {
                DataManager.Instance.player.AddHunPoint(-GetMoney());
            }
            else if (GetCharactor() == Item.EquipmentState.Shang)
            {
                DataManager.Instance.player.AddShangPoint(-GetMoney());
            }
        }

        // Material need is read by the level before buying: 0 uses bronzeAmount, 1 silverAmount, 2
        // goldAmount, and any other level needs 0. It is taken from the entry whose id is 28 plus
        // the level, e.g. level 1 draws from entry 29.
        int needItem = 0;
        if (GetLevel() == 0)
        {
            needItem = ItemManager.Instance.GetItemInfo(itemID).bronzeAmount;
        }
        else if (GetLevel() == 1)
        {
            needItem = ItemManager.Instance.GetItemInfo(itemID).silverAmount;
        }
        else if (GetLevel() == 2)
        {
            needItem = ItemManager.Instance.GetItemInfo(itemID).goldAmount;
        }
        
        ItemManager.Instance.GetItemInfo(28 + GetLevel()).count -= needItem;

        // Locked items are bought outright; unlocked ones below level 3 either upgrade
        // (single-copy items) or gain one more copy, and at level 3 or above nothing changes
        // beyond the deductions already made.
        if (IsLocked())
        {
            ItemManager.Instance.itemData.PurchaseItem(itemID);
        }
        else
        {
            if (GetLevel() < 3)
            {
                if (IsOnlyOne())
                { 
                    ItemManager.Instance.itemData.UpgradeItem(itemID);
                }
                else
                {
                    ItemManager.Instance.itemData.PurchaseItem(itemID, 1);
                }
            }
        }
    }

    /// <summary>
    /// Uses the active player; the overload lets callers name the character.
    /// </summary>
    public void TakeOffEquipment(int slot)
    {
        TakeOffEquipment(slot, DataManager.Instance.player.curPlayer);
    }

    public void TakeOffEquipment(int slot, CurPlayer _curPlayer)
    {
        // Empty slots return silently, while non-equipment and locked items log an error and
        // return without changing anything.
        if (itemID == 0) { return; }

        if (!IsEquipment())
        {
            Debug.LogError("this is not a Equipment");
            return;
        }

        if (IsLocked())
        {
            Debug.LogError("this item is locked");
            return;
        }

        ItemManager.Instance.itemData.TakeOf(itemID, slot, _curPlayer);
    }

    public void PutOnEquipment(int slot)
    {
        // Rejects non-equipment and locked items with a logged error, then equips onto the given
        // slot of the active player.
        if (!IsEquipment())
        {
            Debug.LogError("this is not a Equipment");
            return;
        }

        if (IsLocked())
        {
            Debug.LogError("this item is locked");
            return;
        }

        ItemManager.Instance.itemData.PutOn(itemID, slot, DataManager.Instance.player.curPlayer);

    }
    /// <summary>
    /// Only stores the id; the display keeps the old item until SetButtonInfo runs again.
    /// </summary>
    public void SetEquipment(int newEquipmentID)
    {
        itemID = newEquipmentID;
    }
}
