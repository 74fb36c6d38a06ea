/*
 * Runs the same cocoon logic as CocoonAI. Every frame the interval is copied into the mind FSM,
 * and the logic FSM switches between "hang" and "ready" as the target crosses a fixed y band and
 * the range2 x limit. Trap mode skips the range check, and the "explode" mind state fires Explode,
 * which Action_Cocoon accepts only in "ready".
 */
using UnityEngine;

public class CocoonEliteAI : EnemyAI {

    public bool trapmode = false;

    private bool colliderflag = false;
    private BoxCollider cocollider;

    public float interval = 3.0f;

    void Start () {
        base.Start ();
        cocollider = gameObject.GetComponent
        <BoxCollider> ();
        counterMode = true;
        colliderflag = false;
    }

    // Update is called once per frame
    void Update () {
        base.Update ();
        // Copied each frame ahead of DeadCheck, so the FSM's trap timing follows interval while
        // the component runs.
        mindFSM.FsmVariables.GetFsmFloat ("TrapInterval").Value = interval;
        if (DeadCheck ()) {
            return;
        }

        if (logicFSM.ActiveStateName == "hang") {
            // Entry needs y strictly between 2 and 15 and |x| at most range2, and leaving uses the
            // negation. A target at y = 15 therefore counts as outside.
            if (y > 2f && y < 15f && Mathf.Abs (x) <= range2) {
                LogicFSMEvent ("NextStep");
            }
        } else if (logicFSM.ActiveStateName == "ready") {
            if (y <= 2f || y > 15f || Mathf.Abs (x) > range2) {
                LogicFSMEvent ("NextStep");
            }
        }

        if (trapmode == true) {
            TrapRangeCheck ();
        } else {
            CommonRangeCheck ();
        }
        
        ActionChose ();
        DoAction ();
    }

    private void TrapRangeCheck () {
        // With trapmode set, the free state moves on by NextStep regardless of distance.
        if (mindFSM.ActiveStateName == "free handle") {
            MindFSMEvent ("NextStep");
        }
    }

    private void ActionChose () {
    }

    private void DoAction () {
        if (DoCommonActions ()) {
            return;
        }
        string ActionName = mindFSM.ActiveStateName.Trim ();
        if (ActionName.Equals ("explode")) {
            // The same y band gates the attack, and the "attack" skill cooldown is passed to the
            // action wrapper.
            if (y > 2f && y < 15f) {
                Action_Cocoon (CocoonAction.Explode, false, false, "Action", false, "Free", null, GetSkill ("attack"));
            } else {
                MindFSMEvent ("NextStep");
            }
        }
    }

    public enum CocoonAction {
        Explode,
    }

    public bool Action_Cocoon (CocoonAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd) {
        bool result = false;
        if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) {
            return false;
        }
        switch (action) {
            case CocoonAction.Explode:
                if (logicFSM.ActiveStateName == "ready") {
                    LogicFSMEvent ("MeleeAttack");
                    result = true;
                }
                break;
        }
        ActionFollowProcess (result, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return result;
    }

    public override bool Defence (AttackProperty attpropety) {
        // Attacks landing during hang or ready also make this return true.
        if (CommonDefence (attpropety)) {
            return true;
        }
        if (logicFSM.ActiveStateName == "hang" || logicFSM.ActiveStateName == "ready") {
            return true;
        }
        return false;
    }
}
