/*
 * A PlayMaker action that reports whether the owner's FSM named LogicFSM is currently in its
 * "ground stand" state, storing the answer in a bool variable. Unlike the other unit checks, it
 * reads no EnemyController values and depends only on that FSM's active state name. It runs once
 * and finishes, or every frame when everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitCanThink : FsmStateAction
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

            PlayMakerFSM lFsm = null;
            // Looks through all PlayMakerFSM components on the target. The last one named LogicFSM
            // is kept.
            foreach (PlayMakerFSM fsm in target.GetComponents<PlayMakerFSM>())
            {
                if (fsm.FsmName == "LogicFSM")
                {
                    lFsm = fsm;
                }
            }


            // The state name match is exact, so "ground run" or any other state gives false.
            if (lFsm.ActiveStateName == "ground stand")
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
