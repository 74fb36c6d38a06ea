/*
 * Calls MakeStay on the owner's EnemyController, once on entry or again every frame when
 * everyFrame is set; a missing owner is skipped.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
	public class MakeGroundStay : FsmStateAction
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
			// The controller is not null-checked, so the owner is expected to carry an
			// EnemyController.
			target.GetComponent<EnemyController>().MakeStay();
		}
	}
}
