/*
 * Runs an enemy that fights on ground and dives into water by reading the mind FSM's active state
 * name and answering with events. Update syncs the phase into both FSMs, enters phase 2 once
 * health falls to the p2life fraction, then runs RangeCheck, ActionChose and DoAction in that
 * order. DoAction starts moves through Action_Shuigui, which sends logic FSM events. The dives in
 * DoAction set underwater and attackcount, and RangeCheck reads both.
 */
using UnityEngine;

public class ShuiguiAI : EnemyAI
{
    public enum ShuiguiAction
    {
        DashClose,
        Combo1,
        Combo2,
        Combo3,
        Combo4,
        WaterAttack,
        OutWater,
        IntoWater
    }
    public GameObject leftPoint;
    public GameObject rightPoint;
    public GameObject followPoint;
    private int activePhase;
    /// <summary>
    /// Counts Option 1 picks in the p2handle state; it starts at -1 and returns to 0 after each
    /// successful dive.
    /// </summary>
    private int attackcount;
    /// <summary>
    /// Set by a successful dive and cleared by the out and melee states; while it is set, free
    /// handle only advances with NextStep.
    /// </summary>
    private bool underwater;
    /// <summary>
    /// Phase 2 threshold as a health fraction: with MaxHp 1000, curHp 600 gives 0.6, which is at or
    /// below 0.6, so the switch happens.
    /// </summary>
    public float p2life=0.6f;
    [Header("愤怒")]
    public GameObject angryEffect;
    
    // Use this for initialization
    void Start()
    {
        
        base.Start();
       
        
        currentPhase = 1;
        activePhase = 1;
        attackcount = -1;
        underwater = false;
        
        logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        logicFSM.FsmVariables.GetFsmGameObject("PointLeft").Value = leftPoint;
        logicFSM.FsmVariables.GetFsmGameObject("PointRight").Value = rightPoint;
        logicFSM.FsmVariables.GetFsmGameObject("PointFollow").Value = followPoint;
        GlobalSystemData.SetActiveRecursively(angryEffect, false);
        CommonBossDifficultSetting();
    }
    void OnEnable()
    {
       
        currentPhase = 1;
        activePhase = 1;
        attackcount = -1;
        underwater = false;
        GlobalSystemData.SetActiveRecursively(angryEffect, false);
        // In Unity OnEnable runs before Start, so on the first enable the FSMs may not be set yet;
        // the guard skips these writes then, and Start repeats them.
        if(logicFSM!=null && mindFSM != null)
        {
            logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
            mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
            CommonBossDifficultSetting();
        }

       
        
        
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
        
            // Written every frame, so a switch to phase 2 made further down reaches both FSMs on
            // the next frame.
            logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
            mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        // Hides the anger effect on death before DeadCheck can return early.
        if (enemy.curHp <= 0)
        {
            GlobalSystemData.SetActiveRecursively(angryEffect, false);
        }
       
        
        
        
        
        
        if (DeadCheck())
            return;


        //阶段判断
        float hpprogress=(float)enemy.curHp/(float)enemy.MaxHp;
        // Phase only ever moves from 1 to 2 here; only OnEnable and Start set it back to 1.
        if (currentPhase == 1 && hpprogress <= p2life)
        {
            currentPhase = 2;
            GlobalSystemData.SetActiveRecursively(angryEffect, true);
        }
        
        
        

       
        
        //距离判断
        RangeCheck();
        //发动动作
        ActionChose();
        //决定实际发动的攻击
        DoAction();
        
    }
    /// <summary>
    /// Answers the free handle and p2handle states. In free handle the horizontal offset x is
    /// bucketed against range1 to range4 as shrinking bounds: with range1 10, range2 6, range3 3,
    /// range4 1 and an |x| of 4, the first two tests fail and the third sends Option 3; anything at
    /// or under range4 sends Option 5.
    /// </summary>
    void RangeCheck()
    {
        if (mindFSM.ActiveStateName == "free handle")
        {
            if(underwater)
                MindFSMEvent("NextStep");
            else
            if (Mathf.Abs(x) > range1)
                MindFSMEvent("Option 1");
            else
            if (Mathf.Abs(x) <= range1 && Mathf.Abs(x) > range2)
                MindFSMEvent("Option 2");
            else
            if (Mathf.Abs(x) <= range2 && Mathf.Abs(x) > range3)
                MindFSMEvent("Option 3");
            else
            if (Mathf.Abs(x) <= range3 && Mathf.Abs(x) > range4)
                MindFSMEvent("Option 4");
            else
                MindFSMEvent("Option 5");
        }
        // This is a separate if, not an else, so it is tested on every call whatever the branch
        // above did.
        if (mindFSM.ActiveStateName == "p2handle")
        {
            // With the count at -1, Option 1 is sent twice (the count goes to 0, then 1) before
            // Option 2; after a dive resets it to 0, it is sent only once.
            if(attackcount<1)
            {
                MindFSMEvent("Option 1");
                attackcount++;
            }
            else
            {
                MindFSMEvent("Option 2");
            }
        }
    }

    /// <summary>
    /// Turns range 4 and range 5 into Option 1 or Option 2, and starts Combo3 in jump close. In
    /// range 4, Option 1 needs the target within range3 and inside meleeAttackAngle, or a vertical
    /// gap under 2 units; range 5 only needs dis within range4 or that same vertical gap.
    /// </summary>
    void ActionChose()
    {
        if(mindFSM.ActiveStateName=="range 4")
        {
            if ((dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle) || Mathf.Abs(y)<2f)
                MindFSMEvent("Option 1");
            else
                MindFSMEvent("Option 2");
        }
        else if (mindFSM.ActiveStateName == "range 5")
        {
            if (dis <= range4 || Mathf.Abs(y) < 2f)
                MindFSMEvent("Option 1");
            else
                MindFSMEvent("Option 2");
        }
        // A separate if, so it is tested after the branches above; Combo3 is started here with
        // NextStep as its free failure event.
        if (mindFSM.ActiveStateName=="jump close")
        {
            Action_Shuigui(ShuiguiAction.Combo3,true,false,"Action",false,"NextStep",null,null);
        }
    }

    /// <summary>
    /// Maps the mind FSM's active state name, trimmed, to a move. The run close state is handled
    /// ahead of DoCommonActions; every other state goes to DoCommonActions first, and only when
    /// that returns false are the names below matched.
    /// </summary>
    void DoAction()
    {

        string currAction = mindFSM.ActiveStateName.Trim();//根据确定的状态实施攻击
        if (currAction.Equals("run close"))
        {
           
            Action_Shuigui(ShuiguiAction.DashClose, true, true, "Action", false, "Wait", null, null);
           
            
        }
        else
        {
            #region basicaction
            if (DoCommonActions())
                return;
            #endregion

            #region shuikeaction

            else if (currAction.Equals("sa attack"))
            {
              
                Action_Shuigui(ShuiguiAction.Combo3, true, true, "Action", true, "Wait", "Attacked",
                               GetSkill("sa attack"));
                

            }
            else if (currAction.Equals("combo1"))
            {
               
                Action_Shuigui(ShuiguiAction.Combo1, true, false, "Action", false, "Wait", null, null);
                
            }
            else if (currAction.Equals("combo2"))
            {
            
                Action_Shuigui(ShuiguiAction.Combo2, true, false, "Action", false, "NextStep",null,  GetSkill("combo2"));
                
                
            }
            else if (currAction.Equals("combo3"))
            {
               
                Action_Shuigui(ShuiguiAction.Combo3, true, false, "Action", false, "NextStep",null,  GetSkill("combo3"));
                
                
            }
            else if (currAction.Equals("combo4"))
            {
                Action_Shuigui(ShuiguiAction.Combo4, true, false, "Action", false, "NextStep",null,  GetSkill("combo4"));
               
                
            }
            else if (currAction.Equals("waterattack"))
            {
                
                Action_Shuigui(ShuiguiAction.WaterAttack, true, true, "Action", false, "Wait", null, null);
                
            }
            else if (currAction.Equals("out"))
            {

                // underwater is cleared whatever Action_Shuigui returns, so it is cleared even
                // when the emerge fails to start.
                Action_Shuigui(ShuiguiAction.OutWater, true, true, "Action", false, "Wait", null, null);
                
                underwater = false;
            }
            else if(currAction.Equals("melee"))
            {
                Action_Common(EnemyAI.BasicAIAction.MeleeAttack, true, false, "Action", false, "NextStep",null, GetSkill("meleeattack"));
                underwater = false;
            }
            else if (currAction.Equals("intowater2")||currAction.Equals("intowater3"))
            {
                // The dives pass false for both turn flags, and the submerged flag and attack
                // count change only when the dive actually starts.
                bool ok = Action_Shuigui(ShuiguiAction.IntoWater, false, false, "Action", false, "NextStep", null, GetSkill("intowater"));
                if (ok)
                {
                    underwater = true;
                    attackcount = 0;
                }
            }
            else if (currAction.Equals("intowater"))
            {
               // The same dive as intowater2 and intowater3, but with modeAction true and NextStep
               // as its mode failure event too.
               bool ok= Action_Shuigui(ShuiguiAction.IntoWater, false, false, "Action", true, "NextStep", "NextStep", GetSkill("intowater"));
               if (ok)
               {
                   underwater = true;
                   attackcount = 0;
               }
            }
            #endregion
        }
    }

    /// <summary>
    /// Returns whether the move was started. ActionPreProcess can stop it with false before any
    /// event is sent; otherwise the switch fires the event when the move's conditions hold, and
    /// ActionFollowProcess gets the outcome. The water moves need no conditions; dash and Combo2
    /// need space to be ground; Combo1, 3 and 4 also need atkable.
    /// </summary>
    public bool Action_Shuigui(ShuiguiAction action,bool turnToPlayer,bool forceTurn,string successEvent,bool modeAction,string freeFailedEvent,string modeFailedEvent, SkillCD cd)
    {
        bool success = false;
       
            if (!ActionPreProcess(turnToPlayer,forceTurn,cd,modeAction,freeFailedEvent,modeFailedEvent))
                return false;

            switch (action)
            {
                                   
                                case ShuiguiAction.IntoWater:
                                    LogicFSMEvent("IntoWater");
                                    success = true;
                                    break;
                                case ShuiguiAction.WaterAttack:
                                    LogicFSMEvent("WaterAttack");
                                    success = true;
                                    break;
                                case ShuiguiAction.OutWater:
                                     // Lines followPoint up with the player's x while keeping its
                                     // own y and z, before OutWater is sent.
                                     followPoint.transform.position = new Vector3(player.transform.position.x,
                                                                                  followPoint.transform.position.y,
                                                                                  followPoint.transform.position.z);
                                    LogicFSMEvent("OutWater");
                                    success = true;
                                    break;

                                case ShuiguiAction.DashClose:
                                    if (space.Equals("ground"))
                                    {
                                        LogicFSMEvent("DashFront");
                                        success = true;
                                    }
                                    break;
                                case ShuiguiAction.Combo1:
                                    if (atkable && space.Equals("ground"))
                                    {
                                        LogicFSMEvent("ComboAtk1");
                                        success = true;
                                    }
                                        break;
                                case ShuiguiAction.Combo2:
                                    if (space.Equals("ground"))
                                    {
                                        LogicFSMEvent("ComboAtk2");
                                        success = true;
                                    }
                                    break;
                                case ShuiguiAction.Combo3:
                                    if (atkable && space.Equals("ground"))
                                    {
                                        LogicFSMEvent("ComboAtk3");
                                        success = true;
                                    }
                                    break;
                                case ShuiguiAction.Combo4:
                                    if (atkable && space.Equals("ground"))
                                    {
                                        LogicFSMEvent("ComboAtk4");
                                        success = true;
                                    }
                                    break;
                                
            }
            // Also reached on failure, where it receives false when a condition in the switch was
            // not met.
            ActionFollowProcess(success,cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);            
            return success;
    }


    public override bool Defence(AttackProperty attpropety)
    {
        //防御计算
        if (CommonDefence(attpropety))
            return true;
        return false;
    }


}
