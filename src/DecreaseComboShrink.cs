/*
 * Trinket that lowers its player's combo drop speed modifier by the item's percentage while
 * enabled and adds the same amount back on disable.
 */
using UnityEngine;

public class DecreaseComboShrink : TrinketEffact
{
	public float decreaseRatio = 0.1f;

	public override void OnEnable()
	{
		if (isCreated)
		{
			// Example: an item number of 10 gives 0.1. Any player value other than Shang goes to
			// the Hun modifier.
			decreaseRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			if (player == CurPlayer.Shang)
			{
				GameMain.Instance.UI.comboQuality.shangDropSpeedModifier -= decreaseRatio;
			}
			else
			{
				GameMain.Instance.UI.comboQuality.hunDropSpeedModifier -= decreaseRatio;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		if (player == CurPlayer.Shang)
		{
			GameMain.Instance.UI.comboQuality.shangDropSpeedModifier += decreaseRatio;
		}
		else
		{
			GameMain.Instance.UI.comboQuality.hunDropSpeedModifier += decreaseRatio;
		}
	}
}
