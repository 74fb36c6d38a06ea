/*
 * Only player attacks kill it; touching the player or terrain never makes it explode.
 */
using UnityEngine;

public class FlyingBug : FloatEnemy {

	protected override void OnTriggerEnter(Collider other) 
	{
	
		if(other.tag == "playerattack" &&
			!dead)
		{
			dead = true;
			
			DisableAttack();
		
			logicFSM.SendEvent("Dead");	
		}
	} 
}
