/*
 * Forwards direct and turn to the owner's EnemyController ApplyMove, once on entry or every frame
 * when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
	public class Move : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public int direct;
		public bool turn;
		public bool everyFrame;
		

		public override void Reset()
		{
			// Reset restores direct to 1; turn is not touched here, so it keeps whatever value it
			// already held.
			direct=1;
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
			target.GetComponent<EnemyController>().ApplyMove(direct,turn);
		}
	}
}
