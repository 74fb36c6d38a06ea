/*
 * Base for flying enemies. Awake sets up the render layer and component references, Start scales
 * the HP floor by difficulty, and Update toggles the common enemy HP bar. Buff and attack triggers
 * are routed to their handlers. An incoming attack is checked first against the logic FSM's
 * Atkedable flag and then against EnemyAI.Defence, which decides between taking the hit through
 * Attacked and playing a defended effect.
 */
using UnityEngine;

public class FlyingEnemy : Enemy {

	[System.NonSerialized]
	public CharacterController controller;

	[System.NonSerialized]
	public FlyingEnemyController enemyController;

	[System.NonSerialized]
	public int HPdeadline = 200;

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
		if(type == EnemyType.Enemy || type == EnemyType.Flying)
		{
			ActLayer = GameObject.Find("DynamicLayerEnemy");
			ActLayer.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
			ActLayer.GetComponent<exLayer>().Dirty();
		}

        Camera.mainCamera.GetComponent<exLayerMng>().AddDirtyLayer((exLayer)Camera.mainCamera.GetComponent<exLayerMng>());

		enemyController = GetComponent<FlyingEnemyController>();
		controller = GetComponent<CharacterController>();
		enemyAI = GetComponent<EnemyAI>();

		// Other moving bodies do not collide with this controller; attacks arrive through
		// OnTriggerEnter instead.
		GetComponent<CharacterController>().detectCollisions = false;

	}

	protected override void Start()
	{
		base.Start();
		isCrit = false;
		SetCollision(ignoreCollision);

		float healthRatio = 1.0f;

        switch (GameMain.Instance.gameDifficult)
        {
            case GameDifficult.Level1: healthRatio = 0.7f; break;
            case GameDifficult.Level2: healthRatio = 1.2f; break;
            case GameDifficult.Level3: healthRatio = 1.5f; break;
            case GameDifficult.Level4: healthRatio = 2.0f; break;
        }

		// The default of 200 becomes 140, 240, 300 or 400 for Level1 to Level4; any other
		// difficulty keeps the ratio at 1.
		HPdeadline = (int)(HPdeadline * healthRatio);

	}
	
	protected override void OnDrawGizmos()
	{
	}

	protected override void Update()
	{
        if (enableAI)
        {
            // The regular enemy HP bar shows only for an AI-enabled non-boss enemy while no boss
            // HP bar is shown.
            if (!battleInfo.showbosshp && rank != EnemyRank.Boss)
            {
				battleInfo.enableEnemyHpBar = true;
			}
			else
			{
				battleInfo.enableEnemyHpBar = false;
			}
		}
		else
		{
			battleInfo.enableEnemyHpBar = false;
		}

		base.Update();
	}

	protected override void OnTriggerEnter(Collider other) 
	{
		// Buffs are ignored once HP has reached zero.
		if(other.tag == "buff" && curHp > 0)
        {
            ResovleBuff(other);
        }

        if (other.tag == "playerattack" || other.tag == "trapattack")
        {
            ResovleAttack(other);
        }
	}

    protected override void ResovleAttack(Collider other)
    {
        AttackProperty parentProperty = other.GetComponent<AttackProperty>();
        if (!parentProperty.inited) return;
        
        // HP may go below zero, but hits stop registering at -HPdeadline. With HPdeadline 300, an
        // enemy at -300 ignores any further attacks.
        if (curHp <= -HPdeadline)
        {
            return;
        }

        // Check Defence
        bool atkedable = logicFSM.FsmVariables.GetFsmBool("Atkedable").Value;
        if (atkedable)
        {
            if (enableAI || testMode)
            {
				// blockAttack flags the player's controller as blocked before the defence check,
				// whatever that check returns.
				if(blockAttack)
				{
					GameMain.Instance.player.GetComponent<PlatformerController>().attackBlock = true;
				}

                if (!enemyAI.Defence(other.GetComponent<AttackProperty>()))
                {
                    Attacked(other);
                    isCrit = false;
                }
                else
                {
                    attackEffect(other.GetComponent<AttackProperty>(), false, true, other);
                }
            } 
        }
    }


}
