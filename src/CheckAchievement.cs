/*
 * PlayMaker action that, on state entry, looks up the achievement with the given ID and fires
 * trueEvent if its enable flag is set, otherwise falseEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Action)]
public class CheckAchievement : FsmStateAction
{
    public FsmInt achievementID;
    public FsmEvent trueEvent;
    public FsmEvent falseEvent;
    
    public override void Reset()
    {
		achievementID = 0;
		trueEvent = null;
		falseEvent = null;
    }

    public override void OnEnter()
    {
		if(AchievementManager.Instance.achievementData.GetAchievementInfo(achievementID.Value).enable)
		{
			Fsm.Event(trueEvent);
		}
		else
		{
			Fsm.Event(falseEvent);
		}
		
        // Finishes right away, so the check runs once per state entry.
        Finish();

    }
}
