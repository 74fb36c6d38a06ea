/*
 * Unit enemy whose hit handling runs defence and damage only when AI or test mode is on, and
 * credits kills by one trap ID to that trap.
 */
using UnityEngine;

public class MechanicalBall : UnitEnemy
{
    protected override void Update()
    {
        base.Update();

    }

    protected override void OnTriggerEnter(Collider other)
    {
        base.OnTriggerEnter(other);
    }

    
    protected override void ResovleAttack(Collider other)
    {
        AttackProperty attackProperty = other.GetComponent<AttackProperty>();
        if (attackProperty.inited == false)
        {
            return;
        }

        // Hits are ignored once curHp is at or below minus HPdeadline, and also while the FSM flag
        // Atkedable is false.
        if (curHp <= -HPdeadline)
        {
            return;
        }


        bool atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
        //beAttacked begin
        if (atkedable)
        {

            if (enableAI || testMode)
            {
                if (blockAttack)
                {
                    GameMain.Instance.player.GetComponent<PlatformerController>().attackBlock = true;
                }
                // enemyAI.Defence chooses between a blocked effect and full damage; when
                // blockAttack is set, the player's attackBlock is set first in either case.
                if (enemyAI.Defence(other.GetComponent<AttackProperty>()))
                {

                    attackEffect(other.GetComponent<AttackProperty>(), false, true, other);

                }
                else
                {
                    Attacked(other);
                    isCrit = false;

                    // When a trapattack brings curHp to zero or below, a father trap Enemy with
                    // enemyID 60501 has its FSM KillCount incremented.
                    if (other.tag == "trapattack" && curHp <= 0)
                    {
                        Enemy trap = attackProperty.father.GetComponent<Enemy>();
                        if (trap != null && trap.enemyID == 60501)
                        {

                            trap.logicFSM.FsmVariables.GetFsmInt("KillCount").Value++;
                        }
                    }
                }
            }
        }
    }
}
