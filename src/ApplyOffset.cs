/*
 * Passes a vertical and a horizontal offset to the owner's FlyingEnemyController through DoAction,
 * which OnEnter and OnUpdate share; a missing owner is skipped quietly and a missing controller
 * logs an error.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class ApplyOffset : FsmStateAction {
	
	public FsmOwnerDefault gameObject;
	
	public FsmFloat vOffSet;
	
	public FsmFloat hOffSet;
	
	public bool everyFrame;
	
	public override void Reset() {
		vOffSet = 0;
		hOffSet = 0;
		everyFrame = false;
	}
	
	public override void OnEnter() {
		DoAction();
		// Without everyFrame the action finishes right after its single application, so OnUpdate
		// never runs.
		if (!everyFrame) {
			Finish();
		}
	}
	
	public override void OnExit() {
		
	}
	
	public override void OnUpdate() {
		DoAction();
	}
	
	private void DoAction() {
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
		if (go == null) {
			return;
		}
		FlyingEnemyController mec = go.GetComponent<FlyingEnemyController>();
		if (mec == null) {
			LogError("you should have a FlyingEnemyController to using ApplyOffset");
			return;
		}
		mec.ApplyOffset(vOffSet.Value,hOffSet.Value);
	}
}
