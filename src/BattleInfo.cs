/*
 * Damage holds an amount and a kind. BattleInfo queues hits through AddDamage, which scales them
 * by a multiplier and an optional ±5% jitter. Each Update spawns one damageNumber prefab per
 * queued hit at the enemy or player position, if the matching ConfigManager switch is on, and then
 * empties the queue. For enemies, Awake creates a child hp bar and hides it, and ShowBossHp hides
 * it again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AddDamage scales number on the passed instance itself, so the caller's object changes as well.
/// </summary>
public class Damage
{
	public enum DamageType{
		Normal,//普通
		Critical,//暴击
		Heal//治疗
	}
	public int number;
	public DamageType type;

	public Damage(int _number, DamageType _type)
	{
		number = _number;
		type = _type;
	}
}

//显示怪物和角色受到的伤害
public class BattleInfo : MonoBehaviour {

	//伤害显示目标：0-敌人，1-玩家
	public enum Target{
		Enemy,
		Player,
	}
	public Target target;

	private List<Damage> damageList = new List<Damage>();
	[System.NonSerialized] 
	public bool showbosshp;

	public Enemy enemy;
	public HunStatus hun;
	public ShangStatus shang;

	public GameObject damageNumber;

	public GameObject enemyHpBar;
	[System.NonSerialized] public 
	EnemyHpBar enemyHpBarRef;
	
	//显示伤害的位置偏移量
	public Vector3 numberOffSet = new Vector3(0,1,-1);

	//血条位置偏移量
	public Vector3 hpBarOffset =  new Vector3(0,1,-1);
	public BoxCollider bodyBox;
	/// <summary>
	/// The hp bar is created in Awake, so enemyHpBarRef exists before Update uses it; bodyBox is
	/// passed on only when one is assigned.
	/// </summary>
	void Awake()
	{
        if(target == Target.Enemy)
		{
			//为敌人实例化血槽
			GameObject o = Instantiate(enemyHpBar) as GameObject;
			o.transform.parent = transform;

			enemyHpBarRef = o.GetComponent<EnemyHpBar>();
			if(bodyBox)
			{
				enemyHpBarRef.bodyBox = bodyBox;
			}
			
			enemyHpBarRef.offSet = hpBarOffset;
			//隐藏血量
			enableEnemyHpBar = false;
		}
	}

	void Start()
	{
		
        if(target == Target.Enemy)
		{
			enemy = GetComponent<Enemy>();
		}
		else if(target == Target.Player)
		{
            // At most one status is fetched: if a HunStatus is found while hun is unset, shang is
            // not looked up.
            if (hun == null&&GetComponent<HunStatus>()!=null)
            {
                hun = GetComponent<HunStatus>();
            }
            else if (shang == null && GetComponent<ShangStatus>()!=null)
            {
                shang = GetComponent<ShangStatus>();
            }
        }
	}

    /// <summary>
    /// Write-only. The value reaches the bar only when enemy hp bars are enabled in ConfigManager,
    /// so hiding is skipped too when that switch is off.
    /// </summary>
    public bool enableEnemyHpBar
	{
		set
		{
            if(ConfigManager.Instance.enableEnemyHPBar)
			enemyHpBarRef.ToggleEnemyBar(value);
		}
	}

	void OnEnable()
	{
		showbosshp = false;
	}

	void Update()
	{
        if (target == Target.Enemy)
        {
            // The offset is copied every frame so edits to hpBarOffset take effect immediately.
            enemyHpBarRef.offSet = hpBarOffset;
            if (damageList.Count > 0&&ConfigManager.Instance.enableEnemyDamage)
            {
                foreach (Damage _damage in damageList)
                {
                    GameObject o = Instantiate(damageNumber) as GameObject;
                    o.GetComponent<DamageNum>().ShowNum(_damage.number, _damage.type);
                    o.transform.position = enemy.transform.position + numberOffSet;
                }
				
            }
        }
        else if (target == Target.Player)
        {
            if (damageList.Count > 0 && ConfigManager.Instance.enablePlayerDamage)
            {
                foreach (Damage _damage in damageList)
                {
                    GameObject o = Instantiate(damageNumber) as GameObject;
                    o.GetComponent<DamageNum>().ShowNum(_damage.number, _damage.type);
                    // Position comes from hun first, then shang; if neither is set, the number
                    // stays where it was spawned.
                    if (hun != null)
                    {
                        o.transform.position = hun.transform.position + numberOffSet;
                    }
                    else if (shang != null)
                    {
                        o.transform.position = shang.transform.position + numberOffSet;
                    }
                }
            }
		}
		
		// The queue is cleared even when display is disabled, so old hits are never shown later.
		damageList.Clear();
	}
	
	//显示Boss血条
	public void ShowBossHp()
	{
		showbosshp = true;

		//隐藏头顶血条
		enableEnemyHpBar = false;
	}
	
	/// <summary>
	/// 增加伤害数字。
	/// </summary>
	/// <param name="multi">倍率数。</param>
	/// <param name="_damage">伤害值。</param>
	/// <param name="offset">是否+-5%偏移值</param>
	public void AddDamage(int multi, Damage _damage, bool offset)
	{
		// E.g. 200 with multi 2 becomes 400; a random factor of 3 adds (int)(3*400/100) = 12,
		// giving 412. The cast truncates toward zero.
		_damage.number *= multi;
		if(offset)
		{
			float offset2 = AIUtil.GetRandomFloat(-5, 5) * _damage.number / 100;
			_damage.number += (int)offset2;
		}
		damageList.Add(_damage);
	}
}
