/*
 * Trinket that adds the item's percentage, as a fraction, to the player's additionalMoney bonus
 * while enabled and removes the same stored fraction on disable.
 */
using UnityEngine;

public class IncreaseCoinAcquireRatio : TrinketEffact
{
	public float additionalRatio = 0.3f;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// Example: 30 becomes 0.3. Players other than Hun or Shang are left unchanged.
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.hunData.playerEquipdata.additionalMoney += additionalRatio;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.shangData.playerEquipdata.additionalMoney += additionalRatio;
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
			DataManager.Instance.player.hunData.playerEquipdata.additionalMoney -= additionalRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.shangData.playerEquipdata.additionalMoney -= additionalRatio;
		}
	}
}
