/*
 * Adds the item's first value, divided by 100, to Hun's hunHuanShaModifier once the effect is
 * created, for example 15 becomes 0.15, and removes the same amount on disable.
 */
using UnityEngine;

public class IncreaseHunHuanShaAttack : TrinketEffact {

	//Here we code the function of the item
	public float	increaseRatio;
	PlatformerController	go;

	public override void OnEnable(){
		if(isCreated){
			increaseRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			go = DataManager.Instance.player.GetHun().GetComponent<PlatformerController>();
			go.hunHuanShaModifier += increaseRatio;
		}
	}

	void Update () {
	
	}

	void OnDisable () {
		go.hunHuanShaModifier -= increaseRatio;
	}
}
