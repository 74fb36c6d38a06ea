/*
 * On entry, copies the owner's FlyingEnemyController centerPosition into the center variable and
 * finishes, so later actions can read it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory (ActionCategory.Input)]
public class GetFlyingCenter : FsmStateAction {

	[RequiredField]
	public FsmOwnerDefault gameObject;

	public FsmVector3 center;





	public override void OnEnter()
	{
		GameObject self = Fsm.GetOwnerDefaultTarget(gameObject);

		center.Value=self.GetComponent<FlyingEnemyController>().centerPosition;

		Finish();
	}
}
