/*
 * An ultimate arrow that stops on touching the player, the ground or a wall. It disables its
 * collider and attack, starts its hide timer, reports the hit to its father's YinlingAI and spawns
 * destroyEffect at aurapoint, just in front of the struck object.
 */
using UnityEngine;

public class YinlingUltimateShot : YinlingArrow
{
	public GameObject destroyEffect;

	public GameObject aurapoint;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" || other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2")
		{
			gameObject.GetComponent<BoxCollider>().enabled = false;
			GlobalSystemData.SetActiveRecursively(attack, false);
			this.vSpeed = 0;
			this.hSpeed = 0;
			this.rotation = 0;

			timer = 0; 
			startHidden = true;

			// The attack's father must carry a YinlingAI for UltimateHit to be reached.
			attack.GetComponent<AttackProperty>().father.GetComponent<YinlingAI>().UltimateHit();


			GameObject go = (GameObject)Instantiate(destroyEffect,
			                                        new Vector3(aurapoint.transform.position.x, aurapoint.transform.position.y, (other.gameObject.transform.position.z - 0.1f)), new Quaternion());

		}

	}

}
