using UnityEngine;

/// <summary>
/// Ground enemy driven by a "LogicFSM" and an EnemyAI: hits from player or trap attacks on its own
/// collider, or forwarded by an EnemyBody, go through ResovleAttack to Enemy.Attacked.
/// </summary>
public class UnitEnemy : Enemy {

	[System.NonSerialized]
	public CharacterController controller;

	[System.NonSerialized]
	public EnemyController enemyController;

	protected override void Awake()
	{
		base.Awake();

		InitLogic();
		// Ground and flying types are put at the front of the shared enemy draw layer.
		if(type == EnemyType.Enemy || type == EnemyType.Flying)
		{
			ActLayer = GameObject.Find("DynamicLayerEnemy");
			ActLayer.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
			ActLayer.GetComponent<exLayer>().Dirty();
		}

		Camera.mainCamera.GetComponent<exLayerMng>().AddDirtyLayer((exLayer)Camera.mainCamera.GetComponent<exLayerMng>());

		enemyController = GetComponent<EnemyController>();
		controller = GetComponent<CharacterController>();

		// Other colliders do not collide with this CharacterController.
		GetComponent<CharacterController>().detectCollisions = false;
	}

	protected override void Start()
	{
		base.Start();
		isCrit = false;
		SetCollision(ignoreCollision);
	}

	protected override void Update()
	{
		// The HP bar shows only while AI is on, the enemy is not a boss and no boss bar is
		// showing. EvilCocoonObject skips Enemy.Awake and so has no battleInfo.
		if(battleInfo != null)
		{
			if(enableAI && !battleInfo.showbosshp && rank != EnemyRank.Boss)
			{
				battleInfo.enableEnemyHpBar = true;
			}
			else
			{
				battleInfo.enableEnemyHpBar = false;
			}
		}

		base.Update();
	}

	protected override void OnTriggerEnter(Collider other)
	{
		ResovleTriggerEnter(other);
	}

	/// <summary>
	/// Also called by EnemyBody for contacts on a child collider, and by Hun_attack for the queued
	/// delayed hits.
	/// </summary>
	public void ResovleTriggerEnter(Collider other)
	{
		if(other.tag == "buff" && curHp > 0)
		{
			ResovleBuff(other);
		}

		if(other.tag == "playerattack" || other.tag == "trapattack")
		{
			ResovleAttack(other);
		}
	}
}
