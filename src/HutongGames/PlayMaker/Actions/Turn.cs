/*
 * Calls ApplyTurn with direct on the owner's EnemyController once on entry and finishes at once.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class Turn : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public int direct;
		public bool everyFrame;

		public override void Reset()
		{
			direct=1;
			target=null;
			everyFrame=false;
		}
		public override void OnEnter()
		{
			DoAction();
			// Finish runs whether or not everyFrame is set, and there is no OnUpdate, so the turn
			// is applied only once per entry.
			Finish();
			
		}
		public override void OnExit()
		{
		
		}
		private void DoAction()
		{	
			target=Fsm.GetOwnerDefaultTarget(gameObject);
			if(target==null)
				return;

			target.GetComponent<EnemyController>().ApplyTurn(direct);

		}
	}
}
