using UnityEngine;

/// <summary>
/// Trap driven by its "LogicFSM": it stays where it is placed and takes player attacks the same way
/// other enemies do, gated by the FSM's Atkedable flag.
/// </summary>
public class TrapEnemy : Enemy {

	protected override void Awake()
	{
		base.Awake();

		InitLogic();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		if(other.tag == "playerattack")
		{
			ResovleAttack(other);
		}
	}
}
