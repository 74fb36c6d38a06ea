/*
 * Drives a chest enemy that stands up, starts a timer and ends in a melee attack or an explode
 * action. Each Update first requests Explode once HP reaches 0. It then forces a melee attack when
 * the timer passes explodeTime in "free run", or when the target is within range4 in "ground run".
 * Otherwise RangeCheck, ActionChose and DoAction step the mind FSM and turn its active state into
 * an action. Action_ChestMonster wraps its custom actions in ActionPreProcess and
 * ActionFollowProcess.
 */
using UnityEngine;

public class ChestMonsterAI : EnemyAI {

    public float explodeTime;
    /// <summary>
    /// Seconds since the stand-up action was first attempted; it only grows once start is set in
    /// DoAction. For example, with explodeTime 4 a melee attack is forced on the first frame past 4
    /// s that the logic FSM is in "free run".
    /// </summary>
    private float explodetimer;
    private bool start;

    void Start () {
        base.Start ();
        explodetimer = 0f;
        start = false;
    }

    void Update () {
        if (start == true) {
            explodetimer += Time.deltaTime;
        }
        if (enemy.curHp <= 0) {
            // Not re-requested once the logic FSM is in explode or destroy. If Explode fails
            // because space is not "ground", the request repeats every frame.
            if (logicFSM.ActiveStateName != "explode" && logicFSM.ActiveStateName != "destroy") {
                Action_ChestMonster (ChestMonsterAction.Explode, true, false, "Action", false, "Free", null, null);
            }
            return;
        }
        if (DeadCheck ()) {
            return;
        }
        base.Update ();

        if (explodetimer > explodeTime && logicFSM.ActiveStateName == "free run") {
            Action_Common (BasicAIAction.MeleeAttack, true, false, "Action", false, "Free", null , null);
            return;
        }
        if (logicFSM.ActiveStateName == "ground run" && dis <= range4) {
            Action_Common (BasicAIAction.MeleeAttack, true, false, "Action", false, "Free", null, null);
            return;
        }

        RangeCheck ();
        ActionChose ();
        DoAction ();
    }
    
    private void RangeCheck () {
        if (mindFSM.ActiveStateName == "free handle") {
            // Farther than range2 sends Option 1, otherwise Option 2.
            if (dis > range2) {
                MindFSMEvent ("Option 1");
            } else {
                MindFSMEvent ("Option 2");
            }
        }
    }
    
    private void ActionChose () {
        if (mindFSM.ActiveStateName.Equals ("range 2")) {
            if (logicFSM.ActiveStateName.Equals ("ground stand")) {
                MindFSMEvent ("Option 1");
            } else if (dis < range4) {
                MindFSMEvent ("Option 3");
            } else {
                MindFSMEvent ("Option 2");
            }
        }
    }
    
    private void DoAction () {
        string ActionName = mindFSM.ActiveStateName.Trim ();
        if (ActionName.Equals ("run close")) {
            Action_Common (BasicAIAction.Run, false, false, "Action", false, "Free", null, null);
        } else if (DoCommonActions ()) {
            return;
        } else if (ActionName.Equals ("standup")) {
            Action_ChestMonster (ChestMonsterAction.StandUp, false, false, "Action", false, "Free", null, null);
            // Set even when Action_ChestMonster returns false, so the timer starts on the first
            // attempt.
            start = true;
        } else if (ActionName.Equals ("explode")) {
            Action_Common (BasicAIAction.MeleeAttack, true, false, "Action", false, "Free", null, null);
        }
    }
        
    public enum ChestMonsterAction {
        StandUp,
        Explode,
    }

    public bool Action_ChestMonster (ChestMonsterAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
        bool result = false;
        if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
            return false;
        }
        switch (action) {
            case ChestMonsterAction.StandUp:
                // StandUp needs moveable and ground, while Explode needs only ground.
                if (moveable && space.Equals("ground")) {
                    LogicFSMEvent("Standup");
                    result = true;
                }
                break;
            case ChestMonsterAction.Explode:
                if (space.Equals("ground")) {
                    LogicFSMEvent("Explode");
                    result = true;
                }
                break;
        }
        ActionFollowProcess (result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return result;
    }

    public override bool Defence (AttackProperty attpropety) {
        return CommonDefence (attpropety);
    }

}
