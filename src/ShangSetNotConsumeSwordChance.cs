/*
 * Turns on doNotConsumeSword and adds the item's first value over 100 to NOT_CONSUME_CHANCE.
 * Disabling turns the flag off and removes the chance, if the sword group still exists.
 */
using UnityEngine;

public class ShangSetNotConsumeSwordChance : TrinketEffact {
	
	public float notConsumeChance = 0.7f;
	public float setBack = 1;
	ShangSwordGroup	go;
	
	public override void OnEnable(){
		if(isCreated){
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
			notConsumeChance = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			go.doNotConsumeSword = true;
			go.NOT_CONSUME_CHANCE += notConsumeChance;
		}
	}
	
	void OnDisable () {
		if(!go == false){
			go.doNotConsumeSword = false;
			go.NOT_CONSUME_CHANCE -= notConsumeChance;
		}
	}
}
