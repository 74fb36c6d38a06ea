/*
 * Makes the owner fire a scattering shot when its ArcherScrollingAI component is also a Shooter.
 * The shot is made once on entry; since OnUpdate is empty, everyFrame only stops the action from
 * finishing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ScatteringShot : FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public bool everyFrame;

        public override void Reset()
        {
            target = null;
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
        }

        private void DoAction()
        {
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            // The bool cast uses Unity's object test, so a missing or destroyed component skips
            // the shot.
            if ((bool)target.GetComponent<ArcherScrollingAI>())
            {
                ArcherScrollingAI enemy = target.GetComponent<ArcherScrollingAI>();
                // The call needs both conditions: an ArcherScrollingAI that is not a Shooter is
                // left alone.
                if (enemy is Shooter)
                {
                    enemy.ScatteringShot();
                }
            }
        }
    }
}
