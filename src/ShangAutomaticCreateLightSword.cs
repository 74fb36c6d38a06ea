/*
 * Activates Shang's next light sword after each stretch of time set by the item's first value, for
 * example every 5 seconds. The timer only counts while no heavy sword exists and the sword group
 * is active.
 */
using UnityEngine;

public class ShangAutomaticCreateLightSword : TrinketEffact {
	public float timeSpan = 5;
	float	curTime;
	ShangSwordGroup	go;

	public override void OnEnable(){
		if(isCreated){
			timeSpan = ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			go = DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
		}
	}

	void Update () {
		if(go.numberOfHeavySword > 0){
			return;
		}
		if(!go == false && go.gameObject.activeInHierarchy){
			curTime += Time.deltaTime;
			// The timer restarts at 0, so any time beyond timeSpan is dropped.
			if(curTime > timeSpan){
				curTime = 0;
				go.ActiveNextLightSword();
			}
		}
	}
}
