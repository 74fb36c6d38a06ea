/*
 * Resolves the owner-default target on entry and stores its EnemyScrolling component's enterSence
 * value, cast to int, in storeResult. If no target resolves, storeResult keeps its old value.
 * Finish is never called, so the action stays active until the state exits.
 */
using UnityEngine;
using HutongGames.PlayMaker;

	[ActionCategory(ActionCategory.GameLogic)]
    [HutongGames.PlayMaker.Tooltip("new get enterState")]
	public class GetEnterTypeScrolling: FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject self;
		[UIHint(UIHint.Variable)]
		public FsmInt storeResult;
		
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
		
		void DoAction()
		{
			self = Fsm.GetOwnerDefaultTarget(gameObject);
			if(self == null)
			{
				return;
			}
			storeResult.Value = (int)self.GetComponent<EnemyScrolling>().enterSence;
		}
	}
