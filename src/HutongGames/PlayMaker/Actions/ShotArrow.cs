/*
 * Makes the owner shoot through whichever of its EnemyAI or InteractObject components is a
 * Shooter. It shoots once on entry, or every frame when everyFrame is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotArrow : FsmStateAction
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
            DoAction();
        }

        private void DoAction()
        {
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            EnemyAI enemy = target.GetComponent<EnemyAI>();
            // InteractObject is only tried when there is no EnemyAI, so an EnemyAI that is not a
            // Shooter ends the attempt without a shot.
            if (enemy != null)
            {
                if (enemy is Shooter)
                {
                    ((Shooter)enemy).Shoot();
                }
            }
            else
            {
                InteractObject io = target.GetComponent<InteractObject>();
                // The is test is false for a missing InteractObject, so no shot happens then.
                if (io is Shooter)
                {
                    ((Shooter)io).Shoot();
                }
                
            }
        }
    }
}
