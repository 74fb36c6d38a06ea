/*
 * Writes the editor's phase number into the owner's EnemyAI.currentPhase on entry. When everyFrame
 * is set, it writes it again on every update so the value is reapplied each frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class SetEnemyPhase : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public int phase;

        public bool everyFrame;

        public override void Reset()
        {
            target = null;
            everyFrame = false;
        }
        public override void OnEnter()
        {
            DoAction();
            // Without everyFrame, the action finishes after one write and lets the state move on.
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
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            // A missing owner, or an owner without EnemyAI, leaves everything unchanged.
            if (target == null)
            {
                return;
            }

            EnemyAI enemy = target.GetComponent<EnemyAI>();
            if (enemy != null)
            {
                enemy.currentPhase = phase;
            }
        }
    }
}
