/*
 * PlayMaker action that shows or hides each state-machine object under the TutorialWindow
 * hierarchy, then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class ActiveTutorial : FsmStateAction {

	public FsmBool active;

	public override void OnEnter ()
	{
		// GameObject.Find only returns an active object with this name.
		GameObject window = GameObject.Find ("TutorialWindow");
		// The list includes the window itself if it holds a PlayMakerFSM.
		foreach(PlayMakerFSM fsm in window.GetComponentsInChildren<PlayMakerFSM>())
		{
			GlobalSystemData.SetActiveRecursively(fsm.gameObject, active.Value);
		}
		
        Finish();
	}
}
