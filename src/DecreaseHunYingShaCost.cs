/*
 * Trinket that changes Hun's controller fields according to item level. Level 1 sets hunYinShaSp
 * to 0, level 2 also sets ghoststepMaxCountEX to -1, and level 3 also sets
 * ghoststep2CD.addCooldown to -2. OnDisable writes 1, 2 and 0 back for the same level instead of
 * values stored earlier.
 */
using UnityEngine;

public class DecreaseHunYingShaCost : TrinketEffact
{
	public float decreaseRatio;

	private PlatformerController go;

	public override void OnEnable()
	{
		if (isCreated)
		{
			go = DataManager.Instance.player.GetHun().GetComponent<PlatformerController>();
			if (ItemManager.Instance.itemData.GetLevel(itemID) == 1)
			{
				go.hunYinShaSp = 0;
			}
			if (ItemManager.Instance.itemData.GetLevel(itemID) == 2)
			{
				go.hunYinShaSp = 0;
				go.ghoststepMaxCountEX = -1;
			}
			if (ItemManager.Instance.itemData.GetLevel(itemID) == 3)
			{
				go.hunYinShaSp = 0;
				go.ghoststepMaxCountEX = -1;
				go.ghoststep2CD.addCooldown = -2f;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		// The level is read again here, so it has to match the level seen in OnEnable for the same
		// fields to be written back.
		if (ItemManager.Instance.itemData.GetLevel(itemID) == 1)
		{
			go.hunYinShaSp = 1;
		}
		if (ItemManager.Instance.itemData.GetLevel(itemID) == 2)
		{
			go.hunYinShaSp = 1;
			go.ghoststepMaxCountEX = 2;
		}
		if (ItemManager.Instance.itemData.GetLevel(itemID) == 3)
		{
			go.hunYinShaSp = 1;
			go.ghoststepMaxCountEX = 2;
			go.ghoststep2CD.addCooldown = 0f;
		}
	}
}
