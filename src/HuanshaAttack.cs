/*
 * Toggles attack hitboxes from sprite animation events. All boxes start inactive, and each event's
 * intParameter indexes the attackBox entry to enable or disable.
 */
using UnityEngine;

public class HuanshaAttack : MonoBehaviour 
{
		public GameObject[] attackBox;
		void Start ()
		{
				foreach (GameObject box in attackBox)
						GlobalSystemData.SetActive (box, false);
		}

		public void StartAttack (EasyMotion2D.SpriteAnimationEvent evt)
		{
				GlobalSystemData.SetActive (attackBox [evt.intParameter], true);
		}

		public void EndAttack (EasyMotion2D.SpriteAnimationEvent evt)
		{
				GlobalSystemData.SetActive (attackBox [evt.intParameter], false);
		}
}
