/*
 * PlayMaker action that points a UIButtonMessage at a new function name on entry, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class SetButtonFunction : FsmStateAction {
	public UIButtonMessage button;
	public FsmString functionName;
	
	public override void OnEnter ()
	{
		button.functionName = functionName.Value;
		Finish();
	}
}
