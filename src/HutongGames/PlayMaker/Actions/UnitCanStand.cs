/*
 * A PlayMaker action that sets a bool variable to true when the owner's EnemyController is
 * moveable and on the ground, and the FSM named LogicFSM is not already in "ground stand". It
 * evaluates once on entering and finishes, unless everyFrame keeps it evaluating in OnUpdate each
 * frame.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
        [ActionCategory("AI Action - Unit")]
        public class UnitCanStand : FsmStateAction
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
            // Every PlayMakerFSM on the target is checked. When more than one is named LogicFSM,
            // the last match is used.
            foreach (PlayMakerFSM fsm in target.GetComponents<PlayMakerFSM>())
            {
                if (fsm.FsmName == "LogicFSM")
                {
                    lFsm = fsm;
                }
            }

            // Example: a moveable ground unit in "ground run" gives true. The same unit in "ground
            // stand" gives false, as does any unit whose space is not exactly "ground".
            if ((enemy.moveable) && enemy.space.Equals("ground") && lFsm.ActiveStateName != "ground stand")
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
