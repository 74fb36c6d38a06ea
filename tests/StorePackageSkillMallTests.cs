/*
 * Drives the package, skill and mall windows with picks and direct handler calls on scenes built
 * by StoreTest, then checks player data, item states and FSM states. The package test swaps an
 * equipped slot and reloads the autosave. The skill test finds learning refused. The mall tests
 * top up and buy a cart, and refuse a cart the gold can't cover.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class StorePackageTests : StoreTest
{
	[Fact]
	public void SwappingASlotWearsTheNewItemAndTheAutosaveKeepsIt()
	{
		It(1).UnlockItem();
		It(2).UnlockItem();
		It(1).equipState = Item.EquipmentState.Hun;
		P.hunData.playerdata.playerEquipment[0] = 1;
		PackageWindow w = NewPackage();
		// Only the item screen FSM gets a transition here, Choose on Confirm to Confirming, which
		// the second pick must reach.
		States(w.itemScreenFsm, "Choose", "Confirm", "Confirming");
		FsmVariables v = w.itemScreenFsm.FsmVariables;
		GameObject slot = w.playerItemList.item[0];
		GameObject two = w.packageItemList.item.Find(go => go.GetComponent<UIItem>().itemID == 2);
		Pick(slot);
		Assert.Equal("Change", w.equipmentInfo.text);
		// windowID is set to 2 between the picks; the pick of item 2 then shows Equip rather than
		// Change.
		v.GetFsmInt("windowID").Value = 2;
		Pick(two);
		Assert.Equal("Equip", w.equipmentInfo.text);
		Assert.Equal("Confirming", w.itemScreenFsm.ActiveStateName);

		// Both picked objects go into the FSM's selection variables before ConfirmChange is called
		// directly.
		v.GetFsmGameObject("lastLeftSelectedObject").Value = slot;
		v.GetFsmGameObject("lastRightSelectedObject").Value = two;
		w.ConfirmChange();
		Assert.Equal(2, P.hunData.playerdata.playerEquipment[0]);
		Assert.Equal(2, slot.GetComponent<UIItem>().itemID);
		Assert.Equal(Item.EquipmentState.None, It(1).equipState);
		Assert.Equal(Item.EquipmentState.Hun, It(2).equipState);
		Assert.Equal("None", two.GetComponent<UIButtonMessage>().functionName);
		Assert.Empty(Debug.Errors);

		LoadAutosave();
		Assert.Equal(2, P.hunData.playerdata.playerEquipment[0]);
		Assert.Equal(Item.EquipmentState.None, It(1).equipState);
		Assert.Equal(Item.EquipmentState.Hun, It(2).equipState);
	}
}

public class StoreSkillTests : StoreTest
{
	[Fact]
	public void TheDemoRefusesLearningAndSpendsNothing()
	{
		P.SetPoint(1000);
		It(28).count = 5;
		SkillWindow w = NewSkills();
		GameObject entry = w.skillList.item[5];
		Assert.Equal(6, entry.GetComponent<UISkill>().skillID);

		Pick(entry);
		Assert.Same(entry, w.fsm.FsmVariables.GetFsmGameObject("learnSkill").Value);
		// The pick records the entry in learnSkill, but the FSM stays in SkillShowOver: the 1000
		// points, the five of item 28 and skill level 0 are untouched, and no autosave exists.
		Assert.Equal("SkillShowOver", w.fsm.ActiveStateName);
		Assert.Equal(1000, P.GetPoint());
		Assert.Equal(5, It(28).count);
		Assert.Equal(0, SkillManager.Instance.GetSkillInfo(6).skillLevel);
		Assert.False(SaveDataManager.Instance.HasAutoSave());
		Assert.Empty(Debug.Errors);
	}
}

public class StoreMallTests : StoreTest
{
	/// <summary>
	/// Selects a cart entry, runs a frame, then clicks its item_escape child rather than the entry
	/// itself.
	/// </summary>
	static void Remove(GameObject cartEntry)
	{
		UICamera.selectedObject = cartEntry;
		Engine.Frame();
		UICamera.Click(cartEntry.GetComponent<UIMall>().item_escape.gameObject);
	}

	[Fact]
	public void TopUpThenBuyingTheCartGrantsPointsAndItems()
	{
		MallWindow w = NewMall();
		w.Topup();
		w.ConfirmPurchase();
		Assert.Equal(1000, P.gold);

		// Store entries 0, 3 and 2 enter the cart in that order, so cart entry 2, from store entry
		// 2, is the one removed.
		foreach (int i in new[] { 0, 3, 2 }) Pick(w.storeList.item[i]);
		Assert.Equal(3, w.cartList.item.Count);
		Remove(w.cartList.item[2]);
		Assert.Equal(2, w.cartList.item.Count);
		w.Buy();
		Assert.Equal("Confirm", w.fsm.ActiveStateName);
		w.ConfirmPurchase();
		// The two remaining entries cost 1000 − 960 = 40 gold and grant 1000 Hun points and one
		// unlocked item 27.
		Assert.Equal(960, P.gold);
		Assert.Equal(1000, P.GetPoint(CurPlayer.Hun));
		Assert.Equal(1, It(27).count);
		Assert.False(It(27).isLocked);
		Assert.Empty(w.cartList.item);
		Assert.Empty(Debug.Errors);

		// The mall does not save; the next autosave holds what it granted.
		SaveDataManager.Instance.AutoSave();
		LoadAutosave();
		Assert.Equal(960, P.gold);
		Assert.Equal(1000, P.GetPoint(CurPlayer.Hun));
		Assert.Equal(1, It(27).count);
	}

	[Fact]
	public void RefusesACartDearerThanTheGoldAndAFullStackTakesNoMore()
	{
		It(27).UnlockItem();
		It(27).count = 99;
		// Store entry 3 costs 30 gold: with 29, Buy stays in ItemShowOver; with 30 the purchase
		// goes through and leaves 0.
		P.gold = 29;
		MallWindow w = NewMall();
		Pick(w.storeList.item[3]);
		w.Buy();
		Assert.Equal("ItemShowOver", w.fsm.ActiveStateName);

		P.gold = 30;
		w.Buy();
		w.ConfirmPurchase();
		Assert.Equal(0, P.gold);
		// The gold is spent, yet the stack stays at 99.
		Assert.Equal(99, It(27).count);
		Assert.Empty(Debug.Errors);
	}
}
