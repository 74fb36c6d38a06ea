/*
 * Spawns a copy of the animObject prefab at the owner's position and turns it around when the
 * owner's EnemyController is moving left. It marks the owner as father on every AttackProperty,
 * parents the copy to the owner, and links the two exLayer components when both exist. The
 * finished copy is then stored in storeObject for later actions.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class CreateFollowObjectEX : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        private GameObject self;

        public FsmGameObject animObject;
        public FsmGameObject storeObject;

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
            GameObject obj = (GameObject)GameObject.Instantiate(animObject.Value, self.transform.position, q);
            AttackProperty[] props = obj.GetComponentsInChildren<AttackProperty>();
            foreach (AttackProperty p in props)
            {
                p.father = self;
            }
            obj.transform.parent = self.transform;
            // The exLayer link is made only when both the copy and the owner carry an exLayer
            // component.
            if (obj.GetComponent<exLayer>() != null &&
                self.GetComponent<exLayer>() != null)
            {
                obj.GetComponent<exLayer>().parent = self.GetComponent<exLayer>();
            }
            // This is written last, so the stored object is already rotated, parented and layered
            // when other actions read it; nothing is stored when the owner is missing.
            storeObject.Value = obj;
        }
    }
}
