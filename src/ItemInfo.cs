/*
 * Fills an item detail panel of NGUI labels and sprites from a selected UIItem, with UpdateInfo as
 * the entry point. UpdateInfo first resets items that are not on the white list in ItemManager. It
 * then writes the name, description, info text, level badge and icon. Outside battle it also sets
 * the buy/upgrade button, the price with its currency icon, the material count and the next-level
 * text. The call order matters: SetItemUpgradePoint can hide levelUp after SetlevelUp showed it,
 * and SetItemDesc_nextLevel can hide itemInfo after SetItemInfo showed it. DisableAllElements and
 * the background methods hide or show the panel as a whole.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemInfo
{
	public UILabel itemName;

	public UILabel itemDesc;

	public UILabel itemDesc_nextLevel;
	
	public UILabel itemDesc_nextLevel_0;
	
	public UILabel itemDesc_nextLevel_1;

	public UILabel itemInfo;
	
	public UILabel itemInfo_HaventBought;

	public UISprite itemLevel;

	public UISprite coin;
	
	public GameObject soulPoint;

	public UISprite item;

	public UISprite itemBack;

	public UISprite levelUp;

	public UILabel itemUpgradePoint;

	public UISprite back1;

	public UISprite back2;
	
	//for level up
	public UILabel mask;
	public UISprite mask_icon;
	
	//for ordinal item
	public UILabel full;
	public UILabel cantBuy;
	
	public void SetItemName(UIItem selectedItemButton)
	{
		if(!this.itemName.enabled)
		{
			this.itemName.enabled = true;
		}
		
		this.itemName.text = selectedItemButton.GetName();
	}
	
	public void SetItemDesc(UIItem selectedItemButton)
	{
		if(!this.itemDesc.enabled)
		{
			this.itemDesc.enabled = true;
		}
		
		this.itemDesc.text = selectedItemButton.GetDescription();
	}
	
	/// <summary>
	/// A NextLevelPoint() of -1 hides every next-level label. Otherwise level 0 or 3 shows the _0
	/// variant and swaps itemInfo for itemInfo_HaventBought, while other levels show the _1
	/// variant. For example, level 2 enables itemDesc_nextLevel_1 and leaves itemInfo as
	/// SetItemInfo set it.
	/// </summary>
	public void SetItemDesc_nextLevel(UIItem selectedItemButton)
	{
		if (selectedItemButton.NextLevelPoint() == -1)
		{
			this.itemDesc_nextLevel.enabled = false;
			this.itemDesc_nextLevel_1.enabled = false;
			this.itemDesc_nextLevel_0.enabled = false;
			this.itemInfo_HaventBought.enabled = false;
		}
		else
		{
			if(selectedItemButton.GetLevel() == 0 || selectedItemButton.GetLevel() == 3)
			{
				this.itemDesc_nextLevel_1.enabled = false;
				this.itemDesc_nextLevel_0.enabled = true;
				// Hiding itemInfo here overrides SetItemInfo, which UpdateInfo calls earlier;
				// calling SetItemInfo after this would show both info labels at once.
				this.itemInfo.enabled = false;
				this.itemInfo_HaventBought.enabled = true;
			}
			else
			{
				this.itemDesc_nextLevel_1.enabled = true;
				this.itemDesc_nextLevel_0.enabled = false;
				this.itemInfo_HaventBought.enabled = false;
			}

			if (!this.itemDesc_nextLevel.enabled)
			{
				this.itemDesc_nextLevel.enabled = true;
			}

	
			this.itemDesc_nextLevel.text = selectedItemButton.GetFunction_NextLevel();
		}
	}
	public void SetItemInfo(UIItem selectedItemButton)
	{
		if(!this.itemInfo.enabled)
		{
			this.itemInfo.enabled = true;
		}
		
		this.itemInfo.text = selectedItemButton.GetInfomation();
	}

	
	/// <summary>
	/// Maps levels 0 to 3 onto the sprites lv0 to lv3, and any other level keeps the previous
	/// sprite name. Every non-equipment item ends with lvnone whatever its level.
	/// </summary>
	public void SetLevel(UIItem selectedItemButton)
	{
		if (!this.itemLevel.enabled)
		{
			this.itemLevel.enabled = true;
		}
		
		if(selectedItemButton.GetLevel() == 0)
		{
			this.itemLevel.spriteName = "lv0";
		}
		else if(selectedItemButton.GetLevel() == 1)
		{
			this.itemLevel.spriteName = "lv1";
		}
		else if(selectedItemButton.GetLevel() == 2)
		{
			this.itemLevel.spriteName = "lv2";
		}
		else if(selectedItemButton.GetLevel() == 3)
		{
			this.itemLevel.spriteName = "lv3";
		}
		
		if(!selectedItemButton.IsEquipment())
		{
			this.itemLevel.spriteName = "lvnone";
		}
		
		// MakePixelPerfect resizes the sprite to its atlas size, which is needed because the
		// sprite name may just have changed.
		this.itemLevel.MakePixelPerfect();
	}

	/// <summary>
	/// item and itemBack are enabled together, but only when item was hidden, as after
	/// DisableAllElements.
	/// </summary>
	public void SetItem(UIItem selectedItemButton)
	{
		if (!this.item.enabled)
		{
			this.item.enabled = true;
			this.itemBack.enabled = true;
		}

		// Locked items show askx in place of their image; an unlocked item with an empty image
		// name falls back to ITEM_001x.
		if (!selectedItemButton.IsLocked())
		{
			this.item.spriteName = selectedItemButton.GetImage();
			if (this.item.spriteName == string.Empty)
			{
				this.item.spriteName = "ITEM_001x";
			}
		} 
		else 
		{
			this.item.spriteName = "askx";
		}

		this.item.MakePixelPerfect();
	}

	/// <summary>
	/// Colours the button red when the price is above the player's balance in the item's currency,
	/// or when the held count of item 28 + level is below NextUpgradeItem(). It then picks the
	/// sprite and click message. Example: at level 1 the count of item 29 is compared, and at level
	/// 3 or above the count stays 0.
	/// </summary>
	public void SetlevelUp(UIItem selectedItemButton)
	{
		int haveback = 0;
		if (selectedItemButton.GetLevel () < 3) 
		{
			haveback = ItemManager.Instance.GetItemInfo(28 + selectedItemButton.GetLevel ()).count;
		}

		// Currencies other than coin and hunpoint leave the colour as it was.
		if(selectedItemButton.GetCurrency() == Item.Currency.coin)
		{
			if (selectedItemButton.GetMoney () > DataManager.Instance.player.money || 
			    haveback < selectedItemButton.NextUpgradeItem()) 
			{
				levelUp.color = GlobalSystemData.RED_COLOR;
			}
			else
			{
				levelUp.color = GlobalSystemData.WHITE_COLOR;
			}
		}
		else if(selectedItemButton.GetCurrency() == Item.Currency.hunpoint)
		{
			if (selectedItemButton.GetMoney () > DataManager.Instance.player.GetPoint () || 
			    haveback < selectedItemButton.NextUpgradeItem()) 
			{
				levelUp.color = GlobalSystemData.RED_COLOR;
			}
			else
			{
				levelUp.color = GlobalSystemData.WHITE_COLOR;
			}
		}
		
		// The UIButtonMessage functionName decides which message the button sends on click. Locked
		// items get BuyItem, and unlocked equipment below level 3 gets UpgradeItem.
		if (selectedItemButton.IsLocked()) 
		{
			this.levelUp.enabled = true;
			this.levelUp.spriteName = GlobalSystemData.GetSpriteName("buy");
			this.levelUp.gameObject.GetComponent<UIButtonMessage>().functionName = "BuyItem";
		} 
		else 
		{
			// At level 3 the button is hidden, but its sprite and message keep their previous
			// values.
			if(selectedItemButton.GetLevel() == 3)
			{
				this.levelUp.enabled = false;	
			}
			else
			{
				this.levelUp.spriteName = GlobalSystemData.GetSpriteName("upgrade");
				this.levelUp.gameObject.GetComponent<UIButtonMessage>().functionName = "UpgradeItem";
				this.levelUp.enabled = true;
			}
			
			// Unlocked non-equipment always gets the buy sprite and message, overriding the
			// upgrade setup above; at level 3 it still stays hidden.
			if (!selectedItemButton.IsEquipment())
			{
				this.levelUp.spriteName = GlobalSystemData.GetSpriteName("buy");
				this.levelUp.gameObject.GetComponent<UIButtonMessage>().functionName = "BuyItem";
			}
		}
	}

	/// <summary>
	/// Compares the player's coin or hunpoint balance with _money: a balance strictly below it
	/// turns itemUpgradePoint red, and an equal or larger one turns it white. Coin items show the
	/// coin sprite and hide the soulPoint tree, while hunpoint items do the reverse. Any other
	/// currency changes nothing.
	/// </summary>
	public void checkHunOrMoney(UIItem selectedItemButton ,int _money)
	{
		if (selectedItemButton.GetCurrency () == Item.Currency.coin) 
		{
			if (DataManager.Instance.player.GetMoney () < _money) 
			{
				this.itemUpgradePoint.color = GlobalSystemData.RED_COLOR;
			} else {
				this.itemUpgradePoint.color = GlobalSystemData.WHITE_COLOR;
			}

			this.coin.enabled = true;
			GlobalSystemData.SetActiveRecursively(soulPoint, false);
		} 
		else if (selectedItemButton.GetCurrency () == Item.Currency.hunpoint) 
		{
			if (DataManager.Instance.player.GetPoint () < _money) 
			{
				this.itemUpgradePoint.color = GlobalSystemData.RED_COLOR;
			} else {
				this.itemUpgradePoint.color = GlobalSystemData.WHITE_COLOR;
			}

			this.coin.enabled = false;
			GlobalSystemData.SetActive(soulPoint, true);
		}
	}
	/// <summary>
	/// Writes the price text first, then picks which of the price, material count (mask), full and
	/// cantBuy widgets show. Locked items show GetMoney(), unlocked equipment shows
	/// NextLevelPoint(), and other unlocked items show GetValue().
	/// </summary>
	public void SetItemUpgradePoint(UIItem selectedItemButton)
	{
		if (!this.itemUpgradePoint.enabled)
		{
			this.itemUpgradePoint.enabled = true;
		}
		
		if (selectedItemButton.IsLocked())
		{
			this.itemUpgradePoint.text = selectedItemButton.GetMoney().ToString();
			checkHunOrMoney(selectedItemButton ,selectedItemButton.GetMoney());
		}
		else 
		{
			//for upgrade level
			if(selectedItemButton.IsEquipment ())
			{
				this.itemUpgradePoint.text = selectedItemButton.NextLevelPoint().ToString();
				checkHunOrMoney(selectedItemButton ,selectedItemButton.NextLevelPoint());
			}
			else
			{
				//for ordinal item
				this.itemUpgradePoint.text = selectedItemButton.GetValue().ToString();
				checkHunOrMoney(selectedItemButton ,selectedItemButton.GetValue());
			}
		}
		
		
		//for NORMAL ITEM
		if(selectedItemButton.GetLevel() == 3)
		{
			// Level 3 is checked before every other case and shows only full, hiding the price
			// even for a locked item.
			this.mask_icon.enabled = false;
			this.mask.enabled = false;
			this.coin.enabled = false;
			GlobalSystemData.SetActiveRecursively(soulPoint, false);
			this.itemUpgradePoint.enabled = false;
			this.full.enabled = true;
			this.cantBuy.enabled = false;
		}
		else if( !selectedItemButton.IsEquipment())
		{
			this.cantBuy.enabled = false;
			if(selectedItemButton.IsLocked() || selectedItemButton.IsLocked() && selectedItemButton.IsMerchandise())
			{
				this.mask.enabled = true;
				this.mask_icon.enabled = false;
				// mask.text is cleared before ShowBuyItem because that method appends to it;
				// without this the count would repeat on every update.
				this.mask.text = "";
				this.full.enabled = false;
				
				// When NextUpgradeItem() is 0, the count widgets are hidden instead of showing
				// held/0.
				if (selectedItemButton.NextUpgradeItem () == 0) 
				{
					this.mask.enabled = false;
					this.mask_icon.enabled = false;
				} 
				else 
				{
					ShowBuyItem(selectedItemButton);
				}
				
				this.itemUpgradePoint.enabled = true;
			}
			else if(!selectedItemButton.IsOnlyOne() && selectedItemButton.CanBuy())
			{
				// This branch is for unlocked non-equipment that is not IsOnlyOne and CanBuy, and
				// it shows the price the same way as a locked item.
				this.full.enabled = false;
				this.mask.text = "";
				
				if (selectedItemButton.NextUpgradeItem () == 0) 
				{
					this.mask.enabled = false;
					this.mask_icon.enabled = false;
				} 
				else 
				{
					ShowBuyItem(selectedItemButton);
				}
				
				this.itemUpgradePoint.enabled = true;
			}
			else
			{
				// Every other non-equipment item gets the cantBuy state, which also hides the
				// levelUp button that SetlevelUp may have shown.
				this.levelUp.enabled = false;
				this.mask_icon.enabled = false;
				this.mask.enabled = false;
				this.coin.enabled = false;
				GlobalSystemData.SetActiveRecursively(soulPoint, false);
				this.itemUpgradePoint.enabled = false;
				this.full.enabled = false;
				this.cantBuy.enabled = true;
			}
		}
		//for EQUIPMENT ITEM
		else if( !selectedItemButton.IsMerchandise() && selectedItemButton.IsLocked())
		{
			// Locked equipment that is not merchandise gets the same cantBuy state.
			this.levelUp.enabled = false;
			this.mask_icon.enabled = false;
			this.mask.enabled = false;
			this.coin.enabled = false;
			GlobalSystemData.SetActiveRecursively(soulPoint, false);
			this.itemUpgradePoint.enabled = false;
			this.full.enabled = false;
			this.cantBuy.enabled = true;
		}
		else if(selectedItemButton.IsEquipment() && selectedItemButton.GetLevel() != 3)
		{
			this.mask.enabled = true;
			this.mask_icon.enabled = false;
			this.mask.text = "";
			this.full.enabled = false;
			ShowBuyItem(selectedItemButton);

			this.itemUpgradePoint.enabled = true;
			this.cantBuy.enabled = false;
		}
	}

	/// <summary>
	/// Appends held/needed to mask.text, comparing the held count of item 28 + level with
	/// NextUpgradeItem(), and names the icon from the same ID. The text turns red when held is
	/// below needed. Example: at level 2 with 3 held and 5 needed, the icon is ITEM_030 and the
	/// text reads 3/5 in red.
	/// </summary>
	public void ShowBuyItem(UIItem selectedItemButton)
	{
		int haveback = selectedItemButton.GetLevel ();

		this.mask_icon.enabled = true;
		this.mask.enabled = true;
		this.mask_icon.spriteName = "ITEM_0" + ( 28 + haveback );
		this.mask.text += (ItemManager.Instance.GetItemInfo(28 + haveback).count + "/" +
		    	selectedItemButton.NextUpgradeItem());

		if (ItemManager.Instance.GetItemInfo(28 + haveback).count < selectedItemButton.NextUpgradeItem ()) 
		{
			this.mask.color = GlobalSystemData.RED_COLOR;
		} else 
		{
			this.mask.color = GlobalSystemData.WHITE_COLOR;
		}
	}
	/// <summary>
	/// Items not on the white list are reset in ItemManager to locked, level 0 and unequipped
	/// before any Set method runs.
	/// </summary>
	public void UpdateInfo(UIItem selectedItemButton, bool inBattle)
	{
		if (!GlobalSystemData.IsWhiteListItem(selectedItemButton.itemID))
		{
			ItemManager.Instance.GetItemInfo(selectedItemButton.itemID).isLocked = true;
			ItemManager.Instance.GetItemInfo(selectedItemButton.itemID).itemLevel = 0;
			ItemManager.Instance.GetItemInfo(selectedItemButton.itemID).equipState = Item.EquipmentState.None;
		}

		
		SetItemName(selectedItemButton);
		SetItemDesc(selectedItemButton);
		SetItemInfo(selectedItemButton);
		
		SetLevel(selectedItemButton);
		SetItem(selectedItemButton);
		
		// In battle only the read-only fields are refreshed; the button, price and next-level
		// widgets keep what they last showed.
		if(!inBattle)
		{
			SetlevelUp(selectedItemButton);
			SetItemUpgradePoint(selectedItemButton);
			SetItemDesc_nextLevel(selectedItemButton);
		}
	}
	
	/// <summary>
	/// Widgets guarded by null checks may be left unassigned. soulPoint, mask and mask_icon are
	/// hidden only when itemUpgradePoint is assigned.
	/// </summary>
	public void DisableAllElements()
	{
		this.itemName.enabled = false;
		this.itemDesc.enabled = false;
		if(this.itemDesc_nextLevel !=null) this.itemDesc_nextLevel.enabled = false;
		if(this.itemDesc_nextLevel_1 != null) this.itemDesc_nextLevel_1.enabled = false;
		if(this.itemDesc_nextLevel_0 != null) this.itemDesc_nextLevel_0.enabled = false;
		if(this.itemInfo_HaventBought != null) this.itemInfo_HaventBought.enabled = false;
		this.itemInfo.enabled = false;
		this.itemLevel.enabled = false;
		if(this.coin !=null) this.coin.enabled = false;
		if(this.levelUp !=null) this.levelUp.enabled = false;
		this.itemBack.enabled = false;
		if(this.itemUpgradePoint != null)
		{
			GlobalSystemData.SetActiveRecursively(soulPoint, false);
			this.itemUpgradePoint.enabled = false;
			this.mask.enabled = false;
			this.mask_icon.enabled = false;
		}
		this.item.enabled = false;
	}
	
	public void DisableBackground()
	{
		this.back1.enabled = false;
		this.back2.enabled = false;
	}
	
	/// <summary>
	/// The backgrounds are enabled only when both back1 and back2 are assigned.
	/// </summary>
	public void EnableBackground()
	{
		if(this.back1 != null && this.back2 != null)
		{
			this.back1.enabled = true;
			this.back2.enabled = true;
		}
	}
}
