/*
 * Trinket that enables Hun's double jump and adds the item's number to hunExtraHeight while
 * enabled. OnDisable turns double jump off and subtracts the same amount.
 */
using UnityEngine;

public class HunDoubleJump : TrinketEffact
{
	private PlatformerController go;

	public int increaseJump;

	public override void OnEnable()
	{
		if (isCreated)
		{
			increaseJump = (int)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			go = DataManager.Instance.player.GetHun().GetComponent<PlatformerController>();
			go.jump.doubleJumpHunEnabled = true;
			go.jump.hunExtraHeight += increaseJump;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		go.jump.doubleJumpHunEnabled = false;
		go.jump.hunExtraHeight -= increaseJump;
	}
}
