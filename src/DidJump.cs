/*
 * On entry, tells the owner's ScrollingController, if it has one, that a jump happened, then
 * finishes; an owner without that component is left untouched.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class DidJump : FsmStateAction {
	
	public FsmOwnerDefault gameObject;

	private GameObject self;

	
	public override void OnEnter() {
		
		DoAction();
		
		Finish();
	}
	

	
	private void DoAction() {
		self=Fsm.GetOwnerDefaultTarget(gameObject);
		
		if(self==null)
		{
			Finish();
			return;
		}
		
		if (self.GetComponent<ScrollingController>())
		{
			self.GetComponent<ScrollingController>().DidJump();
		}
	}
}
