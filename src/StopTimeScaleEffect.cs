/*
 * PlayMaker action that ends EffectManager's time scale effect, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Physics2D)]
public class StopTimeScaleEffect : FsmStateAction {
	public override void OnEnter()
	{
		EffectManager.Instance.EndTimeScale();
		Finish();
	}
}
