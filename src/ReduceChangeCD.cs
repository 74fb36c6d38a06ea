/*
 * Lowers both heroes' change cooldowns by the item's first value cast to int, so 12.7 becomes 12,
 * and adds it back on disable.
 */
using UnityEngine;

public class ReduceChangeCD : TrinketEffact {

	PlatformerController	go;
	public int	reduceCD = 15;
	
	public override void OnEnable(){
		if(isCreated){
			reduceCD = (int)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			go = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
			go.changeCDHun -= reduceCD;
			go.changeCDShang -= reduceCD;
		}
	}

	void Update () {
		
	}
	
	void OnDisable () {
		go.changeCDHun += reduceCD;
		go.changeCDShang += reduceCD;
	}
}
