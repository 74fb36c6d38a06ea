/*
 * Passes height to the owner's EnemyController ApplyMoveToAir, once on entry or every frame when
 * everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class MoveToAir : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public float height;
		public bool everyFrame;


		public override void Reset()
		{
			target=null;
			// After Reset, 0 is what reaches the controller unless a height is set in the editor.
			height=0f;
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
			target.GetComponent<EnemyController>().ApplyMoveToAir(height);
		}
	}
}
