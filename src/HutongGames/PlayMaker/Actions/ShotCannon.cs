/*
 * Forwards direction, angle, speed, father and delay to CannonManager.ShotCannon on the owner, and
 * finishes in the same frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Attack")]
    public class ShotCannon : FsmStateAction
    {

        [RequiredField]
        public FsmOwnerDefault gameObject;
        public int direction;
        public FsmFloat angle;
        public float speed;
        public GameObject father;
        public float delay;

        public override void Reset()
        {
        }
        public override void OnEnter()
        {
            GameObject obj = Fsm.GetOwnerDefaultTarget(gameObject);
            // Both guards finish before returning, so the state does not stall on a missing owner
            // or cannon.
            if (obj == null)
            {
                Finish();
                return;
            }
            CannonManager cannon = obj.GetComponent<CannonManager>();
            if (cannon == null)
            {
                Finish();
                return;
            }
            // angle is read by value at entry, so a bound FSM variable's current value is the one
            // used.
            cannon.ShotCannon(direction, angle.Value, speed, father, delay);
            
            Finish();
        }
        public override void OnUpdate()
        {
        }
    }
}
