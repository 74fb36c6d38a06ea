/*
 * Fires one shot through the owner's EnemyAI Shooter or, lacking an EnemyAI, its InteractObject
 * Shooter, after delay seconds, then finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotArrowDelay : FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public float delay;

        private float timer;

        public override void Reset()
        {
            timer = 0;
            target = null;
        }
        public override void OnEnter()
        {
            // The timer restarts on each entry, so re-entering the state waits the full delay
            // again.
            timer = 0;
            // Delays under 0.001 s fire on entry instead of waiting for the first update.
            if (delay < 0.001f)
            {
                DoAction();
                Finish();
            }
        }

        public override void OnUpdate()
        {
            timer += Time.deltaTime;
            // The shot fires on the first update where the summed time passes delay: with a delay
            // of 0.05 and 0.02 s frames, timer reaches 0.06 on the third update.
            if (timer > delay)
            {
                DoAction();
                Finish();
            }
        }

        private void DoAction()
        {
            target = Fsm.GetOwnerDefaultTarget(gameObject);
            if (target == null)
            {
                return;
            }

            // The lookup order is the same as in ShotArrow: InteractObject is only tried when
            // there is no EnemyAI.
            EnemyAI enemy = target.GetComponent<EnemyAI>();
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
                if (io is Shooter)
                {
                    ((Shooter)io).Shoot();
                }

            }
        }
    }
}
