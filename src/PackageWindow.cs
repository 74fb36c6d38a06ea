/*
 * Runs the equipment screen for the current character. It has a left list of equipped slots
 * (windowID 0) and a right list of package items (windowID 2), and reads the active side from a
 * second FSM. Each frame, Update swaps the portrait in ShowItemWait. In ItemShowOver it follows
 * the NGUI selection, lets the active list update its position, refreshes the action label and the
 * up/down arrows, and writes the selection into the selectedItem FSM variable. HideMenu clears the
 * selection. ConfirmChange swaps the left slot's item for the chosen right item and then
 * autosaves.
 */
using UnityEngine;

public class PackageWindow : MonoBehaviour 
{
	private GameState tempGameState;
	public bool isWindowEnable;
	
	public ItemList playerItemList;
	public ItemList packageItemList;
	public UILabel equipmentInfo;
	
	public UISprite icon;
	public UISprite iconName;
	
	public GameObject curSelectObject;
	private UIItem selectedItemButton;
	
	public int windowID;//0為左側，2為右側
	
	//檢產品玩家擁有物的上下箭頭
	public GameObject itemButtonUpLeft;
	public GameObject itemButtonDownLeft;
	public GameObject itemButtonUpRight;
	public GameObject itemButtonDownRight;
		
	//FSM
	public PlayMakerFSM fsm;
	public PlayMakerFSM itemScreenFsm;
	
	void Awake()
	{
	}
	
	public void EnableUI(bool active)
	{
		isWindowEnable = active;
	}
	
	void Update () 
	{
		//根據玩家更新Icon
		if(fsm.ActiveStateName == "ShowItemWait")
		{
			if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				icon.spriteName = "soul_bighead";
				iconName.spriteName = "soulname";
			}
			else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				icon.spriteName = "shang_bighead";
				iconName.spriteName = "shangname";
			}
		}
		
		//按中間物品並更新點陣
		if(fsm.ActiveStateName == "ItemShowOver")
		{
			windowID = itemScreenFsm.FsmVariables.GetFsmInt("windowID").Value;
			
			// A selection change is handled once. A newly selected object without UIItem sets
			// selectedItemButton to null, while a null selection keeps the previous button.
			if(curSelectObject != UICamera.selectedObject)
			{
				curSelectObject = UICamera.selectedObject;
				if(curSelectObject != null)
				{
					selectedItemButton = curSelectObject.GetComponent<UIItem>();
					if(selectedItemButton)
					{
						if(windowID == 0)
						{//左側點陣更新
							playerItemList.UpdatePos();
						}
						else if(windowID == 2)
						{
							packageItemList.UpdatePos();			
						}				
					}
				}
			}
			
			// The label and arrows follow the last UIItem found, if there is one.
			if(selectedItemButton)
			{
				//顯示選取的物品
				UpdateSelectedItemInfo();
				//處理上下箭頭
				UpdateArrows();
			}
				
			//更新發查用物品
			fsm.FsmVariables.GetFsmGameObject("selectedItem").Value = curSelectObject;
		}
		
		if(fsm.ActiveStateName == "HideMenu")
		{
			// Leaving the menu resets to the left side and clears both the NGUI selection and the
			// tracked object.
			windowID = 0;
			UICamera.selectedObject = null;
			curSelectObject = null;
		}
	}

	/// <summary>
	/// Uses the selected button's number as its list position: number 0 hides that side's up arrow
	/// and number Count - 1 hides its down arrow. For example, with 5 items, number 4 shows only
	/// the up arrow. The inactive side's arrows are hidden.
	/// </summary>
	private void UpdateArrows()
	{
		//處理左側按鈕
		if(windowID == 0)
		{//左側
			if(selectedItemButton.number == 0)
			{//最上面的物品，取消
				GlobalSystemData.SetActive(itemButtonUpLeft, false);
			}
			else
			{
				GlobalSystemData.SetActive(itemButtonUpLeft, true);
			}

			int count = playerItemList.item.Count;
			
			if(selectedItemButton.number == count - 1)
			{//最下面的物品，取消
				GlobalSystemData.SetActive(itemButtonDownLeft, false);
			}
			else
			{
				GlobalSystemData.SetActive(itemButtonDownLeft, true);
			}
			
			//右側設置為false
			GlobalSystemData.SetActive(itemButtonUpRight, false);
			GlobalSystemData.SetActive(itemButtonDownRight, false);
		}
		else if(windowID == 2)
		{//右側
			if(selectedItemButton.number == 0)
			{//最上面的物品，取消
				GlobalSystemData.SetActive(itemButtonUpRight, false);
			}
			else
			{
				GlobalSystemData.SetActive(itemButtonUpRight, true);
			}
			
			int count = packageItemList.item.Count;
			
			if(selectedItemButton.number == count - 1)
			{//最下面的物品，取消
				GlobalSystemData.SetActive(itemButtonDownRight, false);
			}
			else
			{
				GlobalSystemData.SetActive(itemButtonDownRight, true);
			}
			
			//左側設置為false
			GlobalSystemData.SetActive(itemButtonUpLeft, false);
			GlobalSystemData.SetActive(itemButtonDownLeft, false);
		}
	}
		
	//更新物品的文字資訊
	private void UpdateSelectedItemInfo()
	{
		// On the left, an itemID of 0 shows Equip and any other ID shows Change. On the right, the
		// label depends on whether the item is equipment and whether it is already worn.
		if(windowID == 0)
		{//左側
			if(selectedItemButton.itemID == 0)
			{
				equipmentInfo.text = "Equip";
			}
			else
			{
				equipmentInfo.text = "Change";	
			}
		}
		else if(windowID == 2)
		{
			if(!selectedItemButton.IsEquipment())
			{
				equipmentInfo.text = "Cannto Equip";
			}
			else if(selectedItemButton.GetEquipmentState() != Item.EquipmentState.None)
			{
				equipmentInfo.text = "Equipped";
			}
			else
			{
				equipmentInfo.text = "Equip";
			}
		}
		
	}

	//更新背包物品
	public void UpdatePackageList()
	{
		// Lists every unlocked item whose charactor matches the current character, plus unlocked
		// items whose charactor is None, then lays them out and selects the first.
		packageItemList.Init();
		
		for(int i=0; i<ItemManager.Instance.itemData.item.Count; i++)
		{//item能否加入列表包含了人物權限問題
			if(!ItemManager.Instance.itemData.item[i].isLocked &&
				ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.Hun &&
				DataManager.Instance.player.curPlayer == CurPlayer.Hun)
			{
				packageItemList.AddPackageItem(ItemManager.Instance.itemData.item[i].itemID);	
			}
			else if(!ItemManager.Instance.itemData.item[i].isLocked &&
				ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.Shang &&
				DataManager.Instance.player.curPlayer == CurPlayer.Shang)
			{
				packageItemList.AddPackageItem(ItemManager.Instance.itemData.item[i].itemID);	
			}
			else if(!ItemManager.Instance.itemData.item[i].isLocked &&
				ItemManager.Instance.itemData.item[i].charactor == Item.EquipmentState.None)
			{
				packageItemList.AddPackageItem(ItemManager.Instance.itemData.item[i].itemID);	
			}
		}
		
		packageItemList.BuildList();
		packageItemList.SetOnSelectedItem(0);
	}
	
	//更新玩家裝備
	public void UpdatePlayerList()
	{
		// Fills the left list with the current character's equipment slots, from 0 to
		// GetEquiptmentNum() - 1.
		playerItemList.Init();
		if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
		{
			for(int i=0; i<DataManager.Instance.player.hunData.GetEquiptmentNum(); i++)
			{
				playerItemList.AddPlayerItem(DataManager.Instance.player.hunData.playerdata.playerEquipment[i]);
			}
		}
		else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
		{
			for(int i=0; i<DataManager.Instance.player.shangData.GetEquiptmentNum(); i++)
			{
				playerItemList.AddPlayerItem(DataManager.Instance.player.shangData.playerdata.playerEquipment[i]);
			}
		}
		
		playerItemList.BuildList();
		playerItemList.SetOnSelectedItem(0);
	}
	
	//跳出裝備資訊
	public void Confirm()
	{
		// Confirm goes to the item-screen FSM, while Cancel and Select go to this window's own
		// FSM.
		itemScreenFsm.SendEvent("Confirm");
	}
	
	//取消
	public void Cancel()
	{
		fsm.SendEvent("Cancel");
	}
	
	public void Select()
	{
		fsm.SendEvent("Select");
	}
	
	public void ConfirmChange()
	{
		//拔掉玩家裝備
		UIItem selectedItem = itemScreenFsm.FsmVariables.GetFsmGameObject("lastLeftSelectedObject").Value.GetComponent<UIItem>();
		// lastLeftSelectedObject holds the equipped slot and lastRightSelectedObject holds the
		// package item. equipID is read before the swap; the slot number is then used to take off
		// the old item, put on the new one and record its ID in the slot.
		int selectedNumber = selectedItem.number;
		
		//穿上新裝備
		UIItem equipItem = itemScreenFsm.FsmVariables.GetFsmGameObject("lastRightSelectedObject").Value.GetComponent<UIItem>();
		int equipID =  equipItem.itemID;
		//替換
		selectedItem.TakeOffEquipment(selectedNumber);
		equipItem.PutOnEquipment(selectedNumber);
		selectedItem.SetEquipment(equipID);
		
		//更新清單
		packageItemList.updatePackage();

		// The package list is refreshed and the FSM confirmed before AutoSave writes the new
		// equipment.
		fsm.SendEvent("Confirm");
		
		SaveDataManager.Instance.AutoSave();
	}
}
