/*
 * Calls MoveBack on the owner's EnemyController once on entry. The action does not call Finish and
 * OnUpdate does nothing, so it stays active with no further effect until the state is left.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class MoveBack : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;

		public override void Reset()
		{
		}
		public override void OnEnter()
		{
			DoAction();
		}
		public override void OnExit()
		{
		
		}
		public override void OnUpdate()
		{
		}
		private void DoAction()
		{	
			target=Fsm.GetOwnerDefaultTarget(gameObject);
			if(target==null)
				return;
			
			target.GetComponent<EnemyController>().MoveBack();
		}
	}
}
