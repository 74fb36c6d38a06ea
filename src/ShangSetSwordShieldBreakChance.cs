using UnityEngine;

/// <summary>
/// Sets the sword group's BREAK_CHANCE to one minus the item's first value over 100, so 30 gives
/// 0.7. Disabling sets it to setBack, 1.
/// </summary>
public class ShangSetSwordShieldBreakChance : TrinketEffact {
	
	public float breakChance = 0.7f;
	public float setBack = 1f;
	ShangSwordGroup	go;
	
	public override void OnEnable(){
		if(isCreated){
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
			breakChance = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			go.BREAK_CHANCE = 1 - breakChance;
		}
	}
	
	void Update () {
		
	}
	
	void OnDisable () {
		if(!go == false){
			go.BREAK_CHANCE = setBack;
		}
	}
}
