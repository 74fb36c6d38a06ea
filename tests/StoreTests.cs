/*
 * Runs the equipment store window through its option menu: buying, equipping into a slot,
 * upgrading and unequipping, plus refusals for short money, short Hun points, item 4, a full
 * stack, and items 10 and 11 worn together. Results are checked on the player and the items. The
 * first two tests reload the autosave to see the changes kept, and the refusal test checks that
 * none was written.
 */
using UnityEngine;
using Xunit;

public class StoreTests : StoreTest
{
	[Fact]
	public void BuyingAndEquippingChargesAndTheAutosaveKeepsItAndBoughtPillsArrive()
	{
		It(28).count = 1;
		StoreWindow s = NewStore();
		Assert.Equal("ItemShowOver", s.fsm.ActiveStateName);

		Choose(s, 1, s.optionMenu.buttonPurchase);
		// Buying item 1 shows its next level as +5 and spends the one item 28, leaving money at
		// 14000 and item 1 unlocked at level 1.
		Assert.Equal("+5", s.itemInfo.itemDesc_nextLevel.text);
		Assert.Equal("Confirm", s.fsm.ActiveStateName);
		s.ConfirmPurchase();
		Assert.Equal(14000, P.money);
		Assert.Equal(0, It(28).count);
		Assert.False(It(1).isLocked);
		Assert.Equal(1, It(1).itemLevel);

		Choose(s, 1, s.optionMenu.buttonEquip);
		// Equip moves the FSM to SelectSlot; picking slot 0 then wears item 1 there and updates
		// that slot's icon and label.
		Assert.Equal("SelectSlot", s.fsm.ActiveStateName);
		Pick(s.itemButton[0].button);
		Assert.Equal(Item.EquipmentState.Hun, It(1).equipState);
		Assert.Equal(1, P.hunData.playerdata.playerEquipment[0]);
		Assert.Equal("ITEM_001", s.itemButton[0].item.spriteName);
		Assert.Equal("+5", s.itemButton[0].info.text);
		Assert.Empty(Debug.Errors);

		LoadAutosave();
		Assert.Equal(14000, P.money);
		Assert.Equal(1, It(1).itemLevel);
		Assert.Equal(Item.EquipmentState.Hun, It(1).equipState);
		Assert.Equal(1, P.hunData.playerdata.playerEquipment[0]);

		s = NewStore();
		for (int i = 0; i < 2; i++)
		{
			Choose(s, 27, s.optionMenu.buttonPurchase);
			s.ConfirmPurchase();
		}
		// Item 27 is bought twice at 2000 each: 14000 − 4000 = 10000.
		Assert.Equal(14000 - 2 * 2000, P.money);
		Assert.Equal(2, It(27).count);
		DieWindow die = Wire.Window<DieWindow>("DieWindow");
		die.gameObject.AddComponent<PlayMakerFSM>();
		die.ShowWindow();
		// Nirvana on a shown DieWindow uses one item 27, dropping the count from 2 to 1.
		die.Nirvana();
		Assert.Equal(1, It(27).count);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void UpgradingAndUnequippingChargeAndTheAutosaveKeepsIt()
	{
		It(1).UnlockItem();
		It(1).equipState = Item.EquipmentState.Hun;
		P.hunData.playerdata.playerEquipment[0] = 1;
		It(29).count = 3;
		StoreWindow s = NewStore();

		Choose(s, 1, s.optionMenu.buttonUpGrade);
		Assert.Equal("Confirm", s.fsm.ActiveStateName);
		// Upgrading item 1 from level 1 to 2 takes one of the three item 29 and leaves money at
		// 14500; the FSM's levelupSP then holds the window's levelupPS.
		s.ConfirmPurchase();
		Assert.Equal(14500, P.money);
		Assert.Equal(2, It(29).count);
		Assert.Equal(2, It(1).itemLevel);
		Assert.Same(s.levelupPS, s.fsm.FsmVariables.GetFsmGameObject("levelupSP").Value);

		Choose(s, 1, s.optionMenu.buttonUnequip);
		// Unequip returns straight to ItemShowOver and sets slot 0 to 0.
		Assert.Equal("ItemShowOver", s.fsm.ActiveStateName);
		Assert.Equal(Item.EquipmentState.None, It(1).equipState);
		Assert.Equal(0, P.hunData.playerdata.playerEquipment[0]);
		Assert.Empty(Debug.Errors);

		LoadAutosave();
		Assert.Equal(14500, P.money);
		Assert.Equal(2, It(1).itemLevel);
		Assert.Equal(Item.EquipmentState.None, It(1).equipState);
		Assert.Equal(0, P.hunData.playerdata.playerEquipment[0]);
	}

	[Fact]
	public void RefusesNoMaterialAShortPurseAnItemOffTheWhiteListAndAFullStack()
	{
		P.money = 2999;
		StoreWindow s = NewStore();

		Choose(s, 2, s.optionMenu.buttonPurchase);
		// At 2999 money item 2 is refused, and item 3 is refused even after one item 28 is given;
		// each refusal stays in OptionMenu, so Back is called.
		Assert.Equal("OptionMenu", s.fsm.ActiveStateName);
		s.Back();
		It(28).count = 1;
		Choose(s, 3, s.optionMenu.buttonPurchase);
		Assert.Equal("OptionMenu", s.fsm.ActiveStateName);
		s.Back();

		// Picking item 4, or item 27 at a stack of 99, stays in ItemShowOver without opening the
		// menu.
		Pick(Entry(s, 4));
		Assert.Equal("ItemShowOver", s.fsm.ActiveStateName);
		It(27).UnlockItem();
		It(27).count = 99;
		Pick(Entry(s, 27));
		Assert.Equal("ItemShowOver", s.fsm.ActiveStateName);

		Assert.Equal(2999, P.money);
		Assert.True(It(2).isLocked && It(3).isLocked);
		Assert.False(SaveDataManager.Instance.HasAutoSave());
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void Items10And11AreNeverWornTogether()
	{
		It(10).UnlockItem();
		It(11).UnlockItem();
		It(10).equipState = Item.EquipmentState.Hun;
		P.hunData.playerdata.playerEquipment[0] = 10;
		StoreWindow s = NewStore();

		Choose(s, 11, s.optionMenu.buttonEquip);
		// With item 10 in slot 0, Equip for item 11 stays in OptionMenu and changes nothing.
		Assert.Equal("OptionMenu", s.fsm.ActiveStateName);
		Assert.Equal(Item.EquipmentState.None, It(11).equipState);
		Assert.Equal(10, P.hunData.playerdata.playerEquipment[0]);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AHunItemIsPaidInHunPointsAndRefusedWhenThePointsFallShort()
	{
		It(28).count = 1;
		P.SetPoint(1199, CurPlayer.Hun);
		StoreWindow s = NewStore();
		Choose(s, 12, s.optionMenu.buttonPurchase);
		Assert.Equal("OptionMenu", s.fsm.ActiveStateName);
		s.Back();

		P.SetPoint(1500, CurPlayer.Hun);
		Choose(s, 12, s.optionMenu.buttonPurchase);
		s.ConfirmPurchase();
		// 1199 Hun points are refused; from 1500 the purchase leaves 300, a price of 1200 points,
		// and money is asserted at 15000.
		Assert.Equal(300, P.GetPoint(CurPlayer.Hun));
		Assert.Equal(15000, P.money);
		Assert.False(It(12).isLocked);
		Assert.Empty(Debug.Errors);
	}
}
