/*
 * PlayMaker action that starts a one-second HOTween of the go UIPanel's clipRange to vec4. It
 * finishes without waiting for the tween.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Holoville.HOTween;

[ActionCategory(ActionCategory.Physics2D)]
[Tooltip("HOTweenTo")]
public class HOTweenTo : FsmStateAction
{
	public FsmGameObject go;
	public Vector4 vec4 = new Vector4(284.1f, -135.28f, 241.2f, 242.5f);
	public FsmString varName;

	public override void OnEnter()
	{
		HOTween.To(go.Value.GetComponent<UIPanel>(), 1, "clipRange", vec4 );
		Finish();
	}
}
