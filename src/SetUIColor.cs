/*
 * PlayMaker action that sets the color of the owner's UIWidget, or with includeChild, of every
 * UIWidget in the owner and its children. The color is applied on entry, or as the state exits
 * when onExit is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class SetUIColor : FsmStateAction
{
	
	public FsmOwnerDefault selfObject;
	public FsmColor toColor;
	public bool onExit;
	public FsmBool includeChild;
	
	
	
	public override void OnEnter()
	{
		if (!this.onExit)
		{
			this.DoSetColorValue();
		}
		Finish();
	}
	
	private void DoSetColorValue()
	{
		GameObject owner = base.Fsm.GetOwnerDefaultTarget (selfObject);
		if (includeChild.Value) {
			// GetComponentsInChildren also returns the owner's own widget.
			UIWidget[] widget = owner.GetComponentsInChildren<UIWidget> ();
			foreach (UIWidget wid in widget) {
				wid.color = toColor.Value;
			}	
		}else{
			owner.GetComponent<UIWidget> ().color = this.toColor.Value;
		}
	}

	
	public override void OnExit()
	{
		if (onExit) {
			this.DoSetColorValue ();
		}
	}
}
