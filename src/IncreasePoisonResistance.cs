using UnityEngine;

/// <summary>
/// Adds poison damage reduction to the owning hero's status while enabled, in percent: a value of
/// 20 takes 20% off.
/// </summary>
public class IncreasePoisonResistance : TrinketEffact {
	public float additionalRatio;

	public override void OnEnable(){
		if(isCreated){
			additionalRatio = ItemManager.Instance.itemData.EffectiveNumberOne(itemID);
			if(player == CurPlayer.Hun){
				DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.reducePoisonDamage += additionalRatio;
			}
			else if(player == CurPlayer.Shang){
				DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.reducePoisonDamage += additionalRatio;
			}
		}
	}

	void OnDisable () {
		// Removes the same ratio from the same hero's status that OnEnable raised, keeping the
		// total balanced.
		if(player == CurPlayer.Hun){
			DataManager.Instance.player.GetHun().GetComponent<PlatformerController>().hunStatus.reducePoisonDamage -= additionalRatio;
		}
		else if(player == CurPlayer.Shang){
			DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().shangStatus.reducePoisonDamage -= additionalRatio;
		}
	}
}
