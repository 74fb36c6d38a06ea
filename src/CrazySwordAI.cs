/*
 * Runs a three-phase boss. Start and OnEnable reset it to phase 1 and hide angryEffect. Each
 * Update derives the phase from the HP ratio against p2life and p3life, raises blockChance in
 * phase 2 and shows the effect in phase 3, then writes the phase to both FSMs. The range and
 * choice steps pick a mind state, and DoAction maps it to a common or boss action. Defence returns
 * true while blocking or in shadowkill states, counts blocks on higher difficulties, and can start
 * a random block from "ground stand".
 */
using UnityEngine;

public class CrazySwordAI : EnemyAI {

    public GameObject angryEffect;

    public float blockChanceP2 = 100f;
    /// <summary>
    /// Fractions of MaxHp at which phases 2 and 3 begin. For example, MaxHp 1000 enters phase 2 at
    /// 700 HP and phase 3 at 300 HP.
    /// </summary>
    public float p2life = 0.7f;
    public float p3life = 0.3f;

    void Start () {
        base.Start ();
        currentPhase = 1;
        logicFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
        mindFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
        GlobalSystemData.SetActiveRecursively (angryEffect, false);
        CommonBossDifficultSetting ();
    }

    void OnEnable () {
        currentPhase = 1;
        GlobalSystemData.SetActiveRecursively (angryEffect, false);
        // The FSM writes are skipped while either FSM reference is null, and Start writes the same
        // values.
        if (logicFSM != null && mindFSM != null) {
            logicFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
            mindFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
            CommonBossDifficultSetting ();
        }
    }

    void Update () {
        base.Update ();
        // On death the block chance drops to 0 and the effect is hidden before DeadCheck returns.
        if (enemy.curHp <= 0) {
            blockChance = 0f;
            GlobalSystemData.SetActiveRecursively (angryEffect, false);
        }
        if (DeadCheck ()) {
            return;
        }

        float curHpRate = (float)enemy.curHp / (float)enemy.MaxHp;
        // The currentPhase guards only move the phase upward. A single hit from 80% to 20% passes
        // both checks in one frame, applying blockChanceP2 and showing the effect in phase 3.
        if (curHpRate <= p2life && currentPhase < 2) {
            GlobalSystemData.SetActiveRecursively (angryEffect, false);
            blockChance = blockChanceP2;
            currentPhase = 2;
        }
        if (curHpRate <= p3life && currentPhase < 3) {
            currentPhase = 3;
            GlobalSystemData.SetActiveRecursively (angryEffect, true);
        }
        // Pushed to both FSMs every frame so their phase-dependent branches follow currentPhase.
        logicFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
        mindFSM.FsmVariables.GetFsmInt ("Phase").Value = currentPhase;
        
        StopRunToAttack (range3, meleeAttackAngle);
        CommonRangeCheck ();
        ActionChose ();
        DoAction ();
    }
    
    private void ActionChose () {
        if (mindFSM.ActiveStateName == "range 4") {
            // && binds tighter than ||, so Option 1 is taken when the target is within range3 and
            // inside meleeAttackAngle, or whenever it is within 2 units vertically.
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || Mathf.Abs (y) < 2f) {
                MindFSMEvent ("Option 1");
            } else {
                MindFSMEvent ("Option 2");
            }
        } else if (mindFSM.ActiveStateName == "range 5") {
            if (dis <= range4 || Mathf.Abs (y) < 2f) {
                MindFSMEvent ("Option 1");
            } else {
                MindFSMEvent ("Option 2");
            }
        }
        // Checked separately from the range branches, so the jump close state is always sent Wait.
        if (mindFSM.ActiveStateName == "jump close") {
            MindFSMEvent ("Wait");
        }
    }
    
    private void DoAction () {
        if (DoCommonActions ()) {
            return;
        }
        string ActionName = mindFSM.ActiveStateName.Trim ();
        if (ActionName.Equals ("block")) {
            Action_CrazySword (CrazySwordAction.Block, true, true, "Action", true, "Wait", "Attacked", GetSkill ("block"));
        } else if (ActionName.Equals ("sa attack")) {
            Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill ("sa attack"));
        } else if (ActionName.Equals ("tiaokong")) {
            Action_CrazySword (CrazySwordAction.Tiaokong, true, true, "Action", false, "Wait", null, GetSkill ("tiaokong"));
        } else if (ActionName.Equals ("chongci")) {
            Action_CrazySword (CrazySwordAction.Rush, true, true, "Action", false, "NextStep", null, GetSkill ("chongci"));
        } else if (ActionName.Equals ("shadowkill") || ActionName.Equals ("shadowkill2")) {
            Action_CrazySword (CrazySwordAction.ShadowKill, true, true, "Action", false, "NextStep", null, GetSkill ("shadowkill"));
        } else if (ActionName.Equals ("tiaozhan") || ActionName.Equals ("tiaozhan2")) {
            Action_CrazySword (CrazySwordAction.Tiaozhan, true, true, "Action", false, "NextStep", null, GetSkill ("tiaozhan"));
        }
    }

    public enum CrazySwordAction {
        Block,
        ShadowKill,
        Tiaokong,
        Rush,
        Tiaozhan,
    }

    public bool Action_CrazySword (CrazySwordAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
        bool result = false;
        if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
            return false;
        }
        switch (action) {
            case CrazySwordAction.Block:
                // Block is refused while already blocking and, unlike the attacks, does not need
                // atkable.
                if (space.Equals ("ground") && logicFSM.ActiveStateName != "block") {
                    LogicFSMEvent ("Block");
                    result = true;
                }
                break;
            case CrazySwordAction.Rush:
                if (atkable && space.Equals ("ground")) {
                    LogicFSMEvent ("Atk_Rush");
                    result = true;
                }
                break;
            case CrazySwordAction.Tiaokong:
                if (atkable && space.Equals ("ground")) {
                    LogicFSMEvent ("Atk_Tiaokong");
                    result = true;
                }
                break;
            case CrazySwordAction.ShadowKill:
                if (atkable && space.Equals ("ground")) {
                    LogicFSMEvent ("Atk_ShadowKill");
                    result = true;
                }
                break;
            case CrazySwordAction.Tiaozhan:
                if (atkable && space.Equals ("ground")) {
                    LogicFSMEvent ("Atk_Air");
                    result = true;
                }
                break;
        }
        ActionFollowProcess (result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return result;
    }

    public override bool Defence (AttackProperty attpropety) {
        // Blocking while facing the attacker's father always returns true. Only Level3 and Level4
        // add to BlockCount.
        if (logicFSM.ActiveStateName == "block" && enemyController.IsFaceTarget (attpropety.father)) {
            GameDifficult difficult = GameMain.Instance.gameDifficult;
            switch (difficult) {
                case GameDifficult.Level1:
                    break;
                case GameDifficult.Level2:
                    break;
                case GameDifficult.Level3:
                    logicFSM.FsmVariables.GetFsmInt ("BlockCount").Value += 1;
                    break;
                case GameDifficult.Level4:
                    logicFSM.FsmVariables.GetFsmInt ("BlockCount").Value += 1;
                    break;
            }
            return true;
        }
        if (!enemy.enableAI) {
            return false;
        }
        // Sends Restore once per set restoreState flag while mindState is 2 or 3.
        if (mindState == 2 || mindState == 3) {
            if (restoreState) {
                MindFSMEvent ("Restore");
                restoreState = false;
            }
        }

        // Both shadowkill logic states return true against attacks from a faced attacker.
        if (logicFSM.ActiveStateName == "shadowkill 01" || logicFSM.ActiveStateName == "shadowkill 02") {
            if (enemyController.IsFaceTarget (attpropety.father)) {
                return true;
            }
        }

        // Random.Range(0, 100) yields 0 to 99, so blockChance 100 (the blockChanceP2 default)
        // passes every roll and 30 passes 31 of 100. BlockCount is incremented even if the block
        // action fails.
        if (logicFSM.ActiveStateName == "ground stand" && GetSkill ("block").ready () && Random.Range (0, 100) <= blockChance) {
            Action_CrazySword (CrazySwordAction.Block, true, true, "Free", false, "Wait", null, GetSkill ("block"));
            logicFSM.FsmVariables.GetFsmInt ("BlockCount").Value ++;
            return true;
        }
        return false;
    }
}
