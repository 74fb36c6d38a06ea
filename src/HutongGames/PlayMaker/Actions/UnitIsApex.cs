/*
 * A PlayMaker action that copies whether the owner's EnemyController movement has reached its apex
 * into a bool variable. It checks once on entering and finishes, or keeps checking in OnUpdate
 * each frame when everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitIsApex : FsmStateAction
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
            // Re-resolved on each call. A null target leaves storeResult unchanged.
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
                return;
            
            EnemyController enemy = target.GetComponent<EnemyController>();

            // Reads the reachedApex flag from the movement object each time it is called, so with
            // everyFrame the stored value follows that flag frame by frame.
            if (enemy.movement.reachedApex)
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
