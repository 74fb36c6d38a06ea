/*
 * Checks every listed object each frame. A null or inactive object counts as gone, and an active
 * one counts only when its LogicFSM is in the "dead lie" state. When every object qualifies,
 * finishEvent is sent; the first live object ends the check until the next frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

	[ActionCategory("TelvoRioBattle")]
	[HutongGames.PlayMaker.Tooltip("Wait until some objects destory")]
	public class WaitUnitlDie : FsmStateAction
	{
		public FsmGameObject[] gameObject;
		[HutongGames.PlayMaker.Tooltip("Send an event when finished.")]
		public FsmEvent finishEvent;
	
	
		public override void OnEnter()
		{
	
		}

		
		public override void OnUpdate()
		{
			for(int i=0;i<gameObject.Length;i++)
			{
				if(gameObject[i].Value!=null)
				{
				if(!gameObject[i].Value.activeInHierarchy)
					continue;
				
				else
				{
					PlayMakerFSM logicFSM = null;
				
					PlayMakerFSM[] allFSMs = gameObject[i].Value.GetComponents<PlayMakerFSM>();
					foreach (PlayMakerFSM fsm in allFSMs)
					{
						if (fsm.FsmName.Equals("LogicFSM"))
						{
							logicFSM = fsm;
							break;
						}
					}
					// Returning here, instead of sending finishEvent, makes the action wait and
					// recheck on the next frame.
					if(logicFSM.ActiveStateName.Equals("dead lie"))
						continue;
					else
						return;
				}
				
				}
							
			}
			Fsm.Event(finishEvent);
		}

	}
