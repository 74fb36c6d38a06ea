/*
 * Per-frame AI for a ball enemy built on EnemyAI. After the base update and a death check, it runs
 * the shared range logic and answers the mind FSM's decision states with "Option 1" or "Option 2"
 * events. It then turns the current mind state into an action. Rush and jump-close go through
 * ActionPreProcess and ActionFollowProcess here; the other attacks go to Action_Common with their
 * named skill cooldowns.
 */
using UnityEngine;

public class MechanicalBallAI : EnemyAI
{
    void Update()
    {
        base.Update();
        if (DeadCheck())
        {
            return;
        }
        StopRunToAttack(range3, meleeAttackAngle);
        CommonRangeCheck();
        ActionChose();
        DoAction();
    }
    private void ActionChose()
    {
        // In "range 3" only facing matters: an |angle| below 20 picks Option 1.
        if (mindFSM.ActiveStateName == "range 3")
        {
            if ( (Mathf.Abs(angle) < 20))
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Option 2");
            }

        }
        else if (mindFSM.ActiveStateName == "range 4")
        {
            // && binds before ||, so a vertical gap under 2 picks Option 1 at any distance or
            // angle. Otherwise the player must be within range3 and within meleeAttackAngle.
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle||Mathf.Abs(y)<2)
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Option 2");
            }

        }
        else if (mindFSM.ActiveStateName == "range 5")
        {
            // Being within range4, or nearly level with the player (|y| < 2), picks Option 1.
            if (dis <= range4||Mathf.Abs(y)<2)
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Option 2");
            }

        }
        // This check is outside the else-if chain, so it reads the state again after any event
        // sent above.
        if (mindFSM.ActiveStateName == "jump close")
        {
            // For negative y it waits while the player's MoveHelper reports not grounded, and
            // otherwise picks Option 2. Positive y picks Option 1, and a y of exactly 0 sends no
            // event.
            if (y < 0 )
            {
                if (!player.GetComponentInChildren<MoveHelper>().isGround)
                {
                    MindFSMEvent("Wait");
                }
                else
                {
                    MindFSMEvent("Option 2");
                }
                   
                
            }
            else if (y > 0)
            {
                MindFSMEvent("Option 1");
            }
        }
        
    }

    public enum MechanicalBallAction
    {
        Rush,
        JumpClose
    }

    void DoAction()
    {

        // Actions the base class handles take priority; the state names below are matched only
        // when DoCommonActions returns false.
        if (DoCommonActions())
            return;
        // Trimmed so that state names with surrounding spaces still match.
        string actionName = mindFSM.ActiveStateName.Trim();
        if (actionName.Equals("rush"))
        {
            Action_MechanicalBall(MechanicalBallAction.Rush, true, false, "Action", false, "Wait",null,GetSkill("rush"));
           
        }
        else if (actionName.Equals("melee attack"))
        {
            Action_Common(BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait", null, GetSkill("attack"));
            
        }
        else if (actionName.Equals("range attack"))
        {
            Action_Common(BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep", null, GetSkill("rangeattack"));
        }
        else if (actionName.Equals("sa attack"))
        {
            Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked",GetSkill("sa attack"));
            
        }
        else if (actionName.Equals("jump front"))
        {
            Action_MechanicalBall(MechanicalBallAction.JumpClose, true, false, "Action", false, "NextStep", null,null);
        } 

    }
    public bool Action_MechanicalBall(MechanicalBallAction action, bool turnToPlayer, bool forceTurn,
        string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent,SkillCD cd)
    {
        bool ret = false;
        // If pre-processing fails, the method returns false without calling ActionFollowProcess.
        if (!ActionPreProcess(turnToPlayer, forceTurn,  cd, modeAction, freeFailedEvent, modeFailedEvent))
            return false;
        switch (action)
        {
            case MechanicalBallAction.JumpClose:
                {
                    // Jumping needs movement and jumping allowed and the enemy on the ground;
                    // otherwise ret stays false and is passed as such to ActionFollowProcess.
                    if (moveable && jumpable&&space.Equals("ground"))
                    {
                        LogicFSMEvent("JumpClose");
                        ret = true;
                    }
                        

                    break;
                }
            case MechanicalBallAction.Rush:
                {
                    // Rush needs attacking allowed and the enemy on the ground.
                    if (atkable && space.Equals("ground"))
                    {
                        LogicFSMEvent("Rush");
                        ret = true;
                    }
                        

                    break;
                }
        }
        //每个需要模式动作判定的动作都会有这段话
        ActionFollowProcess(ret, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return ret;

    }
    /// <summary>
    /// The enemy has no defence of its own beyond CommonDefence.
    /// </summary>
    public override bool Defence(AttackProperty attpropety)
    {
        if (CommonDefence(attpropety))
        {
            return true;
        }
        return false;
    }

}
