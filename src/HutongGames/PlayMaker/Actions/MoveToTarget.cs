/*
 * Moves unit toward target each frame in x and y only. Once they are within one unit on each axis,
 * it finishes and fires finishEvent when one is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
    public class MoveToTarget: FsmStateAction
    {
        [RequiredField]
        public GameObject unit;
        public GameObject target;
        public float speed;
        public FsmEvent finishEvent;

       
        public override void OnEnter()
        {
        }

        public override void OnUpdate()
        {
            // Lerp covers the fraction deltaTime*speed of the remaining gap, so steps shrink as
            // the unit nears: speed 6 at 0.02 s per frame covers 12% of the gap each frame.
            Vector3 pos = Vector3.Lerp(unit.transform.position, target.transform.position, Time.deltaTime * speed);
            unit.transform.position = new Vector3(pos.x,pos.y, unit.transform.position.z);
            
            // The arrival test is a box, not a circle: both |dx| and |dy| must be under 1.
            if (Mathf.Abs(target.transform.position.x - unit.transform.position.x) < 1)
            {
                if (Mathf.Abs(target.transform.position.y - unit.transform.position.y) < 1)
                {
                    Finish();
                    if (finishEvent != null)
                    {
                        Fsm.Event(finishEvent);
                    }
                }
            }
        }

        public override void OnExit()
        {
        }
    }
}
