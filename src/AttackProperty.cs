/*
 * Holds the tuning data for one attack hitbox, plus the serializable effect and rate records it
 * uses. Awake deepens any box collider on the object. OnEnable clears the per-activation flags
 * each time the hitbox is switched on.
 */
using System;
using UnityEngine;
/// <summary>
/// 攻击属性
/// </summary>
public class AttackProperty : MonoBehaviour
{
	public GameObject father;				//攻击单位
	public bool QTEAttack;					//是否是QTE攻击
	public bool canUse = true;				//可用？
	public int skillID;
	public float Lv1 = 1.0f;			//伤害！		1-没有技能
	public float Lv2 = 1.5f;
	public float Lv3 = 2.0f;
	public float minPower;					//伤害1
	public float maxPower;					//伤害2
	public int mp_use=0;						//蓝耗
	public int sp_use=0;						//怒气消耗（必杀时为目标怒气值）
	public int sp_add=0;
	public float movementX;					//水平键位移
	public float movementY;					//垂直击飞值
	public float movementVector;				//被击飞速度
	public AttackType attackedType;				//攻击方式（重击 击飞）
	public float lockTime;					//受伤僵直时间
	public BlowType blowType;
	public int dir;					// 0-横向攻击， 1-竖向攻击
	public SkillType skillType;
	public HitEffect attackEffect;
	public HitEffect defenseEffect;
	public HitEffect hitEffect;
	public HitEffect critHitEffect;
	public Enemy.EnemyType sourceType;
	public bool inited = true;
	public bool isCal = false;
	public bool specialCal=false;
	public float calValue = 0;
	public bool stay = true;
	/// <summary>
	/// NonSerialized keeps these two flags out of saved data, and OnEnable resets them.
	/// </summary>
	[NonSerialized]
	public bool hunHit = false;//是否击中混沌
	[NonSerialized]
	public bool shangHit = false;//击中伤害球
	
	public bool canBeQTE = true;
	public AttackProperty () {}
	public bool oneHit=true;
	void Awake(){
		if(gameObject.GetComponent<BoxCollider>()){
			BoxCollider boxc = gameObject.GetComponent<BoxCollider>();
			// Only the z size changes, to 200, so the box covers a wide depth range while x and y
			// keep their authored values.
			boxc.size = new Vector3(boxc.size.x,boxc.size.y,200f);
		}
	}
	
	/// <summary>
	/// This runs on every enable, so a hitbox switched off and on again starts with isCal, hunHit
	/// and shangHit all false.
	/// </summary>
	void OnEnable(){
		isCal = false;
		hunHit = false;
		shangHit = false;
	}
}

[Serializable]
public class HitEffect{
	public Vector3 Shake;
	public float FocusPlus;
	public float amountTo;
	public GameObject[] PsEffect;
	public AttackedEffict[] attackedEffect;
	public float Time = 0.01f;
	public float Delay = 1.0f;
}

[Serializable]
public class PropertyAttack
{
	public int rate;
	public int time;
	public int power;
}
