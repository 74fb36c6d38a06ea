using UnityEngine;

/// <summary>
/// While enabled, keeps the owner's HP at 1. It saves the current HP first, pushes HP back down to
/// 1 in every frame where it rises above 1, and restores the saved value on disable.
/// </summary>
public class SetHp : TrinketEffact {
	public int hp = 1;
	private int  saveHp;
	
	public override void OnEnable(){
		if(isCreated){
			hp = (int)ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			saveHp = DataManager.Instance.player.GetCurHP(player);
			DataManager.Instance.player.SetHp(1, player);
		}
	}
	
	void Update () {
		if(DataManager.Instance.player.GetCurHP(player) > 1){
			DataManager.Instance.player.SetHp(1, player);
		}
	}

	void OnDisable () {
		DataManager.Instance.player.SetHp(saveHp, player);
	}

}
