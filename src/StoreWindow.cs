/*
 * Runs a store and equipment screen whose flow is driven by a PlayMaker FSM. Update reads the
 * FSM's active state name each frame to refresh the currency labels, the portrait, the list
 * selection and the scroll arrows, and it writes the selected UI object into the FSM variables
 * "purchaseItem" or "changeItem". Handlers such as PurchaseItem, BuyItem, UpgradeItem, EquipItem,
 * UnequipItem, ConfirmPurchase and ConfirmChange read those variables back, check conditions, and
 * then either play a reject clip or send an event to the FSM. UpdateMerchandiseList fills the list
 * and resets the visible row window, which the scroll methods then move in rows of four items.
 * UpdatePackage redraws four equipment slot buttons from the current character's equipment data.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class StoreWindow : MonoBehaviour
{
    private GameState tempGameState;
    public bool isWindowEnable;

    public ItemList equipmentList;
    public UIWindow equipmentWindow;
    public ItemInfo itemInfo;
    /// <summary>
    /// Four slot buttons. Start and UpdatePackage index 0 to 3, so the array must hold at least
    /// four entries.
    /// </summary>
    public ItemButton[] itemButton;

    /// <summary>
    /// Last UICamera selection that Update has seen. Comparing against it makes the FSM variables
    /// and the info panel update only when the selection changes, not every frame.
    /// </summary>
    public GameObject curSelectObject;

    public UISprite head;
    public UISprite name;
    public UILabel money;
    public UILabel point;

    /// <summary>
    /// Update branches on this machine's state names, and the handlers send it events and read and
    /// write its GameObject variables "purchaseItem", "changeItem" and "levelupSP".
    /// </summary>
    public PlayMakerFSM fsm;

    private int curLine;

    // for square scrolling
    private int topLine;
    /// <summary>
    /// topLine and bottomLine are row indices (list index / 4) of the first and last visible rows.
    /// The scroll methods keep them exactly 4 apart.
    /// </summary>
    private int bottomLine;
    private int totalLine;

    public GameObject arrowUp;
    public GameObject arrowDown;


    public OptionMenu optionMenu;

    public UIWindowItem actionButton;

    /// <summary>
    /// Played at this object's position whenever an action is refused.
    /// </summary>
    public AudioClip audioClipReject;

    /// <summary>
    /// Handed to the FSM variable "levelupSP" by ConfirmPurchase, and only when the bought item is
    /// equipment.
    /// </summary>
    public GameObject levelupPS;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Hides the info panel and the item sprites of all four slots until UpdatePackage fills
        // them.
        itemInfo.DisableAllElements();
        itemButton[0].DisableAllElements();
        itemButton[1].DisableAllElements();
        itemButton[2].DisableAllElements();
        itemButton[3].DisableAllElements();
        // The list calls back into this window when it is scrolled, so topLine and bottomLine stay
        // in step with what the list shows.
        equipmentList.ScrollDown = OnScrollDown;
        equipmentList.ScrollUp = OnScrollUp;

    }

    public void EnableUI(bool active)
    {
        isWindowEnable = active;
    }

    // Update is called once per frame
    void Update()
    {

        // The currency labels refresh every frame, whatever the FSM state.
        money.text = DataManager.Instance.player.GetMoney().ToString();
        point.text = DataManager.Instance.player.GetPoint().ToString();

        // update head and name
        if (fsm.ActiveStateName == "ItemWindowBack")
        {
            // The portrait and name sprite change only in the "ItemWindowBack" state. A character
            // other than Hun or Shang leaves them as they were.
            if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
            {
                head.spriteName = "head_hun";
                CheckNameSoul();
            }
            else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
            {
                head.spriteName = "head_shang";
                CheckNameShang();
            }
        }

        if (fsm.ActiveStateName == "ItemShowOver" || fsm.ActiveStateName == "ShowItemBack")
        {
            // A selection without a UIItem still becomes curSelectObject, but it leaves the list
            // position, the info panel and the FSM variable unchanged.
            if (UICamera.selectedObject != curSelectObject)
            {
                curSelectObject = UICamera.selectedObject;
                if (curSelectObject != null)
                {
                    UIItem selectItemButton = curSelectObject.GetComponent<UIItem>();
                    if (selectItemButton != null)
                    {
                        UpdateListPos(selectItemButton);
                        UpdateSelectedInfo(selectItemButton);
                        // Later handlers (PurchaseItem, BuyItem, ConfirmPurchase and others) read
                        // the item back from this FSM variable.
                        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
                        fsmGameObject.Value = curSelectObject;
                    }
                }

            }
            // The up arrow is shown whenever the window is not at row 0.
            if (0 == topLine)
            {
                arrowUp.SetActive(false);
            }
            else
            {
                arrowUp.SetActive(true);
            }

            // The last row index uses integer division. With 20 items, 20 / 4 - 1 = 4, so the down
            // arrow hides only when bottomLine equals 4.
            if (bottomLine == equipmentList.item.Count / 4 - 1)
            {
                arrowDown.SetActive(false);
            }
            else
            {
                arrowDown.SetActive(true);
            }
        }

        // While a slot is being chosen, the selection goes into "changeItem" instead, and the list
        // and info panel are left alone.
        if (fsm.ActiveStateName == "SelectSlot")
        {
            if (UICamera.selectedObject != curSelectObject)
            {
                curSelectObject = UICamera.selectedObject;
                if (curSelectObject != null)
                {
                    FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("changeItem");
                    fsmGameObject.Value = curSelectObject;

                }
            }
        }

        // The list is cleared on every frame spent in "HideMenu".
        if (fsm.ActiveStateName == "HideMenu")
        {
            equipmentList.Clear();
        }

    }

    public void CancelOnNullPressed()
    {
        // A press of any of the three mouse buttons that the UI raycast reports as hitting nothing
        // sends "Back", closing like the Back method.
        if (Input.GetMouseButtonDown(0) ||Input.GetMouseButtonDown(1)|| Input.GetMouseButtonDown(2))
        {
            if (!UICamera.MouseRayCast())
            {
                fsm.SendEvent("Back");
            }
        }
    }

    public void Back()
    {
        fsm.SendEvent("Back");
    }

    public void UpdateListPos(UIItem selectItemButton)
    {
        // Converts the list index to a row. If the object is not in the list, IndexOf gives -1,
        // and -1 / 4 truncates to row 0.
        int num = equipmentList.item.IndexOf(selectItemButton.gameObject) / 4;
        // Selection above the window: scroll up by the gap. For example, with topLine 3,
        // bottomLine 7 and index 8, the row is 2, so the list scrolls up 1 and the window becomes
        // 2 to 6.
        if (num < topLine)
        {
            equipmentList.UpdateSquarePosUp(topLine - num);
            topLine = num;
            bottomLine = topLine + 4;
        }
        // Selection below the window: with bottomLine 4 and row 6, the list scrolls down 2 and the
        // window becomes 2 to 6.
        if (num > bottomLine)
        {
            equipmentList.UpdateSquarePosDown(num - bottomLine);
            bottomLine = num;
            topLine = bottomLine - 4;
        }
    }

    public void OnScrollUp()
    {
        // Moves one row up and stops at row 0. The amount passed to UpdateSquarePosUp is always 1.
        int num = topLine - 1;
        if (num >= 0)
        {
            equipmentList.UpdateSquarePosUp(topLine - num);
            topLine = num;
            bottomLine = topLine + 4;
        }
    }
    public void OnScrollDown()
    {
        // Moves one row down, bounded by the same last-row formula that Update uses for the down
        // arrow.
        int num = bottomLine + 1;
        if (num <= equipmentList.item.Count / 4 - 1)
        {
            equipmentList.UpdateSquarePosDown(num - bottomLine);
            bottomLine = num;
            topLine = bottomLine - 4;
        }
    }


    public void UpdateDefaultSelectedInfo()
    {
        // Uses whatever UICamera currently has selected. If it has no UIItem, UpdateSelectedInfo
        // receives null and does nothing.
        UpdateSelectedInfo(UICamera.selectedObject.GetComponent<UIItem>());
    }

    public void UpdateSelectedInfo(UIItem selectItemButton)
    {
        // The Unity object check is false for null and for destroyed components.
        if (selectItemButton)
        {
            itemInfo.UpdateInfo(selectItemButton, false);
        }
    }

    // the enent happen in the optionMenu when trigger action "OPtion on and option out"
    public void OptionOn()
    {
        // Highlights the background of whichever of the five option buttons is selected. Any other
        // highlight stays until OptionOut runs.
        if (UICamera.selectedObject == optionMenu.buttonPurchase)
        {
            optionMenu.backPurchase.spriteName = "smalldecide_on";
        }
        else if (UICamera.selectedObject == optionMenu.buttonUpGrade)
        {
            optionMenu.backUpGrade.spriteName = "smalldecide_on";
        }
        else if (UICamera.selectedObject == optionMenu.buttonEquip)
        {
            optionMenu.backEquip.spriteName = "smalldecide_on";
        }
        else if (UICamera.selectedObject == optionMenu.buttonUnequip)
        {
            optionMenu.backUnequip.spriteName = "smalldecide_on";
        }
        else if (UICamera.selectedObject == optionMenu.buttonExit)
        {
            optionMenu.backExit.spriteName = "smalldecide_on";
        }

    }
    public void OptionOut()
    {
        // Resets every highlighted background, not just the one that is selected now.
        if (optionMenu.backPurchase.spriteName == "smalldecide_on")
        {
            optionMenu.backPurchase.spriteName = "smalldecide";
        }
        if (optionMenu.backUpGrade.spriteName == "smalldecide_on")
        {
            optionMenu.backUpGrade.spriteName = "smalldecide";
        }
        if (optionMenu.backEquip.spriteName == "smalldecide_on")
        {
            optionMenu.backEquip.spriteName = "smalldecide";
        }
        if (optionMenu.backUnequip.spriteName == "smalldecide_on")
        {
            optionMenu.backUnequip.spriteName = "smalldecide";
        }
        if (optionMenu.backExit.spriteName == "smalldecide_on")
        {
            optionMenu.backExit.spriteName = "smalldecide";
        }
    }

    public void UpdateMerchandiseList()
    {
        // Fills the list in three passes over itemData, each starting at index 1 so entry 0 is
        // skipped: unassigned equipment first, then equipment tied to the current character, then
        // non-equipment. Equipment tied to the other character is never listed.
        equipmentList.Init();


        for (int i = 1; i < ItemManager.Instance.itemData.item.Count; ++i)
        {
            if (ItemManager.Instance.itemData.item[i].isEquipment && ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.None)
            {
                equipmentList.AddMerchandise(ItemManager.Instance.itemData.item[i].itemID);
            }
        }
        for (int i = 1; i < ItemManager.Instance.itemData.item.Count; ++i)
        {
            if (ItemManager.Instance.itemData.item[i].isEquipment)
            {
                if (DataManager.Instance.player.curPlayer == CurPlayer.Hun && ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.Hun)
                {
                    equipmentList.AddMerchandise(ItemManager.Instance.itemData.item[i].itemID);
                }
                else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang && ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.Shang)
                {
                    equipmentList.AddMerchandise(ItemManager.Instance.itemData.item[i].itemID);
                }
            }
        }
        for (int i = 1; i < ItemManager.Instance.itemData.item.Count; ++i)
        {
            if (!ItemManager.Instance.itemData.item[i].isEquipment)
            {
                equipmentList.AddMerchandise(ItemManager.Instance.itemData.item[i].itemID);
            }
        }

        // The list object is activated before BuildSquare lays it out.
        GlobalSystemData.SetActive(equipmentList.gameObject, true);



        equipmentList.BuildSquare();

        // Selects and describes the first entry, which requires the list to hold at least one
        // item.
        equipmentList.SetOnSelectedItem(0);
        itemInfo.UpdateInfo(equipmentList.item[0].GetComponent<UIItem>(), false);

        // The equipment window is rebuilt with the action button as its item.
        equipmentWindow.Init();

        equipmentWindow.AddItem(actionButton);

        // Resets the window to rows 0 to 4, the same 4-row gap that the scroll methods keep.
        topLine = 0;
        bottomLine = 4;
    }

    public void CheckNameSoul()
    {
        // The name sprite is looked up by key and resized to its pixel size, since sprites differ
        // in size between characters.
        name.spriteName = GlobalSystemData.GetSpriteName("soulname");
        name.MakePixelPerfect();
    }

    public void CheckNameShang()
    {
        name.spriteName = GlobalSystemData.GetSpriteName("shangname");
        name.MakePixelPerfect();
    }



    /// <summary>
    /// Completes a purchase of the item stored in "purchaseItem": the item buys itself, every list
    /// button and the info panel refresh, the list is marked dirty, and the game autosaves.
    /// "levelupSP" then gets the level-up object for equipment and null for anything else before
    /// the FSM is told.
    /// </summary>
    public void ConfirmPurchase()
    {
        UIItem purchaseItem;
        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        purchaseItem.PurchaseItem();
        UpdateAllItemInfo();
        UpdateSelectedInfo(purchaseItem);
        equipmentList.isDirty = true;
        SaveDataManager.Instance.AutoSave();
        if (purchaseItem.IsEquipment())
        {
            fsm.FsmVariables.GetFsmGameObject("levelupSP").Value = levelupPS;

        }
        else
        {
            fsm.FsmVariables.GetFsmGameObject("levelupSP").Value = null;

        }

        fsm.SendEvent("ConfirmPurchase");
    }

    /// <summary>
    /// Swaps a slot's item for the chosen list item. The slot's number and old ID are read first,
    /// because SetEquipment overwrites the slot's ID further down.
    /// </summary>
    public void ConfirmChange()
    {
        UIItem changeItem;
        int changeItemID;
        int changeItemNum;
        UIItem purchaseItem;
        int purchaseItemID;

        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("changeItem");
        changeItem = fsmGameObject.Value.GetComponent<UIItem>();
        changeItemNum = changeItem.number;
        changeItemID = changeItem.itemID;

        FsmGameObject fsmGameObject1 = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject1.Value.GetComponent<UIItem>();
        purchaseItemID = purchaseItem.itemID;
        // The old item comes off the slot number before the new one goes on the same number.
        changeItem.TakeOffEquipment(changeItemNum);
        purchaseItem.PutOnEquipment(changeItemNum);
        purchaseItem.SetButtonInfo();

        // Refreshes the list button of the item that was taken off. Only the first button with
        // that ID is updated.
        foreach (GameObject go in equipmentList.item)
        {
            if (go.GetComponent<UIItem>().itemID == changeItemID)
            {
                go.GetComponent<UIItem>().SetButtonInfo();
                break;
            }
        }

        // The slot's UIItem now carries the new ID, and UpdatePackage redraws the slots from the
        // player's data.
        changeItem.SetEquipment(purchaseItemID);

        UpdatePackage();
        SaveDataManager.Instance.AutoSave();
        // Ends in the same "ConfirmPurchase" event that a plain purchase sends.
        fsm.SendEvent("ConfirmPurchase");
    }

    public void CancelPurchase()
    {
        // Clears the level-up object so a cancelled purchase leaves no effect queued in the FSM.
        fsm.FsmVariables.GetFsmGameObject("levelupSP").Value = null;
        fsm.SendEvent("CancelPurchase");
    }

    public void PurchaseItem()
    {
        UIItem purchaseItem;
        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        // The whitelist check comes before the state check, so the reject clip can play in any
        // state, while other refusals return silently.
        if (!GlobalSystemData.IsWhiteListItem(purchaseItem.itemID))
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
            return;
        }

        if (fsm.ActiveStateName != "ItemShowOver")
        {
            return;
        }

        // Branches are tried in order. Locked items, or merchandise that is not single-copy and
        // has reached its maximum, get the purchase menu. Equipment then gets upgrade or equip
        // menus below level 3 and equip or unequip menus at level 3, depending on whether it is
        // worn. Any other combination opens no menu.
        if (purchaseItem.IsLocked())
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowPurchase(purchaseItem);
        }
        else if (!purchaseItem.IsOnlyOne() && purchaseItem.IsMerchandise() && purchaseItem.ReachMaximum())
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowPurchase(purchaseItem);
        }
        else if (purchaseItem.GetLevel() < 3 && purchaseItem.IsEquipment() && purchaseItem.GetEquipmentState() != Item.EquipmentState.None)
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowUpgradeUnequip(purchaseItem);
        }
        else if (purchaseItem.GetLevel() < 3 && purchaseItem.IsEquipment() && purchaseItem.GetEquipmentState() == Item.EquipmentState.None)
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowUpgradeEquip(purchaseItem);
        }
        else if (purchaseItem.GetLevel() == 3 && purchaseItem.IsEquipment() && purchaseItem.GetEquipmentState() == Item.EquipmentState.None)
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowEquip(purchaseItem);
        }
        else if (purchaseItem.GetLevel() == 3 && purchaseItem.IsEquipment() && purchaseItem.GetEquipmentState() != Item.EquipmentState.None)
        {
            fsm.SendEvent("ShowOptionMenu");
            optionMenu.ShowUnequip(purchaseItem);
        }
    }
    // event in option menu
    public void BuyItem()
    {
        // Spends nothing itself: it only sends "Buy" or plays the reject clip. itemCost is the
        // count of item 28 + current level, so a level-2 item reads item 30's count.
        UIItem purchaseItem;
        int playerMoney = 0;
        int itemCost = 0;

        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        if (!GlobalSystemData.IsWhiteListItem(purchaseItem.itemID))
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
            return;
        }
        int curLevel = purchaseItem.GetLevel();
        itemCost = ItemManager.Instance.GetItemInfo(28 + curLevel).count;
        // Coin prices are checked against the money field, and all other currencies against
        // GetPoint().
        if (purchaseItem.GetCurrency() == Item.Currency.coin)
        {
            playerMoney = DataManager.Instance.player.money;
        }
        else
        {
            playerMoney = DataManager.Instance.player.GetPoint();
        }
        // All three must hold: enough currency for GetMoney(), an itemCost of at least
        // NextUpgradeItem(), and the item being merchandise.
        if (playerMoney >= purchaseItem.GetMoney() && itemCost >= purchaseItem.NextUpgradeItem() && purchaseItem.IsMerchandise())
        {
            fsm.SendEvent("Buy");
        }
        else
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
        }
    }

    public void UpgradeItem()
    {
        // Works like BuyItem but compares currency against NextLevelPoint() and has no merchandise
        // check. On success it only sends "Upgrade".
        UIItem purchaseItem;
        int playerMoney = 0;
        int itemCost = 0;
        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        if (!GlobalSystemData.IsWhiteListItem(purchaseItem.itemID))
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
            return;
        }
        int curLevel = purchaseItem.GetLevel();
        itemCost = ItemManager.Instance.GetItemInfo(28 + curLevel).count;
        if (purchaseItem.GetCurrency() == Item.Currency.coin)
        {
            playerMoney = DataManager.Instance.player.money;
        }
        else
        {
            playerMoney = DataManager.Instance.player.GetPoint();
        }
        if (playerMoney >= purchaseItem.NextLevelPoint() && itemCost >= purchaseItem.NextUpgradeItem())
        {
            fsm.SendEvent("Upgrade");
        }
        else
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
        }
    }

    public void EquipItem()
    {
        UIItem purchaseItem;
        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        if (!GlobalSystemData.IsWhiteListItem(purchaseItem.itemID))
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
            return;
        }
        // Items 10 and 11 exclude each other: equipping either is refused if any equipment slot
        // already holds 10 or 11.
        if (purchaseItem.itemID == 11 || purchaseItem.itemID == 10)
        {
            for (int i = 0; i < DataManager.Instance.player.GetEquipment().Length; i++)
            {
                if (DataManager.Instance.player.GetEquipment()[i] == 11 || DataManager.Instance.player.GetEquipment()[i] == 10)
                {
                    AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
                    return;
                }
            }
        }
        fsm.SendEvent("Equip");

    }
    public void UnequipItem()
    {
        UIItem purchaseItem;
        FsmGameObject fsmGameObject = fsm.FsmVariables.GetFsmGameObject("purchaseItem");
        purchaseItem = fsmGameObject.Value.GetComponent<UIItem>();
        if (!GlobalSystemData.IsWhiteListItem(purchaseItem.itemID))
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
            return;
        }

        // Stays -1 when the item is not worn by either character. Then nothing is taken off, but
        // the refresh, save and "Unequip" event still happen.
        int equipmentIndex = -1;
        if (purchaseItem.GetEquipmentState() == Item.EquipmentState.Hun)
        {
            equipmentIndex = DataManager.Instance.player.GetEquipmentSlot(purchaseItem.itemID, CurPlayer.Hun);
            purchaseItem.TakeOffEquipment(equipmentIndex, CurPlayer.Hun);
        }
        else if (purchaseItem.GetEquipmentState() == Item.EquipmentState.Shang)
        {
            equipmentIndex = DataManager.Instance.player.GetEquipmentSlot(purchaseItem.itemID, CurPlayer.Shang);
            purchaseItem.TakeOffEquipment(equipmentIndex, CurPlayer.Shang);
        }
        purchaseItem.SetButtonInfo();
        UpdatePackage();
        SaveDataManager.Instance.AutoSave();
        fsm.SendEvent("Unequip");
    }

    public void ShowMall()
    {
        fsm.SendEvent("ShowMall");
    }

    /// <summary>
    /// Redraws every button in the list, such as after a purchase changes prices, levels or counts.
    /// </summary>
    public void UpdateAllItemInfo()
    {
        foreach (GameObject go in equipmentList.item)
        {
            go.GetComponent<UIItem>().SetButtonInfo();
        }
    }

    public void UpdatePackage()
    {
        // Shows as many of the four slots as hunData reports, whichever character is current. The
        // remaining slots are hidden.
        for (int i = 0; i < 4; ++i)
        {
            if (i < DataManager.Instance.player.hunData.GetEquiptmentNum())
            {
                GlobalSystemData.SetActiveRecursively(itemButton[i].button, true);
                int itemID = 0;
                if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
                {
                    itemID = DataManager.Instance.player.hunData.playerdata.playerEquipment[i];
                    itemButton[i].back.color = GlobalSystemData.RED_HUN;
                }
                else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                {
                    itemID = DataManager.Instance.player.shangData.playerdata.playerEquipment[i];
                    itemButton[i].back.color = GlobalSystemData.YELLOW_SHANG;
                }
                // This is the ID that ConfirmChange later reads back as the slot's old item.
                itemButton[i].button.GetComponent<UIItem>().itemID = itemID;
                // ID 0 means an empty slot: the label switches back to its localized placeholder,
                // scaled per language, and the item sprite is hidden.
                if (itemID == 0)
                {
                    itemButton[i].info.gameObject.GetComponent<UILocalize>().enabled = true;
                    if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                    {
                        itemButton[i].info.gameObject.transform.localScale = Vector3.one * 36.0f;
                    }
                    else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                    {
                        itemButton[i].info.gameObject.transform.localScale = Vector3.one * 24.0f;
                    }
                    else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                    {
                        itemButton[i].info.gameObject.transform.localScale = Vector3.one * 36.0f;
                    }
                    itemButton[i].item.enabled = false;
                }
                else
                {
                    // A filled slot uses a fixed scale of 18. The text comes from the item's level
                    // and the game language, and a level outside 1 to 3 leaves the text unchanged.
                    itemButton[i].info.gameObject.GetComponent<UILocalize>().enabled = false;
                    itemButton[i].info.gameObject.transform.localScale = Vector3.one * 18.0f;

                    itemButton[i].item.enabled = true;
                    Item itemInfo = ItemManager.Instance.GetItemInfo(itemID);
                    if (itemInfo.itemLevel == 1)
                    {
                        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                        {
                            itemButton[i].info.text = itemInfo.chineseFunction;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                        {
                            itemButton[i].info.text = itemInfo.function;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                        {
                            itemButton[i].info.text = itemInfo.japFunction;
                        }
                    }
                    else if (itemInfo.itemLevel == 2)
                    {
                        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                        {
                            itemButton[i].info.text = itemInfo.chineseFun_nextLevelTwo;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                        {
                            itemButton[i].info.text = itemInfo.function_nextLevelTwo;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                        {
                            itemButton[i].info.text = itemInfo.japFun_nextLevelTwo;
                        }
                    }
                    else if (itemInfo.itemLevel == 3)
                    {
                        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
                        {
                            itemButton[i].info.text = itemInfo.chinesefun_nextLevelThree;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
                        {
                            itemButton[i].info.text = itemInfo.function_nextLevelThree;
                        }
                        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
                        {
                            itemButton[i].info.text = itemInfo.japFun_nextLevelThree;
                        }
                    }
                    itemButton[i].item.spriteName = ItemManager.Instance.GetItemInfo(itemID).itemIcon;
                    itemButton[i].item.MakePixelPerfect();
                }
                // add key support
                if (i > 0)
                {
                    // Links key navigation only between visible slots. With three slots, 0 goes
                    // down to 1, 1 goes up to 0 and down to 2, and 2 goes up to 1. The top slot's
                    // up and the last slot's down are left as they were.
                    itemButton[i].button.GetComponent<UIButtonKeys>().selectOnUp = itemButton[i - 1].button.GetComponent<UIButtonKeys>();
                }
                if (i < DataManager.Instance.player.hunData.GetEquiptmentNum() - 1)
                {
                    itemButton[i].button.GetComponent<UIButtonKeys>().selectOnDown = itemButton[i + 1].button.GetComponent<UIButtonKeys>();
                }
            }
            else
            {
                GlobalSystemData.SetActiveRecursively(itemButton[i].button, false);
            }
        }
    }

}


/// <summary>
/// Widget set for one equipment slot, serializable so it can be filled in the inspector.
/// DisableAllElements hides only the item sprite and leaves the button, label and background as
/// they are.
/// </summary>
[System.Serializable]
public class ItemButton
{
    
    public GameObject button;
    public UILabel info;
    public UISprite back;
    public UISprite item;

    public void DisableAllElements()
    {
        item.enabled = false;
    }
}
