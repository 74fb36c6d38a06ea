/*
 * Writes maxfallspeed into the owner's EnemyController movement.maxFallSpeed, once on entry or
 * every frame when everyFrame is set; ResetMaxFallSpeed later puts 20 back.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Move")]
	public class SetMaxFallSpeed:FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject target;
		public float maxfallspeed;
		public bool everyFrame;
		public override void Reset()
		{
			// After Reset the value is 0 until one is set in the editor.
			maxfallspeed=0f;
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
			
			EnemyController ec=target.GetComponent<EnemyController>();
			ec.movement.maxFallSpeed=maxfallspeed;
		}
	}
}
