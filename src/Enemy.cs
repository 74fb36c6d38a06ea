/*
 * Holds an enemy's combat state and turns player hits into damage, scoring, death events, hit
 * effects and AI reactions. Awake scales HP, attack power and the HP floor for difficulty, mode
 * and level once and saves the results; OnEnable and Start restore from those saved values, so a
 * re-enabled object starts full without being scaled again. A hit runs from ResovleAttack into
 * Attacked, or only into attackEffect when the AI's Defence blocks it. Attacked rolls a crit,
 * scores and applies damage, reports a kill once, plays effects, updates the counters that allow
 * the next launch into the air, and then calls the EnemyAI handler for the attack type. Update
 * re-arms the enemy's own hitboxes on the first frame after each enable and runs the launch
 * recovery timer for Normal rank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Rank selects the QTE branch in Attacked, the anti-juggle counting and the GetPhantomDamage
    /// share; None matches no branch, so GetPhantomDamage returns 1 for it.
    /// </summary>
    public enum EnemyRank
    {
        None, Normal, Leader, Elite, Boss
    }

    // use for config system
    public enum EnemyType
    {
        Enemy, Trap, Flying,
    }

    //入场过渡方式
    public enum EnterSence
    {
        None, //直接进入正常状态
        Walk,//向左走入场景
        Special,//特殊动画
        Random,//随机
        Flying,
    }

    /// <summary>
    /// Key passed to the enemy data unlock, the kill counter and the kill achievement in
    /// PostDeadEvent.
    /// </summary>
    public int enemyID = 0;
    public EnemyRank rank = EnemyRank.None;
    public EnemyType type = EnemyType.Enemy;

    /// <summary>
    /// ResovleAttack applies hits only while this or testMode is true; OnDisable sets it back to
    /// false.
    /// </summary>
    public bool enableAI = false;
    public bool testMode = false;

    [System.NonSerialized] public bool ignoreCollision;

    public string Name;
    public float weight = 100;

    // set to false means the enemy cannot react to aircombo.
    // (stay on ground)
    public bool CanAttackToAir;

    // set to false means player cannot repel attack.
    public bool CanRepel;

    // set to false means the enemy will not be attacked.
    public bool CanHurt;

    /// <summary>
    /// When true, every hit that passes the Atkedable and AI checks sets the player's attackBlock,
    /// whether Defence blocks it or not.
    /// </summary>
    public bool blockAttack = false;

    //入场过渡方式
    public EnterSence enterSence = EnterSence.None;
    //入场过渡方式(在入场过渡方式为随机时使用)
    public EnterSence enterSenceTemp = EnterSence.None;
    //走入场景的持续时间
    public float enterSenceWalkTime;
    //场景过渡思考的时间
    public float thinkinTime;

    public float JumpHeight;

    public string avatar;

    //以下为战斗属性
    public int curHp;
    /// <summary>
    /// Serialized base value; Awake copies it to originalMaxhp before InitDifficultSetting
    /// overwrites it with the scaled value.
    /// </summary>
    public int MaxHp;

    public float invincibleTime;

    //受到伤害之后的反应
    [System.NonSerialized]
    public float attackpower = 1;

    [System.NonSerialized]
    public bool isInvincible = false;
    //受到攻击冷却时间
    [System.NonSerialized]
    public float lastAttackTime;

    //属性赋值后的动作。可以理解为每帧执行的方法
    [System.NonSerialized]
    public EnemyAI enemyAI;

    [System.NonSerialized]
    public PlayMakerFSM logicFSM;

    /// <summary>
    /// Written by Attacked's crit roll and passed on to attackEffect; ResovleAttack clears it after
    /// Attacked returns.
    /// </summary>
    [System.NonSerialized]
    public bool isCrit;

    //抗击打
    private int resetHitCount = 6;
    /// <summary>
    /// toAirReset true means a ToAir hit may launch the enemy, and a launch sets it to false. While
    /// it is false, a Normal enemy becomes launchable again after 6 hits of any type; Elite and
    /// Leader need 2 Heavy, Blow or ToGround hits.
    /// </summary>
    private int resetHeavyHitCount = 2;
    /// <summary>
    /// Normal rank only: Update adds frame time while toAirReset is false and sets it true after
    /// more than 3 seconds.
    /// </summary>
    private float resetTime = 3;

    // use for skill
    [System.NonSerialized]
    public bool applyYForce = true;

    //判断玩家硬直的bool
    [System.NonSerialized]
    public bool toAirReset = false;
    /// <summary>
    /// initFlags and a successful ToAir hit both zero this and resetTimeTemp, so each launch starts
    /// a fresh count and timer.
    /// </summary>
    private int resetHitCountTemp = 0;
    private float resetTimeTemp = 0;

    /// <summary>
    /// Filled by InitAttack in Awake with the AttackProperty components under this object.
    /// </summary>
    public List<AttackProperty> attacks;

    [NonSerialized]
    public GameObject ActLayer;

    /// <summary>
    /// Sum of the positive forces passed to ApplyYForce since the last initFlags or LieDownReset.
    /// </summary>
    private float totalYForce = 0;

    /// <summary>
    /// Cap used in single-player mode while the current player is Shang; the Hun cap below applies
    /// in every other case.
    /// </summary>
    private float maxYForce_shang = 8000;

    private float maxYForce_hun = 3000;
    
    /// <summary>
    /// Scaled values saved by InitDifficultSetting; ResetHPAP restores from them on every enable.
    /// </summary>
    protected int intHp;
    protected float intpAP;
    /// <summary>
    /// Unscaled MaxHp, so GetPhantomDamage's share does not depend on difficulty.
    /// </summary>
    protected int originalMaxhp;

    public bool dynamicCreated;

    /// <summary>
    /// attackEffect uses an override only when its PsEffect or attackedEffect array is non-empty;
    /// otherwise it uses the attack's own effect.
    /// </summary>
    public HitEffect overrideHitEffect;
    public HitEffect overrideDefenceEffect;
    public HitEffect overrideCritHitEffect;

    /// <summary>
    /// HP floor below zero: GetDamage clamps curHp at -HPdeadline, ResovleAttack ignores hits at
    /// that floor, and CalculateAttScores caps scored damage at curHp + HPdeadline.
    /// InitDifficultSetting scales HPdeadline.
    /// </summary>
    [NonSerialized]
    public int HPdeadlineConst = 200;
    [NonSerialized]
    public int HPdeadline = 0;

    /// <summary>
    /// False makes the next Update run SetAttack(true) and then DisableAttack.
    /// </summary>
    protected bool attackInited = false;

    #region mono
    CurPlayer curPlayer;

    protected virtual void Awake()
    {
        initFlags();

        // Must come before InitDifficultSetting, which overwrites MaxHp with the scaled value.
        originalMaxhp = MaxHp;

        // Starting again from the constant keeps the scaling based on 200.
        HPdeadline = HPdeadlineConst;
        InitDifficultSetting();

        // InitAttack sets attackInited to true, but OnEnable runs after Awake and sets it back to
        // false.
        attacks = new List<AttackProperty>();
        InitAttack();

        // May be null; Start and ShowDamage check it before use.
        battleInfo = GetComponent<BattleInfo>();

        EasyMotion2D.SpriteAnimation[] anis = GetComponentsInChildren<EasyMotion2D.SpriteAnimation>();
        foreach(EasyMotion2D.SpriteAnimation ani in anis)
        {
            ani.correctTransform = true;
        }
    }
    
    /// <summary>
    /// For the enemies driven by a "LogicFSM" and an EnemyAI: finds both and makes the enemy
    /// hittable.
    /// </summary>
    protected void InitLogic()
    {
        isInvincible = false;
        // Takes the first PlayMakerFSM named "LogicFSM". ResovleAttack reads its "Atkedable" bool,
        // so enemies that take hits need this call.
        foreach (PlayMakerFSM fsm in GetComponents<PlayMakerFSM>())
        {
            if (fsm.FsmName.Equals("LogicFSM"))
            {
                logicFSM = fsm;
                break;
            }
        }
        enemyAI = GetComponent<EnemyAI>();
    }

    protected virtual void OnEnable()
    {
        initFlags();
        // Restores the values saved in Awake; Start calls ResetHPAP again.
        ResetHPAP();
              
        // enemyAI is assigned by InitLogic, so an enemy that never ran it skips the AI reset.
        if(enemyAI!=null)
            enemyAI.AIReset();

        // Marks the enemy's own hitboxes as not inited until the next Update re-arms them;
        // ResovleAttack ignores any attack whose inited is false.
        SetAttack(false);

        attackInited = false;//each time enable, use next Update as collider turning-on signal

        // Matched by UnregisterEvent in OnDisable, so each enabled period holds one registration.
        EventManager.Instance.RegisterEvent(EventDefine.ChangePlayer, ChangePlayer);
    }

    /// <summary>
    /// On a player switch, LieDownReset makes the enemy launchable again and refills its Y force
    /// budget.
    /// </summary>
    public void ChangePlayer(EventDefine eventName, System.Object sender, System.EventArgs arg)
    {
        LieDownReset();
    }

    /// <summary>
    /// Shared by Awake and OnEnable so launch state, counters, force budget and the entry mode
    /// start fresh.
    /// </summary>
    protected void initFlags()
    {
        toAirReset = true;
        resetHitCountTemp = 0;
        resetTimeTemp = 0;

        enterSenceTemp = enterSence;
        applyYForce = true;
        totalYForce = 0;
    }

    protected virtual void InitDifficultSetting()
    {
        float APhardModifier = 1;
        float hphardModifier = 1;
        // For example, Level2 in Double mode on level 3 gives APhardModifier 2 and hphardModifier
        // 1.2 × 1.5 × (0.1 × 3 + 0.9) = 2.16.
        switch(GameMain.Instance.gameDifficult)
        {
            case GameDifficult.Level1:
                APhardModifier = 0.5f;
                hphardModifier = 0.7f;
                break;

            case GameDifficult.Level2:
                APhardModifier = 2;
                hphardModifier = 1.2f;
                break;

            case GameDifficult.Level3:
                APhardModifier = 4;
                hphardModifier = 1.5f;
                break;

            case GameDifficult.Level4:
                APhardModifier = 8;
                hphardModifier = 2f;
                break;
        }

        if(GameMain.Instance.gameMode == GameMode.Double)
            hphardModifier *= 1.5f;

        int curLevel = LevelManager.Instance.GetCurrentLevel();
        // Level 1 gives a factor of 1.0, and each further level adds 10%.
        hphardModifier *= 0.1f*curLevel+0.9f;
        // attackpower is scaled by APhardModifier, while MaxHp and HPdeadline below are scaled by
        // hphardModifier. With the example above, attackpower 1 becomes 2, MaxHp 100 becomes 216
        // and HPdeadline 200 becomes 432. A difficulty not listed in the switch leaves both
        // modifiers at 1.
        attackpower*=APhardModifier;
        // The cast drops the fraction, so 101 × 1.5 = 151.5 becomes 151.
        MaxHp = (int)(MaxHp * hphardModifier);
        // Saved for ResetHPAP, which copies these back on every enable.
        intHp = MaxHp;
        intpAP = attackpower;

        HPdeadline = (int)(HPdeadline * hphardModifier);
    }

    protected virtual void ResetHPAP()
    {
        // Returns MaxHp, curHp and attackpower to their scaled values, so damage taken before a
        // disable does not carry over.
        MaxHp = intHp;
        curHp = MaxHp;
        attackpower = intpAP;
    }

    public void LevelSetting(int level)
    {
    }

    protected void InitAttack()
    {
        // Without the includeInactive flag Unity returns only components on active objects, so
        // hitboxes must be active at Awake to be collected. Each one is deactivated right after.
        attacks.Clear();

        AttackProperty[] atts = GetComponentsInChildren<AttackProperty>();

        foreach(AttackProperty att in atts)
        {
            attacks.Add(att);
            GlobalSystemData.SetActive(att.gameObject, false);
        }

        attackInited = true;
    }

    /// <summary>
    /// Only deactivates the hitbox objects; their inited flags are left unchanged.
    /// </summary>
    protected void DisableAttack()
    {
        foreach(AttackProperty att in attacks)
        {
            GlobalSystemData.SetActive(att.gameObject, false);
        }
    }

    protected void SetAttack(bool val)
    {
        foreach(AttackProperty att in attacks)
        {
            // Skips entries whose objects have been destroyed.
            if(att != null)
            {
                att.inited = val;
            }
        }
    }

    protected virtual void Start() 
    {
        
        // Runs after OnEnable, so HP is restored twice on the first enable.
        ResetHPAP();

        if(battleInfo != null)
        {
            // The enemy's HP bar stays hidden; damage numbers still go through battleInfo.
            battleInfo.enableEnemyHpBar = false;
        }
    }

    protected virtual void OnDrawGizmos()
    {
    }

    protected virtual void Update()
    {
        // The first Update after each enable sets inited on all hitboxes and deactivates them.
        if(!attackInited)
        {
            SetAttack(true);
            DisableAttack();
            attackInited = true;
        }

        // Only Normal rank recovers with time; Elite and Leader recover through hit counts, and
        // every rank recovers through forced resets.
        if(!toAirReset && rank == EnemyRank.Normal)
        {
            resetTimeTemp += Time.deltaTime;
            if(resetTimeTemp > resetTime)
            {
                toAirReset = true;
            }
        }
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
            
    }
        
    protected virtual void OnDisable()
    {
        enableAI = false;

        // Clearing this lets the kill be reported again when the object is enabled again.
        firstKill = false;

        EventManager.Instance.UnregisterEvent(EventDefine.ChangePlayer, ChangePlayer);
    }
    #endregion
    #region trigger area
    // 反应碰撞吐出buff
    protected virtual void ResovleBuff(Collider other)
    {
        // The collider must carry a BuffProperty; the buff is created with this enemy.
        other.gameObject.GetComponent<BuffProperty>().createBuff(this);
    }

    // 反应攻击
    protected virtual void ResovleAttack(Collider other)
    {
		AttackProperty parentProperty = other.GetComponent<AttackProperty>();
		// Attacks that Update has not armed are ignored.
		if(!parentProperty.inited) return;

		// At or below -HPdeadline further hits are ignored.
		if(curHp <= -HPdeadline)
		{
			return;
		}

		// The LogicFSM's "Atkedable" bool gates every hit.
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
				// damage is applied. A trap has no EnemyAI and takes the hit without the roll.
				if(enemyAI == null || !enemyAI.Defence(parentProperty))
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

    /// <summary>
    /// Special cases for chargeDash and Lock return early. Otherwise the order is: dash counter,
    /// crit roll, killing force and combo, damage and kill report, effects, anti-juggle counters,
    /// then the AI reaction.
    /// </summary>
    public virtual void Attacked(Collider other)  //attack real, corresponds to resovle attack, and 'Ouch' figure
    {
        AttackProperty attpropety = other.GetComponent<AttackProperty>();

        // A chargeDash while Hun is active only advances Hun's behaviour FSM and stops his
        // movement; no damage is applied.
        if(attpropety.attackedType == AttackType.chargeDash && DataManager.Instance.player.curPlayer == CurPlayer.Hun)
        {
            DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogicHun.SendEvent("NextLevel");
            DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().moveOffset = Vector3.zero;
            return;
        }

        // Lock queues this object for a delayed attack with GameHandler and gives it to the AI; no
        // damage is applied now. Every rank except Boss becomes launchable.
        if(attpropety.attackedType == AttackType.Lock)
        {
            if(!toAirReset && rank != EnemyRank.Boss)
                toAirReset = true;

            GameHandler.Instance.AddDelayAttackObject(gameObject);
            GameHandler.Instance.specialDelayAttackCollider = other;
            enemyAI.HandleAttackLock(attpropety);
            return;
        }

        // Every hit that reaches this point counts; on the fifth, the count goes back to 0 and
        // Dash1 is set.
        DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogicHun.FsmVariables.GetFsmInt("DashAttackCount").Value++;
        if(DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogicHun.FsmVariables.GetFsmInt("DashAttackCount").Value >= 5)
        {
            DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogicHun.FsmVariables.GetFsmInt("DashAttackCount").Value = 0;

            DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogicHun.FsmVariables.GetFsmBool("Dash1").Value = true;
        }

        // A chargeDash from the other character only sends DashHit after being counted.
        if(attpropety.attackedType == AttackType.chargeDash)
        {
            DataManager.Instance.player.playerObject.GetComponent<PlayMakerFSM>().SendEvent("DashHit");
            return;
        }

        // Reseeding with the frame number gives hits in the same frame the same roll sequence;
        // this first roll is replaced below.
        UnityEngine.Random.seed = Time.frameCount;
        int r = UnityEngine.Random.Range(0, 100);

        // Killing force goes to the attacking character only when the attack's father has a
        // PlatformerController.
        if(attpropety.father && attpropety.father.GetComponent<PlatformerController>())
        {
            DataManager.Instance.player.ChangeKillingforce(attpropety.sp_add, attpropety.father.GetComponent<PlatformerController>().curPlayer);
        }

        DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().comboStartTime = Time.time;
        DataManager.Instance.player.ChangeCombo(1);

        r = UnityEngine.Random.Range(0, 100);
        int critModifier = 1;
        //这里 不区分人 不区分攻击类型 统一使用暴击
        if(r < DataManager.Instance.player.GetCritRate())
        {
            isCrit = true;
            critModifier = 2;
        }
        else
        {
            isCrit = false;
        }

        // While the combo's ex state is on, every hit on an enemy with ItemLoot drops gold.
        if (GameMain.Instance.UI.comboQuality.exStart && GetComponent<ItemLoot>())
        {
            GetComponent<ItemLoot>().DropGold();
        }


        ItemLoot itmloot = GetComponent<ItemLoot>();

        int damage = 0;
        if(!attpropety.QTEAttack)
        {
            damage = DataManager.Instance.player.CalculateDameage(attpropety) * critModifier;
            CalculateAttScores(damage, attpropety);

            GetDamage(damage, isCrit);
            // A kill is curHp at 0 or below, as the AI's death check. firstKill makes the death
            // event fire at most once until OnDisable clears it.
            if(curHp <= 0 && !firstKill)
            {
                firstKill = true;
                // The killer is recorded only when the attacker is not another Enemy.
                if(itmloot && attpropety.father!=null && !attpropety.father.GetComponent<Enemy>())
                {
                    itmloot.killer = attpropety.father;
                }
                PostDeadEvent();
            }
        }
        else
        {
            // For QTE attacks, a Normal enemy dies outright and scores MaxHp, which
            // CalculateAttScores caps at curHp + HPdeadline. Other ranks take the damage,
            // multiplied by hunHuanShaModifier when Hun attacks: 100 with a modifier of 1.5 gives
            // 150.
            damage = DataManager.Instance.player.CalculateDameage(attpropety) * critModifier;
            if(rank == EnemyRank.Normal)
            {
                CalculateAttScores(MaxHp, attpropety);
                InstantDeath(true);
                if(curHp <= 0 && !firstKill)
                {
                    firstKill = true;
                    if(itmloot)
                    {
                        itmloot.killer = attpropety.father;
                    }
                    PostDeadEvent();
                }
            }
            else if(rank == EnemyRank.Leader )
            {
                if(attpropety.father.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
                    damage = (int)((float)damage*attpropety.father.GetComponent<PlatformerController>().hunHuanShaModifier);

                CalculateAttScores(damage, attpropety);

                GetDamage(damage, isCrit);
                if(curHp <= 0 && !firstKill)
                {
                    firstKill = true;
                    if(itmloot)
                    {
                        itmloot.killer = attpropety.father;
                    }
                    PostDeadEvent();
                }
            }
            else if(rank == EnemyRank.Elite)
            {
                if(attpropety.father.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
                    damage = (int)((float)damage*attpropety.father.GetComponent<PlatformerController>().hunHuanShaModifier);

                CalculateAttScores(damage, attpropety);
                GetDamage(damage, isCrit);
                if(curHp <= 0 && !firstKill)
                {
                    firstKill = true;
                    if(itmloot)
                    {
                        itmloot.killer = attpropety.father;
                    }
                    PostDeadEvent();
                }
            }
            else if(rank == EnemyRank.Boss)
            {
                if(attpropety.father.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
                    damage = (int)((float)damage*attpropety.father.GetComponent<PlatformerController>().hunHuanShaModifier);

                CalculateAttScores(damage, attpropety);

                GetDamage(damage, isCrit);
                if(curHp <= 0 && !firstKill)
                {
                    firstKill = true;
                    if(itmloot)
                    {
                        itmloot.killer = attpropety.father;
                    }
                    PostDeadEvent();
                }
            }
        }

        // Effects play on every hit that reaches here, including the killing one.
        attackEffect(attpropety, isCrit, false, other);

        // 抗击打相关
        if(!toAirReset)
        {
            if(rank == EnemyRank.Normal)
            {
                resetHitCountTemp++;
                if(resetHitCountTemp >= resetHitCount)
                {
                    toAirReset = true;
                }
            }
            else if(rank == EnemyRank.Elite || rank == EnemyRank.Leader)
            {
                if(attpropety.attackedType == AttackType.Heavy || attpropety.attackedType == AttackType.Blow || attpropety.attackedType == AttackType.ToGround)
                {
                    resetHitCountTemp++;
                    if(resetHitCountTemp >= resetHeavyHitCount)
                    {
                        toAirReset = true;
                    }
                }
            }
        }

        //攻击反馈
        // A trap has no EnemyAI to play the reaction.
        if(enemyAI == null) return;
        // For None, Normal, Heavy and Blow, non-Normal ranks react only while their Y force budget
        // lasts or once curHp is negative. ToGround always reacts. ToAir needs toAirReset and
        // CanAttackToAir, or negative curHp, and starts a new launch cycle.
        switch(attpropety.attackedType)
        {
            case AttackType.None:
                if(applyYForce || rank == EnemyRank.Normal || curHp < 0)
                {
                    enemyAI.HandleAttackNone(attpropety);
                }
                break;
            case AttackType.Normal:
                if(applyYForce || rank == EnemyRank.Normal || curHp < 0)
                {
                    enemyAI.HandleAttackNormal(attpropety);
                }
                break;
            case AttackType.Heavy:
                if(!toAirReset && rank == EnemyRank.Normal)  //面粉为什么会傻站着，因为重击->ai被控住了，而toair和ToGround部分的代码没有ResetToAir->toAirReset=true;
                    //PS：ai里控住后用switchoff会导致collider不enabled，normal attacked无法响应
                    toAirReset = true;
                if(applyYForce || rank == EnemyRank.Normal || curHp < 0)
                {
                    enemyAI.HandleAttackHeavy(attpropety);
                }
                break;
            case AttackType.Blow:
                if(!toAirReset && rank == EnemyRank.Normal)
                    toAirReset = true;
                if(applyYForce || rank == EnemyRank.Normal || curHp < 0)
                {
                    enemyAI.HandleAttackBlow(attpropety);
                }
                break;
            case AttackType.ToGround:
                if(!toAirReset && rank == EnemyRank.Normal)
                    toAirReset = true;

                enemyAI.HandleAttackToGround(attpropety);
                break;
            case AttackType.ToAir:
                if((toAirReset && CanAttackToAir) || (curHp < 0))
                {
                    toAirReset = false;
                    resetHitCountTemp = 0;
                    resetTimeTemp = 0;
                    enemyAI.HandleAttackToAir(attpropety);
                }
                else
                {
                    Debug.Log("can to air");
                }
                break;
        }
    }

    // 压死用
    public int GetPhantomDamage()
    {
        // Shares of the unscaled max HP: with originalMaxhp 5000, Leader 500, Elite 250, Boss 100.
        // Normal gets 9999 and any other rank 1.
        if(rank == EnemyRank.Normal)
        {
            return 9999;
        }
        else if(rank == EnemyRank.Leader)
        {
            return (int)((float)originalMaxhp * 0.1);
        }
        else if(rank == EnemyRank.Elite)
        {
            return (int)((float)originalMaxhp * 0.05);
        }
        else if(rank == EnemyRank.Boss)
        {
            return (int)((float)originalMaxhp * 0.02);
        }
        return 1;
    }

    public void InstantDeath(bool showdamage)
    {
        // Leaves curHp at exactly -1 whatever its value was, which is enough to pass the curHp <= 0
        // kill check.
        curHp -=(curHp + 1);
        // Shows a fixed 9999 critical popup with multiplier 1 and no offset.
        if(showdamage)
            ShowDamage(1, new Damage(9999, Damage.DamageType.Critical), false);
    }

    //伤害
    public void GetDamage(int damage, bool critical)
    {
        // A Boss ignores all damage while the player's HP is below zero.
        if(DataManager.Instance.player.GetCurHP()<0 && rank == EnemyRank.Boss)
        {
            return;//boss一旦出现经验就不漏了 不打了
        }
            
        curHp -= damage;
        // With HPdeadline 432, curHp 50 and damage 1000, curHp would be -950 and is clamped to
        // -432. The popup still shows the full 1000.
        if(curHp < -HPdeadline)
        {
            curHp = -HPdeadline;
        }

        Damage damagetemp = null;
        if(critical)
        {
            damagetemp = new Damage(damage, Damage.DamageType.Critical);
        }
        else
        {
            damagetemp = new Damage(damage, Damage.DamageType.Normal);
        }

        ShowDamage(14, damagetemp, true);
    }

    //Heal
    public void GetHealth(int health)
    {
        // A dead enemy at 0 HP or below cannot be healed.
        if(curHp <= 0)
        {
            return;
        }
        curHp += health;
        if(curHp >= MaxHp)
        {
            // With curHp 90, MaxHp 100 and a heal of 30, curHp becomes 100, but the popup still
            // shows 30.
            curHp = MaxHp;
        }

        ShowDamage(14, new Damage(health, Damage.DamageType.Heal), false);
    }

    public virtual void ShowDamage(int multi, Damage damage, bool offset)
    { 
        // damage text style = 14:/U8_12 flat/f:8,8//p:100,2,5,0.7

        if(battleInfo && battleInfo.enabled)
            battleInfo.AddDamage(multi, damage, offset);
    }

    /// <summary>
    /// Unlocks the enemy's data entry, adds to its kill count and checks the kill achievement.
    /// Attacked calls this at most once per enabled period through firstKill.
    /// </summary>
    protected virtual void PostDeadEvent()
    {
        if(GetComponent<Enemy>())
        {
            EyeDataManager.Instance.enemyData.UnlockEnemy(GetComponent<Enemy>().enemyID);
        }
        EyeDataManager.Instance.enemyData.AddTotalKillTimes(enemyID);
        AchievementManager.Instance.Achievement_KillEnemy(enemyID);

    }   
    #endregion
    #region sp funcs

    //使敌人进入倒地状态
    public void LieDownReset()
    {
        // Makes the enemy launchable again and refills its Y force budget.
        toAirReset = true;
        applyYForce = true;
        totalYForce = 0;
    }

    /// <summary>
    /// With the Hun cap of 3000, forces of 1200, 1200 and 1200 add up to 3600. The third call
    /// pushes the total past the cap and turns applyYForce off. Non-positive forces, and any force
    /// after that point, are only logged.
    /// </summary>
    public void ApplyYForce(float force)
    {
        if(applyYForce && force > 0)
        {
            totalYForce += force;
            float maxForce = 0;
            if(GameMain.Instance.gameMode == GameMode.Single)
            {
                if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
                    maxForce = maxYForce_shang;
                else
                    maxForce = maxYForce_hun;
            }
            else
                maxForce = maxYForce_hun;

            if(totalYForce > maxForce)
                applyYForce = false;
        }
        else
        {
            Debug.Log("apply force : false");
        }
    }

    // 计入character score.疑似会防止计分膨胀，总计生命值-200以下的不算了
    public void CalculateAttScores(int damage, AttackProperty attpropety)
    {
        // attpropety because you add to character score mainly when 
        // you hit relevant enemies.

        if(attpropety.father == null)
        {
            Debug.LogWarning("null attack father!!");
            return;
        }
        if(attpropety.father != null && attpropety.father.GetComponent<Enemy>())
        {
            return;
        }
        // With curHp 50 and HPdeadline 200, a 400 damage hit scores only 250, so hits past the
        // floor add nothing.
        if(damage > curHp + HPdeadline)
        {
            damage = curHp + HPdeadline;
        }


        LevelManager.Instance.CalculateAttScores(damage, attpropety);


        GameMain.Instance.UI.comboQuality.UpdateComboQuality(attpropety);
    }

    /// <summary>
    /// Plays either the defence, crit or normal hit effects. Each path calls the matching
    /// EffectManager effect, picks an override or the attack's effect, and spawns its PsEffect
    /// prefabs 0.1 lower on z. It also spawns its attackedEffect entries at the positions and
    /// rotations given by their RandCircle and RandRotion.
    /// </summary>
    protected virtual void attackEffect(AttackProperty attpropety, bool isCrit, bool blocked, Collider other)
    {
        //生成人物攻击效果
        Vector3 effectCenter;
        // Ultimate effects centre on the enemy; other hits use the point on the attacking
        // collider's bounds closest to the enemy.
        if(attpropety.skillType == SkillType.Ultimate)
        {
            effectCenter = transform.position;
        }
        else
        {
            effectCenter = other.ClosestPointOnBounds( transform.position );
        }

        Quaternion rotation = transform.rotation;

        if(blocked)
        {
            EffectManager.Instance.CommonDefenseEffect(attpropety);
            HitEffect effectSetting;
            if(overrideDefenceEffect.PsEffect.Length > 0 || overrideDefenceEffect.attackedEffect.Length > 0)
            {
                effectSetting = overrideDefenceEffect;
            }
            else
            {
                effectSetting = attpropety.defenseEffect;
            }


            if(effectSetting.PsEffect != null)
            {
                foreach(GameObject fle in effectSetting.PsEffect)
                {
                    Instantiate(fle, new Vector3(effectCenter.x, effectCenter.y, effectCenter.z - 0.1f), new Quaternion());
                }
            }
            foreach(AttackedEffict ed in effectSetting.attackedEffect)
            {
                // Reseeding before each entry with the frame plus the integer x position gives
                // every entry in one call the same seed.
                UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
                Instantiate(ed.attackedEffict, ed.RandCircle( effectCenter), ed.RandRotion( rotation));
            }
        }
        else
        {
            if(isCrit)
            {
                EffectManager.Instance.CommonCritHitEffect(attpropety);
                HitEffect effectSetting;
                if(overrideCritHitEffect.PsEffect.Length > 0 || overrideCritHitEffect.attackedEffect.Length > 0)
                {
                    effectSetting = overrideCritHitEffect;
                }
                else
                {
                    effectSetting = attpropety.critHitEffect;
                }

                if(effectSetting.PsEffect != null)
                {
                    foreach(GameObject fle in effectSetting.PsEffect)
                    {
                        Instantiate(fle, new Vector3(effectCenter.x, effectCenter.y, effectCenter.z - 0.1f), new Quaternion());
                    }
                }
                foreach(AttackedEffict ed in effectSetting.attackedEffect)
                {
                    UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
                    Instantiate(ed.attackedEffict, ed.RandCircle( effectCenter), ed.RandRotion( rotation));
                }
            }
            else
            {
                EffectManager.Instance.CommonHitEffect(attpropety);
                HitEffect effectSetting;
                if(overrideHitEffect.PsEffect.Length > 0 || overrideHitEffect.attackedEffect.Length > 0)
                {
                    effectSetting = overrideHitEffect;
                }
                else
                {
                    effectSetting = attpropety.hitEffect;
                }

                if(effectSetting.PsEffect != null)
                {
                    foreach(GameObject fle in  effectSetting.PsEffect)
                    {
                        Instantiate(fle, new Vector3(effectCenter.x, effectCenter.y, effectCenter.z - 0.1f), new Quaternion());
                    }
                }
                foreach(AttackedEffict ed in effectSetting.attackedEffect)
                {
                    UnityEngine.Random.seed = Time.frameCount + (int)transform.position.x;
                    Instantiate(ed.attackedEffict, ed.RandCircle(effectCenter), ed.RandRotion(rotation));
                }
            }
            
        }
    }

    public void SetCollision(bool canCollision)
    {
        // Passing true makes physics ignore collisions between this enemy and the player; false
        // restores them.
        Physics.IgnoreCollision(this.gameObject.collider, DataManager.Instance.player.playerObject.collider, canCollision);
    }

    /// <summary>
    /// Read from this object in Awake; it may be absent.
    /// </summary>
    protected BattleInfo battleInfo;
    #endregion

    #region prefab stuff
    #endregion


    /// <summary>
    /// Set when the kill is first reported and cleared in OnDisable.
    /// </summary>
    bool firstKill = false;
}
