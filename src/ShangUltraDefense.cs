/*
 * Turns on ultraDefense in Shang's sword group while enabled and turns it off on disable.
 */
using UnityEngine;

public class ShangUltraDefense : TrinketEffact {

	ShangSwordGroup	go;
	
	public override void OnEnable(){
		if(isCreated){
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
			go.ultraDefense = true;
		}
	}
	
	void Update () {
		
	}
	
	void OnDisable () {
		go.ultraDefense = false;
	}
}
