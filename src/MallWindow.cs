/*
 * Runs a shop screen together with a PlayMaker state machine: the player browses a grid of store
 * buttons, four to a row, adds them to a one-column cart, and buys items or tops up gold. Each
 * frame, Update refreshes the currency labels. In the browsing states it also tracks the NGUI
 * selection, keeps the selected button inside a four-row store view or a six-line cart view, and
 * shows or hides the scroll arrows. The top/bottom line fields hold the visible ranges, and every
 * scroll method and both scrollbar handlers move them in step with the ItemList position. Buy and
 * Topup store an Option number in the FSM, which ConfirmPurchase reads back later.
 */
using UnityEngine;

public class MallWindow : MonoBehaviour 
{
	public bool isWindowEnable;	//判定按鈕狀態
	
	//佔存用腳本
	public ItemList storeList;
	public ItemList cartList;
	
	//自定義window
	public UIWindow storeWindow;
	public UIWindow cartWindow;
	public UIWindow buyWindow;
	public UIWindow topupWindow;
	
	//UI介面
	public UILabel point;
	public UILabel money;
	public UILabel gold;
	public UILabel total;
	public UILabel description;
	
	//點陣Index
	private int storeTopLine = 0;
	private int storeBottomLine;
	private int cartTopLine = 0;
	private int cartBottomLine;

	//判斷focus用參數
	public PlayMakerFSM fsm;
	public GameObject curSelectObject;
	public AudioClip audioClipReject;
	
	//捲軸上下箭頭
	public GameObject storeArrowUp;
	public GameObject storeArrowDown;
	public GameObject cartArrowUp;
	public GameObject cartArrowDown;

	//總花費
	private int totalCost;
	
	//開啟關閉用function
	public void EnableUI(bool active)
	{
		isWindowEnable = active;
	}
	
	void Start()
	{
		totalCost = 0;
		total.text = totalCost.ToString();
		
		// Registers the scroll handlers as the lists' ScrollDown/ScrollUp delegates, so each
		// ItemList can ask this window to move its visible range.
		storeList.ScrollDown = OnScrollDown;
		storeList.ScrollUp = OnScrollUp;
		cartList.ScrollDown = OnScrollDownCart;
		cartList.ScrollUp = OnScrollUpCart;
	}
	
	void Update () 
	{
		//更新玩家基本資料
		point.text = DataManager.Instance.player.GetPoint().ToString();
		money.text = DataManager.Instance.player.GetMoney().ToString();
		gold.text = DataManager.Instance.player.GetGold().ToString();
		
		// Only the two browsing states run this block, and the selection tracking inside it also
		// requires the exact state ItemShowOver.
		if(fsm.ActiveStateName.Contains("ItemShowOver") || fsm.ActiveStateName == "ShowItemBack")
		{
			//更新金額
			total.text = totalCost.ToString() + "/" + DataManager.Instance.player.gold.ToString();

			//偵測按鈕
			if(curSelectObject != UICamera.selectedObject)
			{
				// Because this runs only when the selection differs from last frame, the info
				// text, scrolling and FSM variables update once per move.
				curSelectObject = UICamera.selectedObject;
				if(fsm.ActiveStateName == "ItemShowOver" && curSelectObject != null)
				{
					// Store buttons (InMall) set the FSM's purchaseItem, and cart buttons
					// (InChart) set changeItem. AddToCart and RemoveFromCart later act on these
					// two variables.
					UIMall mallButton = curSelectObject.GetComponent<UIMall>();
					if(mallButton != null && mallButton.buttonType == UIMall.MallButtonType.InMall)
					{
						//更新物品資訊
						UpdateItemInfo(mallButton);
						//更新list
						UpdateStoreListPos(mallButton);
						//更新發查用物品
						fsm.FsmVariables.GetFsmGameObject("purchaseItem").Value = curSelectObject;
					}
					else if(mallButton != null && mallButton.buttonType == UIMall.MallButtonType.InChart)
					{
						//更新物品資訊
						UpdateItemInfo(mallButton);
						//更新list
						UpdateCartListPos(mallButton);
						//更新發查用物品
						fsm.FsmVariables.GetFsmGameObject("changeItem").Value = curSelectObject;
					}
				}
			}			
			
			// The Change button cycles focus between the store, cart, buy and top-up windows
			// through ChangeFocus.
			if(cInput.GetButtonDown("Change") && fsm.ActiveStateName == "ItemShowOver")
			{
				ChangeFocus();
			}

			if(storeTopLine == 0)
			{
				storeArrowUp.SetActive(false);
			}
			else
			{
				storeArrowUp.SetActive(true);
			}
			
			// The down arrow hides when the bottom visible row equals the last full row; with 20
			// buttons that is row 20 / 4 - 1 = 4.
			if(storeBottomLine == (storeList.item.Count / 4) - 1)
			{
				storeArrowDown.SetActive(false);
			}
			else
			{
				storeArrowDown.SetActive(true);
			}
			
			// With six or fewer cart entries (Count - 1 <= 5), everything fits, so both cart
			// arrows stay hidden.
			if((cartList.item.Count - 1) <= 5)
			{
				cartArrowUp.SetActive(false);
				cartArrowDown.SetActive(false);
			}
			else
			{
				if(cartTopLine == 0)
				{
					cartArrowUp.SetActive(false);
				}
				else
				{
					cartArrowUp.SetActive(true);
				}
				
				if(cartBottomLine == (cartList.item.Count - 1))
				{
					cartArrowDown.SetActive(false);
				}
				else
				{
					cartArrowDown.SetActive(true);
				}
			}
			
			//設置可視窗格
			UpdateShopList();
			UpdateCartList();

			//防呆機制
			if(fsm.ActiveStateName == "WaitTime")
			{
				cartList.Init();
				totalCost = 0;
			}
		}
	}
	
	public void UpdateItemInfo(UIMall selectItemButton)
	{
		description.text = MallManager.Instance.mallData.GetDescription(selectItemButton.itemID);
	}
	
	public void CancelOnNullPressed()
	{
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
		{
			if(!UICamera.MouseRayCast())
			{
				fsm.SendEvent("Reset");
			}
		}
	}
	
	//建立捲軸List可視範圍區間
	public void UpdateShopList()
	{
		// Buttons in rows outside the visible range are hidden with SetPoint(false) and lose their
		// collider, so clicks can't reach them. Buttons in visible rows are shown and made
		// clickable again. Example: with rows 2..5 visible, the button at index 9 is in row 2 and
		// stays active.
		foreach(GameObject mallButton in storeList.item)
		{		
			int index = storeList.item.IndexOf(mallButton.gameObject);
			int squareIndex = index / 4;	//取得欲檢查的button，在那一列
			
			if(squareIndex < storeTopLine || squareIndex > storeBottomLine)
			{//不再顯示列表中
				mallButton.GetComponent<UIMall>().SetPoint(false);
				mallButton.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				mallButton.GetComponent<UIMall>().SetPoint(true);
				mallButton.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	public void UpdateCartList()
	{
		// Same as UpdateShopList, but each cart entry is its own line.
		foreach(GameObject mallButton in cartList.item)
		{		
			int index = cartList.item.IndexOf(mallButton.gameObject);
			
			if(index < cartTopLine || index > cartBottomLine)
			{//不再顯示列表中
				mallButton.GetComponent<UIMall>().SetPoint(false);
				mallButton.GetComponent<BoxCollider>().enabled = false;
			}
			else
			{
				mallButton.GetComponent<UIMall>().SetPoint(true);
				mallButton.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Scrolls the store only when the selected row lies outside the visible range, and only by the
	/// number of rows needed; it then re-derives the other bound so the span stays four rows.
	/// Example: with rows 0..3 visible and index 21 selected, the row is 5, so the list moves down
	/// 5 - 3 = 2 rows and rows 2..5 become visible.
	/// </summary>
	public void UpdateStoreListPos(UIMall selectItemButton)
	{
		int index = storeList.item.IndexOf(selectItemButton.gameObject);
		int squareIndex = index / 4;	//取得欲檢查的button，在那一列
		
		//檢查目前按鈕狀態
		if(squareIndex < storeTopLine)
		{
			storeList.UpdateSquarePosUp(storeTopLine - squareIndex);
			storeTopLine = squareIndex;
			storeBottomLine = storeTopLine + 3;
		}
		
		if(squareIndex > storeBottomLine)
		{
			storeList.UpdateSquarePosDown(squareIndex - storeBottomLine);
			storeBottomLine = squareIndex;
			storeTopLine = storeBottomLine - 3;
		}	
	}
	/// <summary>
	/// Cart version of UpdateStoreListPos, with one entry per line and a six-line span. Selecting
	/// index 8 while 0..5 are visible scrolls down 3 and shows 3..8.
	/// </summary>
	public void UpdateCartListPos(UIMall selectItemButton)
	{
		int index = cartList.item.IndexOf(selectItemButton.gameObject);
		
		//檢查目前按鈕狀態
		if(index < cartTopLine)
		{
			cartList.UpdateSquarePosUp(cartTopLine - index);
			cartTopLine = index;
			cartBottomLine = cartTopLine + 5;
		}
		
		if(index > cartBottomLine)
		{
			cartList.UpdateSquarePosDown(index - cartBottomLine);
			cartBottomLine = index;
			cartTopLine = cartBottomLine - 5;
		}	
	}
	
	/// <summary>
	/// Moves the store up one row unless row 0 is already at the top; the difference passed to
	/// UpdateSquarePosUp is always 1 here.
	/// </summary>
	public void OnScrollUp()
	{
		int squareIndex = storeTopLine - 1;
		if(squareIndex >= 0)
		{
			storeList.UpdateSquarePosUp(storeTopLine - squareIndex);
			storeTopLine = squareIndex;
			storeBottomLine = storeTopLine + 3;
		}
	}
	
	/// <summary>
	/// Moves down one row only while the next row is below storeList.item.Count / 4, the number of
	/// full rows.
	/// </summary>
	public void OnScrollDown()
	{
		int squareIndex = storeBottomLine + 1;
		if(squareIndex < storeList.item.Count / 4)
		{
			storeList.UpdateSquarePosDown(squareIndex - storeBottomLine);
			storeBottomLine = squareIndex;
			storeTopLine = storeBottomLine - 3;
		}
	}
	
	/// <summary>
	/// Shifts the six-line cart view by one entry; the first entry and the last cart index bound
	/// the movement.
	/// </summary>
	public void OnScrollUpCart()
	{
		if(cartTopLine > 0)
		{
			cartList.UpdateSquarePosUp(1);
			cartTopLine--;
			cartBottomLine--;
		}
	}
	
	public void OnScrollDownCart()
	{
		if(cartBottomLine < cartList.item.Count - 1)
		{
			cartList.UpdateSquarePosDown(1);
			cartTopLine++;
			cartBottomLine++;
		}
	}
	
	public void OnStoreScrollBarChange(UIScrollBar sb)
	{
		// Maps the scrollbar value to a row by flooring the value times the number of full rows.
		// With 40 buttons (10 rows) and a value of 0.55, that is row 5, so if rows 0..3 were
		// visible the store scrolls down 2 and shows rows 2..5. A row already inside the range
		// causes no scrolling.
		float value = sb.scrollValue;
		//找出欲顯示index最上方的list
		int squareIndex = (int)Mathf.Floor(value * Mathf.Floor(storeList.item.Count / 4));

		if(squareIndex < storeTopLine)
		{
			storeList.UpdateSquarePosUp(storeTopLine - squareIndex);
			storeTopLine = squareIndex;
			storeBottomLine = storeTopLine + 3;
		}
		
		if(squareIndex > storeBottomLine)
		{
			storeList.UpdateSquarePosDown(squareIndex - storeBottomLine);
			storeBottomLine = squareIndex;
			storeTopLine = storeBottomLine - 3;
		}
	}
	
	public void OnCartScrollBarChange(UIScrollBar sb)
	{
		// Same mapping for the cart, using the entry count instead of rows and a six-line span.
		float value = sb.scrollValue;
		//找出欲顯示index最上方的list
		int squareIndex = (int)Mathf.Floor(value * Mathf.Floor((float)cartList.item.Count));
		
		if(squareIndex < cartTopLine)
		{
			cartList.UpdateSquarePosUp(cartTopLine - squareIndex);
			cartTopLine = squareIndex;
			cartBottomLine = cartTopLine + 5;
		}
		
		if(squareIndex > cartBottomLine)
		{
			cartList.UpdateSquarePosDown(squareIndex - cartBottomLine);
			cartBottomLine = squareIndex;
			cartTopLine = cartBottomLine - 5;
		}
	}
	
	/// <summary>
	/// Resets both lists and both windows; totalCost is left as it is.
	/// </summary>
	public void ClearAllButton()
	{
		cartList.Init();
		storeList.Init();
		//初始化
		cartWindow.Init();
		storeWindow.Init();
	}
	
	//操控Focus用function
	public void ChangeFocus()
	{
		// Focus moves from the store to the cart, or straight to the buy window when the cart is
		// empty. From the cart it goes to buy, from buy to top-up, and from top-up back to the
		// store button held in purchaseItem. A selection in no known window also goes to
		// purchaseItem. If the selected object has no UIWindowItem, nothing happens.
		UIWindowItem selectButton = curSelectObject.GetComponent<UIWindowItem>();
		if(selectButton != null)
		{
			if(storeWindow.Contains(selectButton))
			{
				//若購物車有指定物，預設為changeItem物件
				if(cartList.item.Count > 0)
				{
					GameMain.Instance.UI.SetDefaultTarget(fsm.FsmVariables.GetFsmGameObject("changeItem").Value);
				}
				else
				{
					GameMain.Instance.UI.SetDefaultTarget(buyWindow.GetFirstItem().gameObject);	
				}
			}
			else if(cartWindow.Contains(selectButton))
			{
				GameMain.Instance.UI.SetDefaultTarget(buyWindow.GetFirstItem().gameObject);
			}
			else if(buyWindow.Contains(selectButton))
			{
				GameMain.Instance.UI.SetDefaultTarget(topupWindow.GetFirstItem().gameObject);
			}
			else if(topupWindow.Contains(selectButton))
			{
				GameMain.Instance.UI.SetDefaultTarget(fsm.FsmVariables.GetFsmGameObject("purchaseItem").Value);
			}
			else
			{
				GameMain.Instance.UI.SetDefaultTarget(fsm.FsmVariables.GetFsmGameObject("purchaseItem").Value);
			}		
		}
	}
	
	public void ToTopup()
	{
		GameMain.Instance.UI.SetDefaultTarget(topupWindow.GetFirstItem().gameObject);
	}	
	
	//更新商場object list
	public void UpdateMallList()
	{
		//清空
		storeList.Init();
		// Rebuilds the store from every entry in mallData and clears the cart and its cost. The
		// code after the loop reads storeList.item[0], so mallData must hold at least one item.
		cartList.Init();
		totalCost = 0;
		
		//加入mallitem
		for(int i = 0; i < MallManager.Instance.mallData.mallItem.Count; i++)
		{
			storeList.AddMallItem(MallManager.Instance.mallData.mallItem[i].mallItemID);
		}
		
		//啟用物件，安置，控制焦點，重置座標
		GlobalSystemData.SetActive(storeList.gameObject, true);
		storeList.BuildSquare();
		// Selects the first store button, shows its description and records it as purchaseItem,
		// then resets the visible rows to 0..3.
		storeList.SetOnSelectedItem(0);
		UpdateItemInfo(storeList.item[0].GetComponent<UIMall>());
		//更新發查用物品
		fsm.FsmVariables.GetFsmGameObject("purchaseItem").Value = storeList.item[0];
		
		storeTopLine = 0;
		storeBottomLine = 3;
		
		//初始化window
		storeWindow.Init();
	}
	
	#region 商場購買商品操作
	public void AddToCart()
	{
		GameObject mallButton = fsm.FsmVariables.GetFsmGameObject("purchaseItem").Value;
		cartList.AddCartItem(mallButton.GetComponent<UIMall>().itemID);
		totalCost += MallManager.Instance.GetItemInfo(mallButton.GetComponent<UIMall>().itemID).cost;
		//安置重焦點
		cartList.BuildList();
		fsm.FsmVariables.GetFsmGameObject("changeItem").Value = cartList.item[0];
		GameMain.Instance.UI.SetDefaultTarget(mallButton);
		
		cartTopLine = 0;
		cartBottomLine = 5;
		//初始化window
		cartWindow.Init();
	}
	
	public void RemoveFromCart()
	{
		GameObject mallButton = fsm.FsmVariables.GetFsmGameObject("changeItem").Value;
		// The next selection is chosen before removal, while indexes still match: the next entry
		// when removing index 0, otherwise the previous one. Example: removing index 3 of 5
		// focuses the old index 2.
		int index = cartList.item.IndexOf(mallButton);
		
		totalCost -= MallManager.Instance.GetItemInfo(mallButton.GetComponent<UIMall>().itemID).cost;
		// With a single entry, changeItem is cleared and ChangeFocus runs while the entry is still
		// in the list; BuildList is not called on this path.
		if(cartList.item.Count == 1)
		{
			fsm.FsmVariables.GetFsmGameObject("changeItem").Value = null;
			ChangeFocus();
			//移除物品
			cartList.item.Remove(mallButton);
		}
		else
		{
			GameObject newSelectedObj;
			if(index == 0)	//如果要移除的index是第一個
			{
				newSelectedObj = cartList.item[index+1];
			}
			else
			{
				newSelectedObj = cartList.item[index-1];
			}
			//移除物品
			cartList.item.Remove(mallButton);
			//安置座標
			cartList.BuildList();
			
			//找出前一個
			GameMain.Instance.UI.SetDefaultTarget(newSelectedObj);
		}
		DestroyImmediate(mallButton);
		
		//初始化window
		cartWindow.Init();
	}

	/// <summary>
	/// Option 2 makes ConfirmPurchase run the top-up branch once the FSM confirms.
	/// </summary>
	public void Topup()
	{
		fsm.FsmVariables.GetFsmInt("Option").Value = 2;
		fsm.SendEvent("Topup");
	}
	
	public void Buy()
	{
		// Buying needs at least one cart entry and enough gold to cover totalCost; otherwise
		// nothing happens.
		if(cartList.item.Count > 0 && totalCost <= DataManager.Instance.player.GetGold())
		{
			fsm.FsmVariables.GetFsmInt("Option").Value = 1;
			fsm.SendEvent("Buy");
		}
	}
	
	public void ConfirmPurchase()
	{
		// Option 1 deducts totalCost from gold, grants each cart entry by its MallItem type
		// (points, money or items, using the entry's amount) and empties the cart. Option 2 adds a
		// fixed 1000 gold, and any other value changes nothing. The ConfirmPurchase event is sent
		// in every case.
		int option = fsm.FsmVariables.GetFsmInt("Option").Value;
		switch(option)
		{
		case 1: //徵查購買流程
			DataManager.Instance.player.AddGold(-totalCost);
			totalCost = 0;
			foreach(GameObject mallButton in cartList.item)
			{//增加物品
				MallItem item = MallManager.Instance.GetItemInfo(mallButton.GetComponent<UIMall>().itemID);
				if(item.type == MallItem.ItemType.HunPoint)
				{
					DataManager.Instance.player.AddHunPoint(item.amount);
				}
				else if(item.type == MallItem.ItemType.ShangPoint)
				{
					DataManager.Instance.player.AddShangPoint(item.amount);
				}
				else if(item.type == MallItem.ItemType.Money)
				{
					DataManager.Instance.player.AddMoney(item.amount);
				}
				else if(item.type == MallItem.ItemType.Item)
				{
					int itemID = item.itemID;
					ItemManager.Instance.itemData.PurchaseItem(itemID,item.amount);
				}
			}
			cartList.Init();
			cartWindow.RemoveAll();
			break;
			
		case 2: //儲值流程
			DataManager.Instance.player.AddGold(1000);
			break;
		default:
			break;
		}
		fsm.SendEvent("ConfirmPurchase");
	}
	
	public void CancelPurchase()
	{
		fsm.SendEvent("CancelPurchase");
	}
	
	#endregion
}
