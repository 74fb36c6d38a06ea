using UnityEngine;

/// <summary>
/// Raises hunHuanShaModifier by the item value as a percentage on the current player object.
/// </summary>
public class IncreaseHunShaAttack : TrinketEffact {

	public float	IncreaseAttackRatio;
	PlatformerController	go;
	
	public override void OnEnable(){
		if(isCreated){
			IncreaseAttackRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID) / 100f;
			// Caches the controller so OnDisable undoes the change on the same object it was
			// applied to.
			go = DataManager.Instance.player.playerObject.GetComponent<PlatformerController>();
			go.hunHuanShaModifier += IncreaseAttackRatio;
		}
	}
	
	void Update () {
		
	}
	
	void OnDisable () {
		go.hunHuanShaModifier -= IncreaseAttackRatio;
	}
}
