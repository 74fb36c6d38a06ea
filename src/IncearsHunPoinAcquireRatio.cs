/*
 * Trinket that adds the item's percentage, as a fraction, to the player's additionalHunPoint
 * equipment bonus while enabled and subtracts it on disable.
 */
using UnityEngine;

public class IncearsHunPoinAcquireRatio : TrinketEffact
{
	public float additionalRatio = 0.3f;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// Example: an item number of 30 becomes 0.3, and OnDisable removes this stored value.
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.hunData.playerEquipdata.additionalHunPoint += additionalRatio;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.shangData.playerEquipdata.additionalHunPoint += additionalRatio;
			}
		}
	}

	private void OnDisable()
	{
		if (player == CurPlayer.Hun)
		{
			DataManager.Instance.player.hunData.playerEquipdata.additionalHunPoint -= additionalRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.shangData.playerEquipdata.additionalHunPoint -= additionalRatio;
		}
	}
}
