/*
 * Shows a menu of item actions next to a selected UIItem. Each of the five fixed-layout Show
 * methods first activates optionMenu and places it 0.3 right and 0.1 up from the item's world
 * position. It then turns on only the buttons for that case and stacks them downward from local y
 * 0 in steps of a collider height. Finally it links the buttons with UIButtonKeys up/down
 * navigation and gives the top button default focus through GameMain's UI. ShowOptionMenu instead
 * chooses the buttons from the item's lock, level and equip state, and leaves button positions as
 * they are.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OptionMenu
{
	public GameObject optionMenu;

	public GameObject buttonPurchase;
	public UISprite backPurchase;

	public GameObject buttonUpGrade;
	public UISprite backUpGrade;

	public GameObject buttonEquip;
	public UISprite backEquip;

	public GameObject buttonUnequip;
	public UISprite backUnequip;

	public GameObject buttonExit;
	public UISprite backExit;
	
	/// <summary>
	/// Places Purchase above Exit: Purchase sits at y 0 with Exit one collider height lower, and
	/// pressing Down on Purchase moves to Exit.
	/// </summary>
	public void ShowPurchase(UIItem item)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y + 0.1f, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonPurchase, true);
		GlobalSystemData.SetActiveRecursively(buttonUpGrade, false);
		GlobalSystemData.SetActiveRecursively(buttonEquip, false);
		GlobalSystemData.SetActiveRecursively(buttonUnequip, false);
		GlobalSystemData.SetActiveRecursively(buttonExit, true);
		
		buttonPurchase.transform.localPosition = new Vector3(buttonPurchase.transform.localPosition.x, 0, buttonPurchase.transform.localPosition.z);
		// Example: with a Purchase collider height of 40, Exit is placed at local y -40.
		buttonExit.transform.localPosition = new Vector3(buttonExit.transform.localPosition.x, - buttonPurchase.GetComponent<BoxCollider>().size.y,  buttonUnequip.transform.localPosition.z);
		
		buttonPurchase.GetComponent<UIButtonKeys>().selectOnDown = buttonExit.GetComponent<UIButtonKeys>();
		buttonExit.GetComponent<UIButtonKeys>().selectOnUp = buttonPurchase.GetComponent<UIButtonKeys>();
		
		GameMain.Instance.UI.SetDefaultTarget(buttonPurchase);
	}

	/// <summary>
	/// Stacks three rows, Upgrade, Unequip and Exit, at y 0, -h and -2h, where h is the Upgrade
	/// collider height; with h = 40 they sit at 0, -40 and -80.
	/// </summary>
	public void ShowUpgradeUnequip(UIItem item)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y + 0.1f, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
		GlobalSystemData.SetActiveRecursively(buttonUpGrade, true);
		GlobalSystemData.SetActiveRecursively(buttonEquip, false);
		GlobalSystemData.SetActiveRecursively(buttonUnequip, true);
		GlobalSystemData.SetActiveRecursively(buttonExit, true);
		
		buttonUpGrade.transform.localPosition = new Vector3(buttonUpGrade.transform.localPosition.x, 0, buttonUpGrade.transform.localPosition.z);
		buttonUnequip.transform.localPosition = new Vector3(buttonUnequip.transform.localPosition.x, - buttonUpGrade.GetComponent<BoxCollider>().size.y,  buttonUnequip.transform.localPosition.z);
		buttonExit.transform.localPosition = new Vector3(buttonExit.transform.localPosition.x, - buttonUpGrade.GetComponent<BoxCollider>().size.y*2 , buttonUnequip.transform.localPosition.z);

		// A null selectOnUp gives the top row no Up target, and the chain then runs Upgrade to
		// Unequip to Exit and back up.
		buttonUpGrade.GetComponent<UIButtonKeys>().selectOnUp = null;
		buttonUpGrade.GetComponent<UIButtonKeys>().selectOnDown = buttonUnequip.GetComponent<UIButtonKeys>();
		buttonUnequip.GetComponent<UIButtonKeys>().selectOnUp = buttonUpGrade.GetComponent<UIButtonKeys>();
		buttonUnequip.GetComponent<UIButtonKeys>().selectOnDown = buttonExit.GetComponent<UIButtonKeys>();
		buttonExit.GetComponent<UIButtonKeys>().selectOnUp = buttonUnequip.GetComponent<UIButtonKeys>();
		
		GameMain.Instance.UI.SetDefaultTarget(buttonUpGrade);
	}

	/// <summary>
	/// Places Equip above Exit with the same two-row layout and links as ShowPurchase, and also
	/// clears the Up link on Equip.
	/// </summary>
	public void ShowEquip(UIItem item)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y + 0.1f, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
		GlobalSystemData.SetActiveRecursively(buttonUpGrade, false);
		GlobalSystemData.SetActiveRecursively(buttonEquip, true);
		GlobalSystemData.SetActiveRecursively(buttonUnequip, false);
		GlobalSystemData.SetActiveRecursively(buttonExit, true);
		
		buttonEquip.transform.localPosition = new Vector3(buttonEquip.transform.localPosition.x, 0, buttonEquip.transform.localPosition.z);
		buttonExit.transform.localPosition = new Vector3(buttonExit.transform.localPosition.x, - buttonEquip.GetComponent<BoxCollider>().size.y,  buttonUnequip.transform.localPosition.z);
		
		buttonEquip.GetComponent<UIButtonKeys>().selectOnUp = null;
		buttonEquip.GetComponent<UIButtonKeys>().selectOnDown = buttonExit.GetComponent<UIButtonKeys>();
		buttonExit.GetComponent<UIButtonKeys>().selectOnUp = buttonEquip.GetComponent<UIButtonKeys>();
		
		GameMain.Instance.UI.SetDefaultTarget(buttonEquip);
	}

	/// <summary>
	/// Places Unequip above Exit, laid out and linked the same way as ShowEquip.
	/// </summary>
	public void ShowUnequip(UIItem item)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y + 0.1f, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
		GlobalSystemData.SetActiveRecursively(buttonUpGrade, false);
		GlobalSystemData.SetActiveRecursively(buttonEquip, false);
		GlobalSystemData.SetActiveRecursively(buttonUnequip, true);
		GlobalSystemData.SetActiveRecursively(buttonExit, true);
		
		buttonUnequip.transform.localPosition = new Vector3(buttonUnequip.transform.localPosition.x, 0, buttonUnequip.transform.localPosition.z);
		buttonExit.transform.localPosition = new Vector3(buttonExit.transform.localPosition.x, - buttonUnequip.GetComponent<BoxCollider>().size.y,  buttonUnequip.transform.localPosition.z);
		
		buttonUnequip.GetComponent<UIButtonKeys>().selectOnUp = null;
		buttonUnequip.GetComponent<UIButtonKeys>().selectOnDown = buttonExit.GetComponent<UIButtonKeys>();
		buttonExit.GetComponent<UIButtonKeys>().selectOnUp = buttonUnequip.GetComponent<UIButtonKeys>();
		
		GameMain.Instance.UI.SetDefaultTarget(buttonUnequip);
	}

	/// <summary>
	/// Stacks three rows, Upgrade, Equip and Exit, and focuses Upgrade.
	/// </summary>
	public void ShowUpgradeEquip(UIItem item)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y + 0.1f, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
		GlobalSystemData.SetActiveRecursively(buttonUpGrade, true);
		GlobalSystemData.SetActiveRecursively(buttonEquip, true);
		GlobalSystemData.SetActiveRecursively(buttonUnequip, false);
		GlobalSystemData.SetActiveRecursively(buttonExit, true);

		// Upgrade takes Equip's local x and z before Equip moves, so both share one column. Equip
		// then drops one Upgrade collider height, and Exit drops two Equip collider heights.
		buttonUpGrade.transform.localPosition = new Vector3(buttonEquip.transform.localPosition.x, 0, buttonEquip.transform.localPosition.z);
		buttonEquip.transform.localPosition = new Vector3(buttonEquip.transform.localPosition.x, - buttonUpGrade.GetComponent<BoxCollider>().size.y,  buttonEquip.transform.localPosition.z);
		buttonExit.transform.localPosition = new Vector3(buttonExit.transform.localPosition.x, - buttonEquip.GetComponent<BoxCollider>().size.y*2,  buttonUnequip.transform.localPosition.z);
		
		buttonUpGrade.GetComponent<UIButtonKeys>().selectOnUp = null;
		buttonUpGrade.GetComponent<UIButtonKeys>().selectOnDown = buttonEquip.GetComponent<UIButtonKeys>();
		buttonEquip.GetComponent<UIButtonKeys>().selectOnUp = buttonUpGrade.GetComponent<UIButtonKeys>();
		// Exit's Up target is Equip. Equip's Down target is not set here, so it keeps whatever
		// link it had before.
		buttonExit.GetComponent<UIButtonKeys>().selectOnUp = buttonEquip.GetComponent<UIButtonKeys>();
		
		GameMain.Instance.UI.SetDefaultTarget(buttonUpGrade);
	}
	
	/// <summary>
	/// Exit is always shown. A locked item shows Purchase. An unlocked item below level 3 shows
	/// Upgrade plus either Unequip or Equip, depending on equip state. Level 3 or above shows only
	/// Unequip or Equip. The menu is placed at the item's exact height, without the 0.1 offset the
	/// other methods add.
	/// </summary>
	public void ShowOptionMenu(UIItem item, PlayMakerFSM fsm)
	{
		GlobalSystemData.SetActive(optionMenu, true);
		optionMenu.transform.position = new Vector3(item.gameObject.transform.position.x + 0.3f, item.gameObject.transform.position.y, optionMenu.transform.position.z);
		
		GlobalSystemData.SetActiveRecursively(buttonExit, true);
		
		// The lock check comes before the level check, so a locked item at any level shows
		// Purchase.
		if(item.IsLocked())
		{
			//purchase
			GlobalSystemData.SetActiveRecursively(buttonPurchase, true);
			GlobalSystemData.SetActiveRecursively(buttonUpGrade, false);
			GlobalSystemData.SetActiveRecursively(buttonEquip, false);
			
			// Purchase gets no Down target in this layout.
			buttonPurchase.GetComponent<UIButtonKeys>().selectOnDown = null;
			GameMain.Instance.UI.SetDefaultTarget(buttonPurchase);
		}
		else if(item.GetLevel() < 3)
		{
			//upgrade
			GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
			GlobalSystemData.SetActiveRecursively(buttonUpGrade, true);

			// Any equip state other than None counts as equipped here.
			if(item.GetEquipmentState() != Item.EquipmentState.None)
			{
				GlobalSystemData.SetActiveRecursively(buttonUnequip, true);
				buttonUpGrade.GetComponent<UIButtonKeys>().selectOnDown = buttonUnequip.GetComponent<UIButtonKeys>();
				buttonUpGrade.GetComponent<UIButtonKeys>().selectOnUp = null;
				
				buttonUnequip.GetComponent<UIButtonKeys>().selectOnUp = buttonUpGrade.GetComponent<UIButtonKeys>();
				GlobalSystemData.SetActiveRecursively(buttonEquip, false);
			}
			else
			{
				GlobalSystemData.SetActiveRecursively(buttonUnequip, false);
				GlobalSystemData.SetActiveRecursively(buttonEquip, true);
				
				buttonUpGrade.GetComponent<UIButtonKeys>().selectOnDown = buttonEquip.GetComponent<UIButtonKeys>();
				buttonUpGrade.GetComponent<UIButtonKeys>().selectOnUp = null;
				buttonEquip.GetComponent<UIButtonKeys>().selectOnUp = buttonUpGrade.GetComponent<UIButtonKeys>();
			}

			GameMain.Instance.UI.SetDefaultTarget(buttonUpGrade);
		}
		else
		{
			//max level selected
			GlobalSystemData.SetActiveRecursively(buttonPurchase, false);
			GlobalSystemData.SetActiveRecursively(buttonUpGrade, false);
			
			// At max level there is no Upgrade, so the single action button gets focus; only the
			// Equip case clears its Up link.
			if(item.GetEquipmentState() != Item.EquipmentState.None)
			{
				GlobalSystemData.SetActiveRecursively(buttonUnequip, true);
				GlobalSystemData.SetActiveRecursively(buttonEquip, false);
				GameMain.Instance.UI.SetDefaultTarget(buttonUnequip);
			}
			else
			{
				GlobalSystemData.SetActiveRecursively(buttonUnequip, false);
				buttonEquip.GetComponent<UIButtonKeys>().selectOnUp = null;
				GlobalSystemData.SetActiveRecursively(buttonEquip, true);
				GameMain.Instance.UI.SetDefaultTarget(buttonEquip);
			}
		}
	}
}
