/*
 * Sword enemy AI that chooses between two options on a fixed count instead of by range. Each
 * Update that finds the mind FSM in "free handle" sends Option 1 until step reaches maxstep, then
 * sends Option 2 and restarts the count. DoAction maps the "rush" and "turn" states to logic FSM
 * events, without turning toward the player and without a cooldown.
 */
using UnityEngine;

public class MechanicalSwordAI : EnemyAI
{
    /// <summary>
    /// Counts the Option 1 picks; it is reset on enable so a reused enemy starts a fresh cycle.
    /// </summary>
    private int step;
    public int maxstep=3;
    void Start()
    {
        base.Start();
        CommonBossDifficultSetting();
    }
    void OnEnable()
    {
        step = 0;
    }
    // Update is called once per frame
    void Update()
    {
        base.Update();
        if (DeadCheck())
        {
            return;
        }
        ActionChose();
        DoAction();
    }
    private void ActionChose()
    {
        if (mindFSM.ActiveStateName == "free handle")
        {
            // With maxstep 3, Option 1 is sent three times (step 1, 2, 3), then Option 2 on the
            // fourth time and step goes back to 0.
            if (step < maxstep)
            {
                step = step + 1;
                MindFSMEvent("Option 1");
            }
            else
            {
                step = 0;
                MindFSMEvent("Option 2");
                
            }  
        }
    }

    public enum MechanicalSwordAction
    {
        Rush,
        Turn
    }

    void DoAction()
    {

        // Shared base-class actions run first and end the step when they return true.
        if (DoCommonActions())
            return;
        string actionName = mindFSM.ActiveStateName.Trim();
        if (actionName.Equals("rush"))
        {
            Action_MechanicalSword(MechanicalSwordAction.Rush, false, false, "Action", false, "Wait",null,null);
            
        }
        else if (actionName.Equals("turn"))
        {
            Action_MechanicalSword(MechanicalSwordAction.Turn, false, false, "Action", false, "Wait",null,null);

        } 

    }
    public bool Action_MechanicalSword(MechanicalSwordAction action, bool turnToPlayer, bool forceTurn,
        string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
    {
        bool ret = false;
        if (!ActionPreProcess(turnToPlayer, forceTurn,  cd, modeAction, freeFailedEvent, modeFailedEvent))
            return false;
        switch (action)
        {
            // Both actions have no conditions beyond pre-processing, so they succeed whenever it
            // passes.
            case MechanicalSwordAction.Rush:
                {
                    LogicFSMEvent("Rush");
                    ret = true;

                    break;
                }
            case MechanicalSwordAction.Turn:
                {
                    LogicFSMEvent("TurnAround");
                    ret = true;
                    break;
                }
        }
        //每个需要模式动作判定的动作都会有这段话
        ActionFollowProcess(ret, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return ret;

    }
    public override bool Defence(AttackProperty attpropety)
    {
        if (CommonDefence(attpropety))
            return true;
        return false;
    }
}
