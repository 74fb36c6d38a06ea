/*
 * On entry, sets the owner's local rotation by comparing its x with the player's, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class TurnToPlayer2 : FsmStateAction {

	public  FsmOwnerDefault owner;



	public override void OnEnter()
	{
		GameObject player = DataManager.Instance.player.playerObject;
		
		GameObject gameobject = Fsm.GetOwnerDefaultTarget(owner);

		// Only a player strictly to the right takes the first rotation; equal x falls to the
		// second.
		if (player.transform.position.x > gameobject.transform.position.x)
		{
			gameobject.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
		}
		else
		{
			gameobject.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
		}
		Finish();
	}
}
