/*
 * Animation event handlers for a trap: the event's intParameter picks which attack or block object
 * to switch, or which effect prefab to spawn. Enabling is gated by enableAttack and enableBlock,
 * while disabling is not, so objects can still be switched off after a flag is cleared.
 */
using UnityEngine;

public class TrapAttackHelper : MonoBehaviour {
	public GameObject parent;
	public GameObject[] attacks;
	public GameObject[] blocks;
	public GameObject[] effects;
	public bool enableAttack;
	public bool enableBlock;
	// Use this for initialization
		void Awake () {
	
		}
		void Start () {
	
		}
		void Update () {
	
		}
	
	public void EnableAttack( EasyMotion2D.SpriteAnimationEvent par )
	{
		if(enableAttack)
		{
			GlobalSystemData.SetActive(attacks[par.intParameter],true);
		}
	}
	public void DisableAttack( EasyMotion2D.SpriteAnimationEvent par )
	{
	
		GlobalSystemData.SetActive(attacks[par.intParameter],false);
		
	}
	
	public void EnableBlock( EasyMotion2D.SpriteAnimationEvent par )
	{
		if(enableBlock)
		{
			GlobalSystemData.SetActive(blocks[par.intParameter],true);
		}
	}
	public void DisableBlock( EasyMotion2D.SpriteAnimationEvent par )
	{
		GlobalSystemData.SetActive(blocks[par.intParameter],false);
		
	}
	public void InitEffect( EasyMotion2D.SpriteAnimationEvent par )
	{
	
		Quaternion rot=new Quaternion();
		// Spawns the effect 0.1 lower on z than this object, and gives any AttackHelper on it this
		// object as parent.
		GameObject effect=(GameObject)Instantiate(effects[par.intParameter],
		                                                    new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z-0.1f),
		                                                    rot);
		if(effect.GetComponent<AttackHelper>()!=null)
			effect.GetComponent<AttackHelper>().parent=gameObject;
	
	}
}
