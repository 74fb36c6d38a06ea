/*
 * Passes typeIndex to SetType on the owner's EnemyAI when that component is also a Shooter;
 * anything else is left untouched.
 */
using UnityEngine;
using HutongGames.PlayMaker;


namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class SetShotType : FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject target;

        public int typeIndex;

        public override void Reset()
        {
            target = null;
            // Reset makes 1 the default type index for a newly added action.
            typeIndex = 1;
        }
        public override void OnEnter()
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
            // The null test comes first, so the cast only runs on a real Shooter.
            if (enemy != null && enemy is Shooter)
            {
                ((Shooter)enemy).SetType(typeIndex);
            }
        }
    }
}
