/*
 * Asks EffectManager to start a camera shake lasting time at position pos when the state is
 * entered, then finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

	[ActionCategory("TelvoRioCamera")]
	[HutongGames.PlayMaker.Tooltip("SetFocusObject")]
	public class CameraShake : FsmStateAction
	{
		public FsmFloat time;//震动的时间
		public FsmVector3 pos;//震动的位置
		
		public override void OnEnter()
		{
			EffectManager.Instance.StartCameraShake(time.Value,pos.Value);
			Finish();
		}
	}
