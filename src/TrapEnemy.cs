using UnityEngine;

/// <summary>
/// Trap driven by its "LogicFSM": it stays where it is placed and takes player attacks the same way
/// other enemies do, gated by the FSM's Atkedable flag.
/// </summary>
public class TrapEnemy : Enemy {

	protected override void Awake()
	{
		base.Awake();

		isInvincible = false;
		foreach(PlayMakerFSM fsm in GetComponents<PlayMakerFSM>())
		{
			if(fsm.FsmName.Equals("LogicFSM"))
			{
				logicFSM = fsm;
				break;
			}
		}

		enemyAI = GetComponent<EnemyAI>();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if(other.tag == "playerattack")
		{
			ResovleAttack(other);
		}
	}

	protected override void ResovleAttack(Collider other)
	{
		AttackProperty parentProperty = other.GetComponent<AttackProperty>();
		// Hits whose AttackProperty is not inited yet are ignored.
		if(!parentProperty.inited) return;

		// At or below -HPdeadline further hits are ignored.
		if(curHp <= -HPdeadline)
		{
			return;
		}

		// Damage is taken only while the FSM's Atkedable flag is true and AI or test mode is on.
		bool atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
		if(atkedable)
		{
			if(enableAI || testMode)
			{
				if(blockAttack)
				{
					GameMain.Instance.player.GetComponent<PlatformerController>().attackBlock = true;
				}

				// When Defence returns true the hit is blocked: only attackEffect runs and no
				// damage is applied.
				if(!enemyAI.Defence(parentProperty))
				{
					Attacked(other);
					isCrit = false;
				}
				else
				{
					attackEffect(parentProperty, false, true, other);
				}
			}
		}
	}
}
