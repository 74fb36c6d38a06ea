/*
 * PlayMaker action that switches this state machine to Stand when the player is grounded,
 * otherwise to Fall.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Physics2D)]
public class StandOrFall : FsmStateAction
{
	public override void OnEnter()
	{
		if(DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().moveHelper.isGround){
			Fsm.SetState("Stand");
		}else{
			Fsm.SetState("Fall");
		}
        Finish();
	}
}
