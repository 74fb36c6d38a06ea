/*
 * Raises Shang's sword group caps once created: the item's first value is added to the light sword
 * cap and the second to the heavy sword cap, each cast to int. On disable the same amounts are
 * taken off, but only if the group still exists.
 */
using UnityEngine;

public class ShangIncreaseMaxSword : TrinketEffact {

	public int	numberOfHeavySword = 2;
	public int	numberOfLightSword = 6;
	ShangSwordGroup	go;

	public override void OnEnable(){
		if(isCreated){
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
			numberOfLightSword = (int)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			numberOfHeavySword = (int)ItemManager.Instance.itemData.EffectiveNumberTwo(itemID);
			go.MAX_LIGHT_SWORDS += numberOfLightSword;
			go.MAX_HEAVY_SWORDS += numberOfHeavySword;
		}
	}

	void Update () {
	
	}
	
	void OnDisable () {
		if(!go == false){
			go.MAX_LIGHT_SWORDS -= numberOfLightSword;
			go.MAX_HEAVY_SWORDS -= numberOfHeavySword;
		}
	}
}
