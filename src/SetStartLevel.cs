/*
 * PlayMaker action that, on state entry, logs a message, passes startLevel and a second argument
 * of 0 to SaveDataManager.SetStartTowerTop, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

	[ActionCategory(ActionCategory.Action)]
	public class SetStartLevel : FsmStateAction
	{
		public FsmInt startLevel;
		
		public override void Reset()
		{
			startLevel = new FsmInt(0);
		}

		public override void OnEnter()
		{
			// Code that runs on entering the state.
			Debug.Log("Set Level");
			SaveDataManager.Instance.SetStartTowerTop(startLevel.Value, 0);
			Finish();
		}
	}
