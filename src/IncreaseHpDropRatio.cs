/*
 * Trinket that adds the item's percentage, as a fraction, to the player status's extraHpPrecentage
 * while enabled and subtracts it on disable.
 */
using UnityEngine;

public class IncreaseHpDropRatio : TrinketEffact
{
	public float additionalRatio;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// Example: 25 becomes 0.25. OnDisable looks up the controller again, so the player
			// object has to still exist then.
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.extraHpPrecentage += additionalRatio;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.extraHpPrecentage += additionalRatio;
			}
		}
	}

	private void OnDisable()
	{
		if (player == CurPlayer.Hun)
		{
			DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.extraHpPrecentage -= additionalRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.extraHpPrecentage -= additionalRatio;
		}
	}
}
