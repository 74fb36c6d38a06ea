/*
 * PlayMaker action with no effect; it finishes as soon as its state is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Camera)]
public class SetCamera : FsmStateAction {

	public override void OnEnter ()
	{
        Finish();
	}
}
