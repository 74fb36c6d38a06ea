/*
 * Flies the owner toward its FlyingEnemyController's centerPosition every frame, optionally
 * replacing that point with goal on entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class FlyToTarget : FsmStateAction {
	
	[RequiredField]
	public FsmOwnerDefault gameObject;

	public FsmVector3 goal;
	
	private GameObject target;


	public override void OnEnter() {
	
		target=Fsm.GetOwnerDefaultTarget(gameObject);
		if(!goal.IsNone)
		{
			target.GetComponent<FlyingEnemyController>().centerPosition = goal.Value;
		}
			
	}

	public override void OnUpdate()
	{
		// Movement stops once within 0.5 units, but the action does not finish, so it stays active
		// until the state is left.
		if(Vector3.Distance(target.gameObject.transform.position,target.GetComponent<FlyingEnemyController>().centerPosition)>0.5)
		{
			DoAction(); 
		}
	}
	
	private void DoAction() {
		if (target == null) {
			return;
		}
		FlyingEnemyController fec = target.GetComponent<FlyingEnemyController>();
		
		fec.FlyToTarget();
	}
}
