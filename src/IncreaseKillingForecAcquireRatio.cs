/*
 * Adds the item's first value over 100 to the owning hero's additionalKillingforce. Which hero
 * gets it depends on player, for example 20 adds 0.2. OnDisable subtracts the stored ratio from
 * that same hero.
 */
using UnityEngine;

public class IncreaseKillingForecAcquireRatio : TrinketEffact {

	public float additionalRatio = 1f;

	public override void OnEnable(){
		if(isCreated){
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			// A player value other than Hun or Shang changes nothing here or on disable.
			if(player == CurPlayer.Hun){
				DataManager.Instance.player.hunData.playerEquipdata.additionalKillingforce += additionalRatio;
			}
			else if(player == CurPlayer.Shang){
				DataManager.Instance.player.shangData.playerEquipdata.additionalKillingforce += additionalRatio;
			}
		}
	}

	void Update () {
		
	}
	
	void OnDisable () {
		if(player == CurPlayer.Hun){
			DataManager.Instance.player.hunData.playerEquipdata.additionalKillingforce -= additionalRatio;
		}
		else if(player == CurPlayer.Shang){
			DataManager.Instance.player.shangData.playerEquipdata.additionalKillingforce-= additionalRatio;
		}
	}
}
