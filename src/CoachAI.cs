/*
 * Keeps an enemy alive and steers it back to centerPoint. HP never stays below 1, and full HP is
 * restored after recoverTime seconds without a hit. The mind FSM runs the enemy toward centerPoint
 * until it is within 1 unit on x.
 */
using UnityEngine;

public class CoachAI : EnemyAI {

    public GameObject centerPoint;

    private float recoverTime = 3.0f;
    /// <summary>
    /// Seconds since the last Defence call, which resets it to 0. With recoverTime 3, healing
    /// starts once 3 s pass with no incoming attack.
    /// </summary>
    private float lastHit = 0f;

    void Update () {
        lastHit += Time.deltaTime;
        if (enemy.curHp <= 0) {
            // Raised back to 1 before base.Update and DeadCheck run.
            enemy.curHp = 1;
        }
        base.Update ();
        if (DeadCheck ()) {
            return;
        }

        if (lastHit > recoverTime && enemy.curHp < enemy.MaxHp) {
            enemy.GetHealth (enemy.MaxHp);
        }

        if (logicFSM.ActiveStateName == "ground run") {
            x = (float)AIUtil.CalX (this.gameObject, centerPoint);
            if (Mathf.Abs (x) < 1f) {
                Action_Common (BasicAIAction.Stand, true, false, "Free", false, "Free", null, null);
            }
        }

        if (mindFSM.ActiveStateName == "free handle") {
            x = (float)AIUtil.CalX (this.gameObject, centerPoint);
            if (Mathf.Abs (x) > 1f) {
                mindFSM.SendEvent ("Option 2");
            } else {
                mindFSM.SendEvent ("Option 1");
            }
        }

        if (mindFSM.ActiveStateName == "run close") {
            if (GetComponentInChildren< EnemyMoveHelper > ().canMove) {
                x = (float)AIUtil.CalX (this.gameObject, centerPoint);
                // Turns -1 when x is positive and 1 otherwise, then runs. If the move helper
                // reports it cannot move, Wait is sent instead. The return skips DoCommonActions.
                if (x > 0) {
                    enemyController.ApplyTurn (-1);
                } else {
                    enemyController.ApplyTurn (1);
                }
                Action_Common (BasicAIAction.Run, false, false, "Free", false, "Action", null, null);
                mindFSM.SendEvent ("Action");
            } else {
                mindFSM.SendEvent ("Wait");
            }
            return;
        }
        DoCommonActions ();
    }

    public override bool Defence (AttackProperty attpropety) {
        lastHit = 0f;
        return CommonDefence (attpropety);
    }
}
