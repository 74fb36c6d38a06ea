/*
 * Stores the chosen FSM int into GameMain's shared townLevel and finishes, the reverse of
 * LoadTownLevel; a level left as None writes nothing.
 */
using UnityEngine;
using HutongGames.PlayMaker;



namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
    public class SetTownLevel : FsmStateAction
    {
        public FsmInt level;
        public override void Reset()
        {
            level = new FsmInt() { UseVariable = true };
        }
        public override void OnEnter()
        {
            
            if (!level.IsNone)
            {
                GameMain.Instance.townLevel = level.Value;
            }
            Finish();
        }
    }
}
