/*
 * Trinket that raises the player's additional attack ratio in proportion to missing HP. The bonus
 * is recomputed every frame and capped by the item's second number. Only changes are written: the
 * previously applied lastRatio is removed and the new value added.
 */
using UnityEngine;

public class IncreaseAttackBaseOnLostHP : TrinketEffact
{
	private float lastRatio;

	public float increaseRatio = 0.1f;

	public float maxRatio = 0.5f;

	public override void OnEnable()
	{
		if (isCreated)
		{
			increaseRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			maxRatio = ItemManager.Instance.itemData.EffectiveNumberTwo(itemID) / 100;
		}
	}

	private void Update()
	{
		// Example: max HP 200, current HP 150, increaseRatio 0.01. Then 50/200 = 0.25, times 100
		// gives 25, times 0.01 gives 0.25, and the result is then capped at maxRatio.
		float num = (float)(DataManager.Instance.player.GetMAXHP(player) - DataManager.Instance.player.GetCurHP(player)) / (float)DataManager.Instance.player.GetMAXHP(player) * 100f * increaseRatio;
		if (num > maxRatio)
		{
			num = maxRatio;
		}
		// Skipping equal values avoids touching the shared ratio on frames where HP has not
		// changed.
		if (lastRatio != num)
		{
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.hunData.playerEquipdata.additionalAttackRatio -= lastRatio;
				DataManager.Instance.player.hunData.playerEquipdata.additionalAttackRatio += num;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.shangData.playerEquipdata.additionalAttackRatio -= lastRatio;
				DataManager.Instance.player.shangData.playerEquipdata.additionalAttackRatio += num;
			}
			lastRatio = num;
		}
	}

	/// <summary>
	/// lastRatio is zeroed here, so the first Update after re-enabling does not remove the old value
	/// again.
	/// </summary>
	private void OnDisable()
	{
		if (player == CurPlayer.Hun)
		{
			DataManager.Instance.player.hunData.playerEquipdata.additionalAttackRatio -= lastRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.shangData.playerEquipdata.additionalAttackRatio -= lastRatio;
		}
		lastRatio = 0f;
	}
}
