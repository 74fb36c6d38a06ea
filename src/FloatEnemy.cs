/*
 * Runs a floating hazard whose behaviour lives in the PlayMaker FSM named LogicFSM, and decides
 * when to send that FSM "Dead" or "Explode". Update and OnTriggerEnter share the dead flag, so
 * only one such event goes out per enable. OnEnable clears that flag and the lifetime timer.
 */
using UnityEngine;

public class FloatEnemy : TrapEnemy 
{
	public float destroyTime;
	protected float destroyTimer;

	protected bool dead;

	protected override void Awake()
 	{
 		base.Awake();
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
			gameObject.GetComponent<exLayer>().parent = ActLayer.GetComponent<exLayer>();
			ActLayer.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
			ActLayer.GetComponent<exLayer>().Dirty();
		}
		
		destroyTimer = 0;
		
 	} 

	protected override void OnEnable()
	{
		base.OnEnable();
		destroyTimer = 0;
		
		dead = false;
	}
	
	protected override void Update()
	{
		// On the first Update the attack is set up and then disabled at once.
		if(!attackInited)
		{
			SetAttack(true);
       		DisableAttack();
			attackInited = true;
		}
	
		if(GameMain.Instance.gameState == GameState.GameEvent &&
			!dead)
		{
			dead = true;
			
			DisableAttack();
		
			logicFSM.SendEvent("Dead");	
		}
		
		// Zero turns the lifetime off. With 2, the enemy dies on the first frame the summed
		// deltaTime passes 2 seconds.
		if(destroyTime != 0)
		{
			destroyTimer += Time.deltaTime;
			if(destroyTimer > destroyTime &&
				!dead)
			{
				dead = true;
				
				DisableAttack();
			
				logicFSM.SendEvent("Dead");	
				return;
			}
		}
	}
	
	protected override void OnTriggerEnter(Collider other) 
	{
	
		if(other.tag == "playerattack" &&
			!dead)
		{
			dead = true;
			
			DisableAttack();
		
			logicFSM.SendEvent("Dead");	
		}
	
		if(!logicFSM.ActiveStateName.Equals("float") &&
			!dead)
		{
			if(other.tag == "Player" || other.tag == "ground"
				|| other.tag == "floor2" || other.tag == "wall1" 
				|| other.tag == "wall2"|| other.tag == "LevelAttributes")
			{
				dead = true;
				
				DisableAttack();
			
				logicFSM.SendEvent("Explode");	
			
			
				return;
			}
		}
	} 
}
