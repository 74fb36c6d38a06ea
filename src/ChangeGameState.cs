/*
 * Sets GameMain's game state to the chosen value on entry. When the UI and its event window both
 * exist, it also shows or hides that window according to openEventUI.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory("TelvoRioCommon")]
	[HutongGames.PlayMaker.Tooltip ("change GameState")]
	public class ChangeGameState : FsmStateAction
	{
	
		public GameState gameState;
		public FsmBool openEventUI;
	
		public override void Reset()
		{
			// Resetting defaults the flag to true, so the event window is shown unless the
			// designer turns it off.
			openEventUI = true;
		}
	
		public override void OnEnter()
		{
		
			GameMain.Instance.gameState = gameState;
		
		
			if (GameMain.Instance.UI != null && GameMain.Instance.UI.eventWindow != null)
				GameMain.Instance.UI.eventWindow.showEventWindow = openEventUI.Value; 
	
			Finish ();
		
		}
	}
