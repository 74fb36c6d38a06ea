/*
 * Snaps the owner straight back to its FlyingEnemyController's centerPosition on entry and
 * finishes in the same frame, with no movement over time.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class BackToFlyStartPos : FsmStateAction {
	
	[RequiredField]
	public FsmOwnerDefault gameObject;
	
	
	
	public override void OnEnter() {
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
		go.transform.position=go.GetComponent<FlyingEnemyController>().centerPosition;
		
		Finish();
	}
}
