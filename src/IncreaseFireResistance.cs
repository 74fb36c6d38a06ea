/*
 * Trinket that raises the fire resistance on the Hun or Shang status object while enabled and
 * lowers it by the stored amount on disable.
 */
using UnityEngine;

/// <summary>
/// Adds the item's number to reduceFireDamage, which DamageOverTime treats as a percentage: 20
/// takes 20% off each burn tick.
/// </summary>
public class IncreaseFireResistance : TrinketEffact
{
	public float additionalRatio;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// The value is kept as a whole percentage and is not divided by 100 as in the ratio
			// trinkets.
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			if (player == CurPlayer.Hun)
			{
				DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.reduceFireDamage += additionalRatio;
			}
			else if (player == CurPlayer.Shang)
			{
				DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.reduceFireDamage += additionalRatio;
			}
		}
	}

	private void OnDisable()
	{
		// The controller is looked up again here, so the player object has to still exist when
		// this trinket is disabled.
		if (player == CurPlayer.Hun)
		{
			DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.reduceFireDamage -= additionalRatio;
		}
		else if (player == CurPlayer.Shang)
		{
			DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.reduceFireDamage -= additionalRatio;
		}
	}
}
