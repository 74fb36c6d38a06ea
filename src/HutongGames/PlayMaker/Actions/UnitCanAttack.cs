/*
 * A PlayMaker action that writes to a bool variable whether the owner's EnemyController is
 * attackable and on the ground. OnEnter evaluates once and finishes unless everyFrame is set, in
 * which case OnUpdate evaluates again every frame while the state is active.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitCanAttack : FsmStateAction
	{

		[RequiredField]
		public FsmOwnerDefault gameObject;
        private GameObject target;

        
        
        public bool everyFrame;

        [UIHint(UIHint.Variable)]
        public FsmBool storeResult;
        public override void Reset()
		{
            target = null;
            storeResult = null;
            everyFrame = false;

        }

		// Code that runs on entering the state.
		public override void OnEnter()
		{
			DoAction();


			if (!everyFrame)
			{
				Finish();
			}
		}

		// Code that runs when exiting the state.
		public override void OnExit()
		{

		}

		// Code that runs every frame.
		public override void OnUpdate()
		{
            DoAction();
		}

        void DoAction()
        {
            // The target is resolved again on every evaluation. If it resolves to null, the method
            // returns and storeResult keeps its previous value.
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
                return;

            EnemyController enemy = target.GetComponent<EnemyController>();

            // space must equal the exact string "ground". Any other value gives false even when
            // atkable is true.
            if ((enemy.atkable) && enemy.space.Equals("ground"))
            {
                storeResult.Value = true;
            }
            else
            {
                storeResult.Value = false;
            }
        }

        }
}
