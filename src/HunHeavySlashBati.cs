/*
 * Trinket that sets Hun's BaTi flags by item level: level 1 sets hunHeavyBaTi, level 2 adds
 * yushaBaTi, and level 3 adds shunshaBaTi. OnEnable stores the level so OnDisable clears the same
 * flags. Other levels change nothing.
 */
using UnityEngine;

public class HunHeavySlashBati : TrinketEffact
{
	private PlatformerController go;

	public int Level;

	public override void OnEnable()
	{
		if (isCreated)
		{
			go = DataManager.Instance.player.GetHun().GetComponent<PlatformerController>();
			Level = ItemManager.Instance.itemData.GetLevel(itemID);
			if (Level == 1)
			{
				go.hunHeavyBaTi = true;
			}
			else if (Level == 2)
			{
				go.hunHeavyBaTi = true;
				go.yushaBaTi = true;
			}
			else if (Level == 3)
			{
				go.hunHeavyBaTi = true;
				go.yushaBaTi = true;
				go.shunshaBaTi = true;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}

	private void OnDisable()
	{
		if (Level == 1)
		{
			go.hunHeavyBaTi = false;
		}
		else if (Level == 2)
		{
			go.hunHeavyBaTi = false;
			go.yushaBaTi = false;
		}
		else if (Level == 3)
		{
			go.hunHeavyBaTi = false;
			go.yushaBaTi = false;
			go.shunshaBaTi = false;
		}
	}
}
