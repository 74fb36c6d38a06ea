/*
 * A PlayMaker action that sets a bool variable to true when the owner's EnemyController is
 * moveable and on the ground, and the FSM named LogicFSM on the same object is not already in its
 * "ground run" state. It runs once on entering and finishes, or repeats through OnUpdate every
 * frame when everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitCanRun : FsmStateAction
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

            EnemyController enemy = target.GetComponent<EnemyController>();

            PlayMakerFSM lFsm = null;
            // Scans every PlayMakerFSM on the target. If several are named LogicFSM, the last one
            // wins.
            foreach (PlayMakerFSM fsm in target.GetComponents<PlayMakerFSM>())
            {
                if (fsm.FsmName == "LogicFSM")
                {
                    lFsm = fsm;
                }
            }


            // Example: moveable true, space "ground" and active state "ground stand" give true.
            // The same unit already in "ground run" gives false.
            if ((enemy.moveable) && enemy.space.Equals("ground") && lFsm.ActiveStateName != "ground run")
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
