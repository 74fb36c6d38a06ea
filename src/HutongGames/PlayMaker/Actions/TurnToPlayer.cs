/*
 * Calls TurnToPlayer on the owner's EnemyController, once on entry or every frame when everyFrame
 * is set; a missing owner is skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class TurnToPlayer : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public bool everyFrame;

		public override void Reset()
		{
			target=null;
			everyFrame=false;
		}
		public override void OnEnter()
		{
			// Without everyFrame the action finishes right after this call and OnUpdate is never
			// reached.
			DoAction();
			if(!everyFrame)
			{
				Finish();
			}
		}
		public override void OnExit()
		{
		
		}
		public override void OnUpdate()
		{
			DoAction();
		}
		private void DoAction()
		{	
			target=Fsm.GetOwnerDefaultTarget(gameObject);
			if(target==null)
				return;

			target.GetComponent<EnemyController>().TurnToPlayer();
		}
	}
}
