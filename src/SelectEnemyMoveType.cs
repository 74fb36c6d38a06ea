/*
 * On entry, sets the owner's EnemyScrollingController movement.moveType to the chosen moveType,
 * Flying by default, and finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory ((ActionCategory)34)]
public class SelectEnemyMoveType : FsmStateAction {
	
	[RequiredField]
	public FsmOwnerDefault gameObject;
	
	public EnemyScrollingController.MoveType moveType = EnemyScrollingController.MoveType.Flying;
	
	public override void OnEnter() {
		GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
		go.GetComponent<EnemyScrollingController>().movement.moveType = moveType;
		Finish();
	}
}
