/*
 * PlayMaker action that asks EffectManager to start a radial blur for the owner, over time toward
 * amountTo. It finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Camera)]
public class SetCameraRadialBlur : FsmStateAction {
    public FsmFloat time;
    public FsmFloat amountTo;

    public override void OnEnter () {
        EffectManager.Instance.StartPlayerRadialBlur(Owner,time.Value, amountTo.Value);
        Finish();
    }
}
