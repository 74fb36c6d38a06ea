/*
 * Trinket that adds the item's percentage, as a fraction, to the player's additionalAttackRatio
 * while enabled and subtracts the same stored fraction on disable.
 */
using UnityEngine;

public class IncreaseAttackRatio : TrinketEffact
{
	public float additionalAttackRatio = 0.5f;

	public override void OnEnable()
	{
		// The value is read before the isCreated check, so it is refreshed on every enable.
		// Example: 50 becomes 0.5.
		additionalAttackRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
		if (isCreated)
		{
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.hunData.playerEquipdata.additionalAttackRatio += additionalAttackRatio;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.shangData.playerEquipdata.additionalAttackRatio += additionalAttackRatio;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		if (player == CurPlayer.Hun)
		{
			DataManager.Instance.player.hunData.playerEquipdata.additionalAttackRatio -= additionalAttackRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.shangData.playerEquipdata.additionalAttackRatio -= additionalAttackRatio;
		}
	}
}
