/*
 * PlayMaker action that does nothing but finish as soon as it is entered.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class SwitchClipMode : FsmStateAction {
	public GameObject gameObject;
	public override void OnEnter ()
	{
		Finish();
	}
}
