/*
 * Elite variant of the ball enemy's AI, with the same per-frame flow. It runs the base update and
 * a death check, then the shared range logic, then turns decision states of the mind FSM into
 * "Option 1" or "Option 2" events and mind states into actions. It differs in two ways: on Start
 * it applies the shared boss difficulty settings, and it also blocks attacks while its logic FSM
 * is in "range block".
 */
using UnityEngine;

public class MechanicalBallEliteAI : EnemyAI {
    void Start()
    {
        base.Start();
        // Must follow base.Start so the boss difficulty settings apply on top of the base set-up.
        CommonBossDifficultSetting();
    }
	// Update is called once per frame
	void Update () {
        base.Update();
        // A dead enemy skips range checks, decisions and actions for this frame.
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
        if (mindFSM.ActiveStateName == "range 3")
        {
            // Facing alone decides "range 3": under 20 degrees either way selects Option 1.
            if ((Mathf.Abs(angle) < 20))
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
            // Because && binds tighter than ||, |y| < 2 alone selects Option 1. Otherwise the
            // player must be both within range3 and inside meleeAttackAngle.
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || Mathf.Abs(y) < 2)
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
            // Within range4, or less than 2 apart vertically, selects Option 1.
            if (dis <= range4 || Mathf.Abs(y) < 2)
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Option 2");
            }

        }
        // Evaluated separately from the chain above, so a state reached through an event sent
        // above is seen in the same frame.
        if (mindFSM.ActiveStateName == "jump close")
        {
            // Negative y waits while the player is in the air and otherwise gives Option 2.
            // Positive y gives Option 1; y equal to 0 sends nothing.
            if (y < 0)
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

        // Common actions from the base class are tried first and end this step when they return
        // true.
        if (DoCommonActions())
            return;
        string actionName = mindFSM.ActiveStateName.Trim();
        if (actionName.Equals("rush"))
        {
            // Only "sa attack" runs as a mode action with its own failure event "Attacked"; "jump
            // front" passes no cooldown.
            Action_MechanicalBall(MechanicalBallAction.Rush, true, false, "Action", false, "Wait",null,GetSkill("rush"));
            
        }
        else if (actionName.Equals("melee attack"))
        {
            Action_Common(BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait",null,GetSkill("attack"));
            
        }
        else if (actionName.Equals("range attack"))
        {
            Action_Common(BasicAIAction.RangeAttack, true, true, "Action", false, "NextStep",null,GetSkill("rangeattack"));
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
        // A failed pre-process returns false at once, skipping the follow-up call.
        if (!ActionPreProcess(turnToPlayer, forceTurn,  cd, modeAction, freeFailedEvent, modeFailedEvent))
            return false;
        switch (action)
        {
            case MechanicalBallAction.JumpClose:
                {
                    // The jump-close event is sent only when moving and jumping are allowed and
                    // the enemy is on the ground.
                    if (moveable && jumpable && space.Equals("ground"))
                    {
                        LogicFSMEvent("JumpClose");
                        ret = true;
                    }


                    break;
                }
            case MechanicalBallAction.Rush:
                {
                    // The rush event is sent only when attacking is allowed and the enemy is on
                    // the ground.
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
    public override bool Defence(AttackProperty attpropety)
    {
        if (CommonDefence(attpropety))
        {
            return true;
        }
        // While the logic FSM is in "range block", every attack that CommonDefence did not handle
        // is blocked as well.
        if (logicFSM.ActiveStateName == "range block")
        {
            return true;
        }
        return false;
    }
}
