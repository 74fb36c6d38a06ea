/*
 * Runs a boss enemy's per-frame logic on top of EnemyAI and two PlayMaker FSMs. Every Update
 * copies currentPhase into the Phase variable of both FSMs. Once hit points fall to the p2life
 * fraction, it moves from phase 1 to 2 and shows angryEffect. It then reads the mind FSM's active
 * state name and turns it into at most one attack request. Action_KidneyLord wraps each request
 * between ActionPreProcess and ActionFollowProcess and sends the matching logic FSM event. As a
 * Shooter, SetType stores a pattern number that Shoot later hands to the KidneyShotGroup_P3 on
 * groupObject.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class KidneyLordAI_P3 : EnemyAI, Shooter
{

    public GameObject groupObject;
    /// <summary>
    /// Cached in Start from groupObject, so groupObject must carry a KidneyShotGroup_P3 before
    /// Shoot is called.
    /// </summary>
    private KidneyShotGroup_P3 shotGroup;

    /// <summary>
    /// Pattern number written by SetType and read by Shoot; 0 or any value above 8 makes Shoot
    /// start nothing.
    /// </summary>
    protected int shotflag = 0;

    public GameObject moveHelperObject_front;
    public GameObject moveHelperObject_back;

    /// <summary>
    /// Read only for their deadend flags in the "run back" branch of DoAction, where they decide
    /// between running back, dashing forward or standing.
    /// </summary>
    private EnemyMoveHelper moveHelper_front;
    private EnemyMoveHelper moveHelper_back;

    public GameObject angryEffect;

    /// <summary>
    /// Hit point fraction at or below which Update switches to phase 2; with 0.5 and MaxHp 1000,
    /// curHp 500 triggers it.
    /// </summary>
    public float p2life = 0.5f;

    public enum KidneyLordAction
    {
        /// <summary>
        /// In Action_KidneyLord each value sends the logic FSM event spelled the same way.
        /// </summary>
        RunBack, Attack1, Attack2, Attack3, Attack4, Attack4Air, Attack5, Attack6, Attack7, Attack8
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

        currentPhase = 1;
        // Both FSMs read their own Phase variable, so both are set here and again on every Update
        // to stay in step.
        logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		GlobalSystemData.SetActiveRecursively(angryEffect, false);

        CommonBossDifficultSetting();

        // DoAction and Shoot use these lookups without null checks, so both helper objects and
        // groupObject must be assigned.
        moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
        moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();
        shotGroup = groupObject.GetComponent<KidneyShotGroup_P3>();
    }

    void OnEnable()
    {
        currentPhase = 1;
        GlobalSystemData.SetActiveRecursively(angryEffect, false);
        // Unity calls OnEnable before Start on first activation, so the FSM references may not be
        // set yet; in that case the FSM writes and difficulty setting are skipped, and Start
        // performs them instead.
        if (logicFSM != null && mindFSM != null)
        {
            logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
            mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;


            CommonBossDifficultSetting();
        }
    }

    void Update()
    {
        base.Update();

        logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
        mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

        // This runs before DeadCheck can return early, so the effect is also hidden on the frame
        // the boss dies.
        if (enemy.curHp <= 0)
        {
            GlobalSystemData.SetActiveRecursively(angryEffect, false);
        }
        
        if (DeadCheck())
        { return; }

        // The float cast keeps the fraction from becoming an integer division; curHp 400 of MaxHp
        // 1000 gives 0.4.
        float lifebilv = (float)enemy.curHp / enemy.MaxHp;

        // The currentPhase check makes the switch happen once; Update never lowers the phase, and
        // only Start and OnEnable reset it to 1.
        if (lifebilv <= p2life && currentPhase < 2)
        {
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
			currentPhase = 2;
        }

        // Range handling runs first each live frame, then ActionChose, then DoAction, which issues
        // the FSM event.
        StopRunToAttack(range3, rangeAttackAngle / 2f);
        CommonRangeCheck();
        ActionChose();
        DoAction();
    }

    private void ActionChose()
    {

    }

    private void DoAction()
    {
        // The name comes from mindFSM and is trimmed because the comparisons below are exact
        // string matches.
        string logicFSMState = mindFSM.ActiveStateName.Trim();

        // When DoCommonActions returns true, none of the boss-specific actions below run this
        // frame.
        if (DoCommonActions())
        { return; }


        if (logicFSMState.Equals("sa attack"))
        {
            // In the air, the request is checked against the "sa attack air" skill, and on success
            // cast is also called on the "sa attack" skill. On the ground, Attack3 is requested
            // against "sa attack".
            if (space.Equals("air"))
            {
                if (Action_KidneyLord(KidneyLordAction.Attack4Air, true, true, "Action", true, "Wait", "Attacked", GetSkill("sa attack air")))
                {
                    this.GetSkill("sa attack").cast();
                }
            }
            else
            {
                Action_KidneyLord(KidneyLordAction.Attack3, true, true, "Action", true, "Wait", "Attacked", GetSkill("sa attack"));
            }
        }
        else if (logicFSMState.Equals("attack1"))
        {
            Action_KidneyLord(KidneyLordAction.Attack1, true, false, "Action", false, "NextStep", null, GetSkill("attack1"));
        }
        else if (logicFSMState.Equals("attack2"))
        {
            Action_KidneyLord(KidneyLordAction.Attack2, true, false, "Action", false, "NextStep", null, GetSkill("attack2"));
        }
        else if (logicFSMState.Equals("attack3"))
        {
            Action_KidneyLord(KidneyLordAction.Attack3, true, true, "Action", false, "Wait", null, GetSkill("attack3"));
        }
        else if (logicFSMState.Equals("attack4"))
        {
            Action_KidneyLord(KidneyLordAction.Attack4, true, false, "Action", false, "NextStep", null, GetSkill("attack4"));
        }
        else if (logicFSMState.Equals("attack5"))
        {
            // attack5 to attack8 pass the skills looked up as attack1, attack3, attack4 and
            // attack2 rather than names of their own.
            Action_KidneyLord(KidneyLordAction.Attack5, true, false, "Action", false, "NextStep", null, GetSkill("attack1"));
        }
        else if (logicFSMState.Equals("attack6"))
        {
            Action_KidneyLord(KidneyLordAction.Attack6, true, false, "Action", false, "NextStep", null, GetSkill("attack3"));
        }
        else if (logicFSMState.Equals("attack7"))
        {
            Action_KidneyLord(KidneyLordAction.Attack7, true, false, "Action", false, "NextStep", null, GetSkill("attack4"));
        }
        else if (logicFSMState.Equals("attack8"))
        {
            Action_KidneyLord(KidneyLordAction.Attack8, true, false, "Action", false, "Wait", null, GetSkill("attack2"));
        }
        else if (logicFSMState.Equals("run back"))
        {
            // Fallback order: run back if the back helper is not at a dead end; otherwise dash
            // forward if the front one is clear; otherwise stand, with "Free" as the failed event.
            if (!moveHelper_back.deadend)
                Action_KidneyLord(KidneyLordAction.RunBack, true, false, "Action", false, "Stand", null, null);
            else if (!moveHelper_front.deadend)
                Action_Common(BasicAIAction.DashFront, true, true, "Action", false, "Stand", null, GetSkill("dash"));
            else
                Action_Common(BasicAIAction.Stand, true, false, "Action", false, "Free", null, null);
        }
    }

    /// <summary>
    /// Returns true only when the pre-check passes and the chosen case sends its event. Every case
    /// except Attack4Air requires space "ground". The result then goes to ActionFollowProcess with
    /// the same skill and event names, which handles success and failure.
    /// </summary>
    public bool Action_KidneyLord(KidneyLordAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
    {
        bool result = false;

        // A failed pre-check returns here, so ActionFollowProcess is not called for it.
        if (!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
        {
            return false;
        }


        switch (action)
        {
            case KidneyLordAction.RunBack:
                // The empty branch leaves result false when the boss cannot move or is off the
                // ground. Skipping while logic is already in "run back" or "back free" stops the
                // RunBack event from being resent during that move.
                if (!moveable || !space.Equals("ground"))
                { }
                else if (logicFSM.ActiveStateName != "run back" && logicFSM.ActiveStateName != "back free")
                {
                    LogicFSMEvent("RunBack");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack1:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack1");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack2:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack2");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack3:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack3");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack4:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack4");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack4Air:
                // This is the only case without a ground check, so it fires wherever the boss is.
                LogicFSMEvent("Attack4Air");
                result = true;
                break;
            case KidneyLordAction.Attack5:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack5");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack6:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack6");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack7:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack7");
                    result = true;
                }
                break;
            case KidneyLordAction.Attack8:
                if (space.Equals("ground"))
                {
                    LogicFSMEvent("Attack8");
                    result = true;
                }
                break;
            default:
                break;
        }

        ActionFollowProcess(result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);

        return result;
    }

    public override bool Defence(AttackProperty attpropety)
    {
        // The outcome comes entirely from CommonDefence.
        if (CommonDefence(attpropety))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Chooses which pattern the next Shoot call starts.
    /// </summary>
    public void SetType(int type)
    {
        shotflag = type;
    }

    public void Shoot()
    {
        // Each flag from 1 to 8 starts the shot group pattern with the same number. Only the
        // second and third arguments differ between flags, and the last argument is 0 for every
        // flag.
        if (shotflag == 1)
        {
            shotGroup.StartShot(1, 0, 1, 0);
        }
        else if (shotflag == 2)
        {
            shotGroup.StartShot(2, 0, 1, 0);
        }
        else if (shotflag == 3)
        {
            shotGroup.StartShot(3, 0.0f, 1, 0);
        }
        else if (shotflag == 4)
        {
            shotGroup.StartShot(4, 0.0f, 8, 0);
        }
        else if (shotflag == 5)
        {
            shotGroup.StartShot(5, 0.4f, 2, 0);
        }
        else if (shotflag == 6)
        {
            shotGroup.StartShot(6, 0.1f, 4, 0f);
        }
        else if (shotflag == 7)
        {
            shotGroup.StartShot(7, 0.0f, 1, 0);
        }
        else if (shotflag == 8)
        {
            shotGroup.StartShot(8, 0.2f, 5, 0);
        }
    }
}
