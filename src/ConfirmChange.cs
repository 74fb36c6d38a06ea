/*
 * PlayMaker action that confirms the pending change on the target's PackageWindow, fires sendEvent
 * and finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class ConfirmChange : FsmStateAction {

	public FsmOwnerDefault go;
	public FsmEvent sendEvent;

	public override void OnEnter ()
	{
		GameObject package = Fsm.GetOwnerDefaultTarget(go);
		package.GetComponent<PackageWindow>().ConfirmChange();
		Fsm.Event(sendEvent);
		
		Finish();
	}
}
