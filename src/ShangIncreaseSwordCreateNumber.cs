using UnityEngine;

/// <summary>
/// Makes Shang create numberOfSwordsEveryTime swords at once and adds the item's first value over
/// 100 to NEXT_SWORD_CHANCE. On disable the count is set to setBack rather than to whatever it was
/// before, and the chance is taken off again.
/// </summary>
public class ShangIncreaseSwordCreateNumber : TrinketEffact {
	
	public int	numberOfSwordsEveryTime = 2;
	public int	setBack = 1;
	public float chance;
	ShangSwordGroup	go;
	
	public override void OnEnable(){
		if(isCreated){
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
			chance = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			go.NUMBER_OF_SWORDS_EVERYTIME = numberOfSwordsEveryTime;
			go.NEXT_SWORD_CHANCE += chance;
		}
	}
	
	void Update () {
		
	}
	
	void OnDisable () {
		if(!go == false){
			go.NUMBER_OF_SWORDS_EVERYTIME = setBack;
			go.NEXT_SWORD_CHANCE -= chance;
		}
	}
}
