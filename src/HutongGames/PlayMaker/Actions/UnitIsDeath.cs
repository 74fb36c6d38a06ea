/*
 * A PlayMaker action that stores in a bool variable whether the owner's Enemy component has no hit
 * points left. It evaluates once and finishes, or evaluates every frame through OnUpdate when
 * everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitIsDeath : FsmStateAction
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
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
                return;

            // Reads the Enemy component, not EnemyController as the sibling unit checks do.
            Enemy enemy = target.GetComponent<Enemy>();

            // Zero and any negative value both count as dead. For example, curHp 0 or -5 stores
            // true, and curHp 1 stores false.
            if (enemy.curHp <= 0)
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
