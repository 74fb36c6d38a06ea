/*
 * Shows a hit number by writing num into the label, choosing a font by damage type and playing a
 * clip.
 */
using UnityEngine;

public class DamageNum : MonoBehaviour {
	
	public UILabel font;
	public GameObject comboNormal;
	public GameObject comboCritical;
	public GameObject comboNHeal;
	
	public void ShowNum(int num, Damage.DamageType type) {
		font.text = num.ToString();
		if (type == Damage.DamageType.Normal) {
			font.font = comboNormal.GetComponent<UIFont>();
			GetComponent<Animation>().Play("damagenum");
		}
		else if (type == Damage.DamageType.Critical) {	
			font.font = comboCritical.GetComponent<UIFont>();
			GetComponent<Animation>().Play("damagenum_crit");
		}
		else if (type == Damage.DamageType.Heal) {
			font.font = comboNHeal.GetComponent<UIFont>();
			GetComponent<Animation>().Play("damagenum");
		}
		else  {
			font.font = comboNormal.GetComponent<UIFont>();
			GetComponent<Animation>().Play("damagenum");
		}
		
		
	}
	
}
