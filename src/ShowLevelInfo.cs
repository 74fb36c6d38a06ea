/*
 * PlayMaker action that puts a localization key on the LevelName object held by the level info
 * window's state machine. It then sends that machine ShowLevelName and finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class ShowLevelInfo : FsmStateAction {

    public FsmString levelNameKey;

	public override void OnEnter ()
	{
        GameObject levelName = GameMain.Instance.UI.LevelInfoWindow.FsmVariables.GetFsmGameObject("LevelName").Value;
        levelName.GetComponent<UILocalize>().key = levelNameKey.Value;
        GameMain.Instance.UI.LevelInfoWindow.SendEvent("ShowLevelName");     
        
		Finish();
	}
}
