/*
 * PlayMaker action that sets a UILocalize key on entry, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory( ActionCategory.GUI)]
public class SetLocalize : FsmStateAction
{	
	public UILocalize label;
	public FsmString key;
	
	public override void OnEnter()
	{
		label.key = key.Value;
		Finish();
	}
	
}
