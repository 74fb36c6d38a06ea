/*
 * PlayMaker action that copies timeScale, set by a slider from 0 to 1, into GameMain's
 * globalTimeScale, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Physics2D)]
public class TimeScaleGlobal : FsmStateAction {

    [HasFloatSlider(0f, 1f)]
    [RequiredField]
    public FsmFloat timeScale;

	public override void OnEnter ()
	{
        GameMain.Instance.globalTimeScale = timeScale.Value;
        Finish();
	}
}
