/*
 * Sets the owner's EnemyController movement.maxFallSpeed back to 20, once on entry or every frame
 * when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class ResetMaxFallSpeed:FsmStateAction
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

			EnemyController ec = target.GetComponent<EnemyController>();
			// The value 20 is fixed here, so this restores whatever SetMaxFallSpeed wrote earlier.
			ec.movement.maxFallSpeed = 20f;
		}
		
	}
}
