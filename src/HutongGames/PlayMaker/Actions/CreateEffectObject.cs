/*
 * Spawns a copy of the animObject prefab at the owner and turns it around when the owner's
 * EnemyController is moving left. It then marks the owner as father on every AttackProperty in the
 * copy, and parents the copy to the owner so the copy moves with it.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class CreateEffectObject:FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject self;

        public FsmGameObject animObject;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            DoAction();
        }

        public override void OnExit()
        {
        }

        public override void OnUpdate()
        {
        }

        private void DoAction()
        {
            self = Fsm.GetOwnerDefaultTarget(gameObject);
            if (self == null)
                return;
            EnemyController eController = self.GetComponent<EnemyController>();
            Quaternion q = new Quaternion();
            if (eController != null && eController.movement.direction.x < 0)
            {
                q = new Quaternion(0, -180, 0, 0);
            }
            // The copy keeps the owner's x and y but sits 0.1 units lower on z.
            GameObject obj = (GameObject)GameObject.Instantiate(animObject.Value, new Vector3(self.transform.position.x, self.transform.position.y, self.transform.position.z - 0.1f), q);
            AttackProperty[] props = obj.GetComponentsInChildren<AttackProperty>();
            foreach (AttackProperty p in props)
            {
                p.father = self;
            }
            // Parenting comes last, after the position and rotation were set in world space.
            obj.transform.parent = self.transform;
        }
    }
}
