/*
 * PlayMaker action that decides whether the owner object can hit the player and writes the answer
 * to storeResult. The check passes only when the player is strictly closer than distance and the
 * absolute CalAngle result is at most angle. It runs once on entry, or every frame while
 * everyFrame is set.
 */
using System;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("AI Action - Calculate")]
	public class PlayerCanBeAttack : FsmStateAction
	{
		/// <summary>
		/// The player is looked up each time the check runs, so a player spawned or respawned
		/// later is picked up.
		/// </summary>
		[RequiredField]
		public FsmOwnerDefault gameObject;
		private GameObject player;
		public FsmFloat distance;
		public FsmFloat angle;
		public bool everyFrame;

		[UIHint(UIHint.Variable)]
		public FsmBool storeResult;
		public override void Reset()
        {
			player = DataManager.Instance.player.playerObject;
            storeResult = null;
            everyFrame = false;
        }

        public override void OnEnter()
        {
            DoAction();
            if (!everyFrame)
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
        	player = DataManager.Instance.player.playerObject;
        	GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
        	// If either object is missing, storeResult keeps its previous value rather than being
        	// set to false.
        	if(go == null || player == null) return;
        	
        	float distanceToTarget = AIUtil.CalDistance(go, player);
        	float angleToTarget = AIUtil.CalAngle(go, player);
        	
        	// With distance 5 and angle 30, a player 4 away at -25 passes, but one exactly 5 away
        	// fails.
        	if(Mathf.Abs(angleToTarget) <= angle.Value && distanceToTarget < distance.Value)
        	{
        		storeResult.Value = true;
        	}else
        	{
        		storeResult.Value = false;
        	}

        }
	}
}
