using UnityEngine;

/// <summary>
/// Adds to reduceFireDamage, which DamageOverTime treats as a percentage. Item 20 adds 0.2 here,
/// which that formula reads as 0.2%.
/// </summary>
public class IncreaseFireResistance : TrinketEffact
{
	public float additionalRatio;

	public override void OnEnable()
	{
		if (isCreated)
		{
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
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
