/*
 * Trinket that switches the player's appearance type to changeTo while enabled and restores the
 * stored type on disable. With ToAir, Shang's shangChangeIn attacks gain number sp_add. Hun
 * instead receives number killing force on each ChangePlayer event that leaves Hun current. With
 * Normal, the min and max power of that player's change-in attacks are multiplied by 1 +
 * number/100, and OnDisable divides that factor back out.
 */
using System;
using UnityEngine;

public class ChangeAttackType : TrinketEffact
{
	public AppearanceType changeTo;

	public float number;

	private PlatformerController go;

	private AppearanceType backToType;

	private float chang_sp;

	public override void OnEnable()
	{
		if (isCreated)
		{
			number = (float)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			go = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
			// The value to restore is read from the appearance type of this trinket's player.
			backToType = player == CurPlayer.Shang ? go.shangAppearanceType : go.hunAppearanceType;
			if (player == CurPlayer.Hun)
			{
				go.hunAppearanceType = changeTo;
			}
			else if (player == CurPlayer.Shang)
			{
				go.shangAppearanceType = changeTo;
			}

			if (changeTo == AppearanceType.ToAir)
			{
				if (player == CurPlayer.Hun)
				{
					// Hun's bonus is not applied here; IncreaseSP pays it out on each ChangePlayer
					// event.
					chang_sp = number;
				}
				else if (player == CurPlayer.Shang)
				{
					foreach (AttackProperty ap in go.shangChangeIn)
					{
						ap.sp_add += (int)number;
					}
				}
			}
			else if (changeTo == AppearanceType.Normal)
			{
				if (player == CurPlayer.Hun)
				{
					foreach (AttackProperty ap in go.hunChangeIn)
					{
						// Example: a number of 20 multiplies power by 1.2, so a maxPower of 50
						// becomes 60, and OnDisable divides by the same 1.2 to return it to 50.
						ap.maxPower *= (1+number/100);
						ap.minPower *= (1+number/100);
					}
				}
				else if (player == CurPlayer.Shang)
				{
					foreach (AttackProperty ap in go.shangChangeIn)
					{
						ap.maxPower *= (1+number/100);
						ap.minPower *= (1+number/100);
					}
				}
			}
		}
	}

	public override void Start()
	{
		base.Start();
		// The handler is registered in Start, so player switches before Start runs pay nothing.
		// OnDestroy unregisters it.
		EventManager.Instance.RegisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(IncreaseSP));
	}

	// Update is called once per frame
	private void Update()
	{
		
	}

	private void OnDisable()
	{
		if (player == CurPlayer.Hun)
		{
			go.hunAppearanceType = backToType;
		}
		else if (player == CurPlayer.Shang)
		{
			go.shangAppearanceType = backToType;
		}
		
		if (changeTo == AppearanceType.ToAir)
		{
			// For Hun, ToAir consists only of this field, so zeroing it makes later IncreaseSP
			// calls add 0.
			chang_sp = 0;
			if (player == CurPlayer.Shang)
			{
				foreach (AttackProperty ap in go.shangChangeIn)
				{
					ap.sp_add -= (int)number;
				}
			}
		}
		else if (changeTo == AppearanceType.Normal)
		{
			if (player == CurPlayer.Hun)
			{
				foreach (AttackProperty ap in go.hunChangeIn)
				{
					ap.maxPower = ap.maxPower / (1 + number / 100);
					ap.minPower = ap.minPower / (1 + number / 100);
				}
			}
			else if (player == CurPlayer.Shang)
			{
				foreach (AttackProperty ap in go.shangChangeIn)
				{
					ap.maxPower = ap.maxPower / (1 + number / 100);
					ap.minPower = ap.minPower / (1 + number / 100);
				}
			}
		}
	}

	private void OnDestroy()
	{
		EventManager.Instance.UnregisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(IncreaseSP));
	}

	void IncreaseSP(EventDefine eventName, object sender, System.EventArgs arg)
	{
		// Pays out only when the switch makes this trinket's player current, with chang_sp
		// truncated to an int.
		if (DataManager.Instance.player.curPlayer == player)
		{
			DataManager.Instance.player.ChangeKillingforce((int)chang_sp, player);
		}
	}
}
