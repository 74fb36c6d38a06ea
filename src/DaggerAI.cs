/*
 * Drives a dagger enemy and a boss variant. Update runs the base step, calls StopRunToAttack with
 * range3 and meleeAttackAngle, and classifies distance. DoAction then maps the mind FSM's active
 * state to a common or dagger action. Action_Dagger wraps the blink and back-rush actions in the
 * shared pre- and post-processing.
 */
using UnityEngine;

public class DaggerAI : EnemyAI {

    void Update () {
        base.Update ();
        if (DeadCheck ()) {
            return;
        }
        StopRunToAttack (range3, meleeAttackAngle);
        CommonRangeCheck ();
        ActionChose ();
        DoAction ();
    }

    private void ActionChose () {
        if (mindFSM.ActiveStateName == "range 4") {
            // Both range states use the same test: Option 1 when within range3 and
            // meleeAttackAngle, or when |y| < 2.
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || Mathf.Abs (y) < 2f) {
                MindFSMEvent ("Option 1");
            } else {
                MindFSMEvent ("Option 2");
            }
        } else if (mindFSM.ActiveStateName == "range 5") {
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle || Mathf.Abs (y) < 2f) {
                MindFSMEvent ("Option 1");
            } else {
                MindFSMEvent ("Option 2");
            }
        }
    }

    private void DoAction () {
        string ActionName = mindFSM.ActiveStateName.Trim ();
        // The dash states are matched before DoCommonActions and so take precedence over it. Both
        // share the "dash" cooldown.
        if (ActionName.Equals ("dash back")) {
            Action_Common (BasicAIAction.DashBack, true, true, "Action", true, "Stand", "Attacked", GetSkill ("dash"));
        } else if (ActionName == "dash front") {
            Action_Common (BasicAIAction.DashFront, true, true, "Action", true, "Stand", "Attacked", GetSkill ("dash"));
        } else if (DoCommonActions ()) {
            return;
        } else if (ActionName.Equals ("melee attack")) {
            Action_Common (BasicAIAction.MeleeAttack, true, true, "Action", false, "Stand", null, GetSkill ("attack"));
        } else if (ActionName.Equals ("sa attack")) {
            Action_Common (BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Stand", "Attacked", GetSkill ("sa attack"));
        } else if (ActionName.Equals ("jump close")) {
            // Jump close uses Blink with no cooldown and falls back to Wait.
            Action_Dagger (DaggerAction.Blink, true, true, "Action", false, "Wait", null, null);
        } else if (ActionName.Equals ("blink attack")) {
            Action_Dagger (DaggerAction.BlinkAttack, true, true, "Action", false, "NextStep", null, GetSkill ("blink attack"));
        } else if (ActionName.Equals ("backrush")) {
            Action_Dagger (DaggerAction.BackRush, true, true, "Action", true, "Stand", "Attacked", GetSkill ("backrush"));
        }
    }

    public enum DaggerAction {
        BlinkAttack,
        BackRush,
        Blink,
    }

    /// <summary>
    /// Returns false without ActionFollowProcess when ActionPreProcess refuses; otherwise result is
    /// handed to ActionFollowProcess.
    /// </summary>
    public bool Action_Dagger (DaggerAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
        bool result = false;
        if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
            return false;
        }
        // Blink and BlinkAttack also need the player's MoveHelper to report isGround, while
        // BackRush ignores it.
        bool groundJudge = DataManager.Instance.player.playerObject.GetComponentInChildren<MoveHelper> ().isGround;
        switch (action) {
            case DaggerAction.Blink:
                if (groundJudge && moveable && space.Equals ("ground")) {
                    LogicFSMEvent ("BlinkToPlayer");
                    result = true;
                }
                break;
            case DaggerAction.BlinkAttack:
                if (groundJudge && moveable && space.Equals ("ground")) {
                    LogicFSMEvent ("Atk_Blink");
                    result = true;
                }
                break;
            case DaggerAction.BackRush:
                if (moveable && space.Equals ("ground")) {
                    LogicFSMEvent ("BackRush");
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

/// <summary>
/// Adds CommonBossDifficultSetting after the base Start.
/// </summary>
public class DaggerCaptainAI : DaggerAI {

    void Start () {
        base.Start ();
        CommonBossDifficultSetting ();
    }
}
