/*
 * Sets GameMain's next scene ID from an integer value, refreshes its load-level info, then
 * finishes.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Playback)]
public class SetNextLoadLevelName : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmInt nextSceneName;
	
	public override void OnEnter() {
		GameMain.Instance.nextSceneID = nextSceneName.Value;
		GameMain.Instance.UpdateLoadLevelInfo();
		Finish();
	}
}
