/*
 * Trinket that adds the item's percentage, as a fraction, to Hun's combo quality bonus while
 * enabled and removes it on disable.
 */
using UnityEngine;


public class IncreaseHunComboQuality : TrinketEffact
{
	public float increaseRatio;

	public override void OnEnable()
	{
		if (isCreated)
		{
			increaseRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100;
			GameMain.Instance.UI.comboQuality.additionalHunQuality += increaseRatio;
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		GameMain.Instance.UI.comboQuality.additionalHunQuality -= increaseRatio;
	}
}
