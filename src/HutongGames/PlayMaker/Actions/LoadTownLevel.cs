/*
 * Copies GameMain's shared townLevel into the FSM int variable picked for level and finishes; when
 * no variable is picked, level is None and nothing is copied.
 */
using UnityEngine;
using HutongGames.PlayMaker;



namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("AI Action - Move")]
    public class LoadTownLevel : FsmStateAction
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
                level.Value = GameMain.Instance.townLevel;
            }
            Finish();
        }
    }
}
