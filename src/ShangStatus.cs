/*
 * Each frame, Update checks the human's HP in DataManager, runs the death flow once for the
 * current game mode, and refreshes isStiff from lastAttackTime. OnTriggerEnter sorts incoming
 * colliders by tag, one-hit flag, god and stiff state and game mode, then sends the hit to a dash
 * counter, the sword group's defense, or Attacked. Attacked takes HP, spawns hit effects and
 * knocks the human back: ApplyDir picks the side, ApplyForce writes MovementX and MovementY into
 * the FSM, and a state event follows. Attacked stamps lastAttackTime, which opens a StiffTime
 * window in which later hits are ignored. Awake must find the "LogicFSMShang" FSM on player before
 * any of this runs.
 */
using UnityEngine;

/// <summary>
/// The Shang twin of HunStatus: handles the human character being hit: damage, knockback, hit
/// effects and death handling for single, co-op and versus modes. It repeats HunStatus's rules for
/// Shang rather than deriving from it, because the game finds the two by type (BattleInfo,
/// Buff.SetTarget, QTEAction) and a ShangStatus must never answer for a HunStatus.
/// </summary>
public class ShangStatus : MonoBehaviour 
{
    /// <summary>
    /// Set through IsGod; while true, OnTriggerEnter lets no damaging hit through.
    /// </summary>
    public bool isGod = false;
    /// <summary>
    /// Super armour: Attacked still takes HP and plays effects, but returns before any knockback or
    /// hit state.
    /// </summary>
    public bool isBati = false;
    [System.NonSerialized]
    public float lastrecoverytime = 0f;
    [System.NonSerialized]
    public PlayMakerFSM LogicFSM;
    /// <summary>
    /// Seconds after a hit during which isStiff stays true and further hits are ignored.
    /// </summary>
    public float StiffTime;
    [System.NonSerialized]
    public bool isStiff = false;
    /// <summary>
    /// The object carrying the FSMs, the PlatformerController and the CharacterController whose
    /// isGrounded decides whether a hit counts as an air hit.
    /// </summary>
    public GameObject player;
    [System.NonSerialized]
    public float lastAttackTime;
    [System.NonSerialized]
    public float statusUpdateTime = 0f;
    /// <summary>
    /// Prefab spawned in co-op when the human dies while Hun is still alive.
    /// </summary>
    public GameObject countDownNum;

    PlatformerController controller;

    [System.NonSerialized]
    public float extraHpPrecentage = 0f;
    [System.NonSerialized]
    public float reducePoisonDamage = 0f;
    [System.NonSerialized]
    public float reduceFireDamage = 0f;

    /// <summary>
    /// Picks the PlayMaker FSM named "LogicFSMShang" from the player; if none matches, LogicFSM stays
    /// null and every SendEvent below fails.
    /// </summary>
    void Awake()
    {
        lastAttackTime = 0.0f;
        foreach(PlayMakerFSM plfsm in player.GetComponents<PlayMakerFSM>())
        {
            if(plfsm.FsmName == "LogicFSMShang")
            {
                LogicFSM = plfsm;
            }
        }
        controller = player.GetComponent<PlatformerController>();
    }

    void Start()
    {
    }
    
    public void IsGod(bool god)
    {
        if(god == true)
        {
            isGod = true;
        }
        else
        {
            isGod = false;
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        // Setting status to Die inside each branch makes this block run on only one frame per
        // death. Before that happens, each mode sends "Die" to the FSM.
        if (DataManager.Instance.player.shangData.playerdata.cur_hp <= 0 && DataManager.Instance.player.shangData.playerdata.status != PlayerStatus.Die)
        {
            // Level IDs 90117 to 90126 open TowerRankWindow, 90106 to 90113 open
            // BossRushDieWindow, and any other level opens DieWindow.
            if (GameMain.Instance.gameMode == GameMode.Single)
            {
                //打开战斗结算界面
                if (LevelManager.Instance.curLevelID >= 90117 && LevelManager.Instance.curLevelID <= 90126)
                {
                    GameObject.Find("TowerRankWindow").GetComponent<PlayMakerFSM>().SendEvent("ShowMenu");                    
                }
                else if (LevelManager.Instance.curLevelID >= 90106 && LevelManager.Instance.curLevelID <= 90113)
                {
                    GameObject.Find("BossRushDieWindow").GetComponent<PlayMakerFSM>().SendEvent("ShowWindow");
                }
                else
                {
                    GameObject.Find("DieWindow").GetComponent<DieWindow>().ShowWindow();
                }
                LogicFSM.SendEvent("Die");
                EventManager.Instance.PostEvent(EventDefine.PlayerDead, this);
                // The collider is turned off so that a dead human takes no further triggers.
                GetComponent<BoxCollider>().enabled = false;
                //保存数据
                DataManager.Instance.player.shangData.playerdata.status = PlayerStatus.Die;
                // Only single mode counts deaths into the level grade.
                LevelManager.Instance.tempGrade.deathTimes++;
            }
            else if (GameMain.Instance.gameMode == GameMode.Double)
            {
                //人的状态设为死亡
                LogicFSM.SendEvent("Die");
                GetComponent<BoxCollider>().enabled = false;
                //保存数据
                DataManager.Instance.player.shangData.playerdata.status = PlayerStatus.Die;

                // Co-op fails only when Hun's HP is also at 0 or below. Unlike single mode, any
                // level outside the tower range opens BossRushDieWindow here.
                if (DataManager.Instance.player.hunData.playerdata.cur_hp <= 0)
                {//鬼的状态为死亡，人鬼都死亡了，关卡失败，弹出结算菜单
                    if (LevelManager.Instance.curLevelID >= 90117 && LevelManager.Instance.curLevelID <= 90126)
                    {
                        GameObject.Find("TowerRankWindow").GetComponent<PlayMakerFSM>().SendEvent("ShowMenu");                        
                    }
                    else
                    {
                        GameObject.Find("BossRushDieWindow").GetComponent<PlayMakerFSM>().SendEvent("ShowWindow");
                    }
                }
                else
                {//鬼的状态为活，人死亡，弹出倒计时
                    // The countdown is placed at the human's position and told which player to
                    // revive, taken from the controller's curPlayer.
                    GameObject countDown = (GameObject)Instantiate(countDownNum, transform.position, new Quaternion());
                    countDown.GetComponent<PlayerDieCountDown>().player = controller.curPlayer;
                }
            }else if (GameMain.Instance.gameMode == GameMode.Fight)
            {
                LogicFSM.SendEvent("Die");
                DataManager.Instance.player.shangData.playerdata.status = PlayerStatus.Die;
                GameObject.Find("FightDieWindow").GetComponent<PlayMakerFSM>().SendEvent("ShowWindow");
                // In versus mode the human's death scores a win for Hun.
                DataManager.Instance.player.hunWin++;
            }

        }
        // isStiff is true until more than StiffTime has passed since the last hit. With StiffTime
        // 0.5 and a hit at 10.0, it is true at 10.4 and false at 10.6. Because lastAttackTime
        // starts at 0, isStiff is also true for the first StiffTime seconds of Time.time.
        if (Time.time - lastAttackTime > StiffTime)
        {
            isStiff = false;
        }
        else
        {
            isStiff = true;
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        // Read before the tag checks because the one-hit, god and dash paths below all use it.
        AttackProperty attackProperty = other.GetComponent<AttackProperty>();
        if (other.tag == "buff")
        {//buff
            // No return follows, but a collider tagged "buff" matches none of the attack tags
            // below, so nothing else happens for it.
            ResovleBuff(other);
        }
        
        
        // A one-hit attack damages the human at most once; shangHit marks it as already spent.
        if (other.tag == "enemyattack" && attackProperty.oneHit)
        {
            //一击伤害，先检查是否已经有一击伤害了
            if (attackProperty.shangHit)
            {
                return;
            }
            // Flagging the attack on its first contact makes every later contact of the same
            // one-hit attack return above.
            attackProperty.shangHit = true;
        }

        // While the controller's playerGod is on, enemy and enemy-trap hits only show the blocked
        // effect and deal no damage. Other tags go on to the check below, which then rejects them
        // because playerGod is set.
        if (controller.playerGod)
        {//人类集气
            if (other.tag == "enemyattack" || other.tag == "enemytrapattack")
            {
                attackedEffect(attackProperty, false, true);
                return;
            }


        }
        //same logic in eneymy !!!!!!!!! be careful
        if (other.tag == "enemyattack" || other.tag == "playerattack" || other.tag == "playerattack2" || other.tag == "trapattack" || other.tag == "enemytrapattack")
        {
            // Reads isStiff as the last Update left it. A dead, god-mode or stiff human ignores
            // the hit completely.
            if (!isStiff && DataManager.Instance.player.shangData.playerdata.status != PlayerStatus.Die && !isGod && !controller.playerGod)
            {
                // In versus mode only the opponent's attack tag hurts; in other modes player
                // attacks never hurt the human.
                if(GameMain.Instance.gameMode == GameMode.Fight)
                {//fight 模式
                    // Player 1 is not hurt by "playerattack" and player 2 is not hurt by
                    // "playerattack2". Each is hurt by the other tag.
                    if (controller.thisPlayer == ThisPlayer.player1 && other.tag == "playerattack")
                    {//不打自己
                        return;
                    }
                    else if (controller.thisPlayer == ThisPlayer.player2 && other.tag == "playerattack2")
                    {//不打自己
                        return;
                    }
                }
                else {
                    if (other.tag == "playerattack" || other.tag == "playerattack2")
                    {
                        return;
                    }
                }

                // During Dash the hit never damages. A counterable attack hands its owner to the
                // FSM as HuanShaGameObject and fires "HuanSha". Any other attack is simply
                // ignored.
                if (LogicFSM.ActiveStateName == "Dash")
                {
                    if (attackProperty.canBeQTE)
                    {
                        LogicFSM.FsmVariables.GetFsmGameObject("HuanShaGameObject").Value = attackProperty.father;
                        LogicFSM.SendEvent("HuanSha");

                    }
                }
                else
                {
                    // While the sword group stands in defense with swords left, the hit spends a
                    // sword instead of HP.
                    GameObject group = LogicFSM.FsmVariables.GetFsmGameObject("SwordGroup").Value;
                    // The FSM variable may hold no object, in which case the hit goes straight to
                    // Attacked.
                    ShangSwordGroup swordGroup = group == null ? null : group.GetComponent<ShangSwordGroup>();
                    if (swordGroup != null && swordGroup.mode == ShangSwordGroup.ShangSwordMode.Defense && swordGroup.defenseList.Count > 0)
                    {
                        swordGroup.DefenseSwordAttacked(attackProperty);
                    }
                    else
                    {
                        Attacked(other);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The buff collider's BuffProperty builds its buff aimed at this ShangStatus. Attacked also
    /// calls this when the attack collider carries a BuffProperty.
    /// </summary>
    public void ResovleBuff(Collider other)
    {
        other.gameObject.GetComponent<BuffProperty>().createBuff(this);
    }
    
    void Attacked(Collider other)
    {
        AttackProperty attackProperty = other.GetComponent<AttackProperty>();
        // A hitbox whose owner is a Boss at 0 HP or below is ignored, so a dying boss deals no
        // damage.
        if (attackProperty.father != null && attackProperty.father.GetComponent<Enemy>() && attackProperty.father.GetComponent<Enemy>().rank == Enemy.EnemyRank.Boss && attackProperty.father.GetComponent<Enemy>().curHp <= 0)
        {//boss rush mode
            return;
        }
        // An AttackProperty whose inited flag is false is skipped entirely: no combo reset, no
        // stiffness, no damage.
        if (attackProperty.inited == false)
        {
            return;
        }
        //beAttacked begin

        //combo归0
        DataManager.Instance.player.SetComboNum(0);
        
        // Starts the stiffness window that Update turns into isStiff.
        lastAttackTime = Time.time;
        
        float temp = attackProperty.minPower;
        float tempRatioATK;
        // An attack with no Enemy owner, such as a trap or the other player, scales by difficulty:
        // Level1 gives 0.5, Level2 gives 2, Level3 gives 4 and Level4 gives 8. Any other
        // difficulty keeps 1. An Enemy-owned attack scales by that enemy's attackpower instead.
        if(attackProperty.father == null || attackProperty.father.GetComponent<Enemy>() == null)
        {
            float factor = 1;
            switch (GameMain.Instance.gameDifficult)
            {
                case GameDifficult.Level1:
                    factor = 0.5f;
                    break;
                case GameDifficult.Level2:
                    factor = 2;
                    break;
                case GameDifficult.Level3:
                    factor = 4;
                    break;
                case GameDifficult.Level4:
                    factor = 8;
                    break;
            }
            tempRatioATK = factor;
        }
        else
        {
            Enemy enemy = attackProperty.father.GetComponent<Enemy>();
            tempRatioATK = enemy.attackpower;
        }
        
        // The cast truncates toward zero. minPower 10 at Level3 gives 40, while minPower 1 at
        // Level1 gives 0.5, which becomes 0 and is then raised to the minimum of 1.
        int damage = (int)(temp * tempRatioATK);
        if(damage == 0)
        {
            damage = 1;
        }
        // Single mode uses the plain ChangeHp, while co-op and versus name Shang as the player to
        // change. In another mode no HP changes, but the hurt UI and the grade damage below still
        // run.
        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            DataManager.Instance.player.ChangeHp(-damage);
        }else if (GameMain.Instance.gameMode == GameMode.Double)
        {
            DataManager.Instance.player.ChangeHp(-damage, CurPlayer.Shang);
        }
        else if (GameMain.Instance.gameMode == GameMode.Fight)
        {
            DataManager.Instance.player.ChangeHp(-damage, CurPlayer.Shang);
        }
        GameMain.Instance.UI.battleWindow.hurtFSM.SendEvent("Hurt");
        // The grade counts damage after the minimum of 1 has been applied.
        LevelManager.Instance.tempGrade.damage += damage;

        // Hits that get this far always show the normal hit effect, never the crit or defense set.
        attackedEffect(attackProperty, false, false);
        if(GameMain.Instance.gameMode == GameMode.Fight)
        {
            // In versus mode the hit adds the attack's sp_add to Hun's killing force.
            DataManager.Instance.player.ChangeKillingforce(attackProperty.sp_add, CurPlayer.Hun);
        }
        if (other.gameObject.GetComponent<BuffProperty>())
        {
            ResovleBuff(other);
        }

        if (isBati)
        {//人类霸体，受攻击不会发生状态转换
            return;
        }
        else
        {//human attacked start state transform
            // An attack with minPower 0 still deals 1 damage above, but causes no knockback or hit
            // state.
            if (attackProperty.minPower == 0)
            {
                return;
            }

            //controller开始计算受击的状态
            controller.StopAllMove();

            //jump attacked
            if (!player.GetComponent<CharacterController>().isGrounded && attackProperty.attackedType != AttackType.Blow && attackProperty.attackedType != AttackType.LockTime && 
                attackProperty.attackedType != AttackType.ToAir)
            {//空中被打
                LogicFSM.SendEvent("AirAttacked");
                return;
            }
            
            // Each knockback case writes the movement into the FSM through ApplyForce before
            // sending its event, so the hit state can read MovementX and MovementY.
            switch (attackProperty.attackedType)
            {
                case AttackType.None:
                    //不受力
                    break;
                case AttackType.ToAir:
                    //被攻击到空中，并且在空中再次受到攻击的时候将会保持上一个攻击过程中的受力轨迹
                    if (LogicFSM.ActiveStateName != "AttackedToAir" && LogicFSM.ActiveStateName != "Top" && LogicFSM.ActiveStateName != "AttackedFall")
                    {
                        //基于地面以45度方向进行击飞
                        ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                        LogicFSM.SendEvent("AttackedToAir");
                    }
                    break;
                case AttackType.Normal:
                    if (attackProperty.father == null || attackProperty.father.GetComponent<EnemyController>() == null)
                    {
                        ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                        LogicFSM.SendEvent("Attacked1");
                    }
                    else
                    {
                        ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                        LogicFSM.SendEvent("Attacked1");
                    }
                    break;
                case AttackType.Heavy:
                    ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                    LogicFSM.SendEvent("Attacked2");
                    break;
                case AttackType.Blow:
                    if (attackProperty.father == null || attackProperty.father.GetComponent<EnemyController>() == null)
                    {
                        ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                        LogicFSM.SendEvent("AttackedBlow");
                    }
                    else
                    {
                        ApplyForce(attackProperty.movementVector, attackProperty.movementX, attackProperty.movementY, ApplyDir(attackProperty));
                        LogicFSM.SendEvent("AttackedBlow");
                    }
                    break;
                // Lock and UnLock only change state and apply no force.
                case AttackType.Lock:
                    LogicFSM.SendEvent("Locked");
                    break;
                case AttackType.UnLock://不产生受击效果
                    LogicFSM.SendEvent("Stand");
                    break;
                case AttackType.LockTime:
                    // The duration is written before the event so the LockedTime state can read it
                    // on entry.
                    LogicFSM.FsmVariables.GetFsmFloat("LockTime").Value = attackProperty.lockTime;
                    LogicFSM.SendEvent("LockedTime");
                    break;
                default:
                    break;
            }
            //human attacked end state transform
        }

    }
    
    /// <summary>
    /// Returns the side the human is pushed to along x. The result is 0 when the attack has no
    /// owner, or when a normal-blow owner has neither an EnemyController nor a
    /// PlatformerController.
    /// </summary>
    public float ApplyDir(AttackProperty _attpropety)
    {
        float downAtkDirX = 0;
        //setup dir for attack
        if (_attpropety.father != null)
        {
            // A normal blow pushes along the owner's movement direction, which is an
            // EnemyController's or a PlatformerController's facing.
            if (_attpropety.blowType == BlowType.normal)
            {
                if (_attpropety.father.GetComponent<EnemyController>() != null)
                {
                    EnemyController tempEc = _attpropety.father.GetComponent<EnemyController>();
                    if (_attpropety.father != null && tempEc != null)
                    {
                        downAtkDirX = tempEc.movement.direction.x;
                    }
                    else
                    {
                        downAtkDirX = (player.transform.position - _attpropety.father.transform.position).x;
                        downAtkDirX /= Mathf.Abs(downAtkDirX);
                    }
                }
                else if (_attpropety.father.GetComponent<PlatformerController>() != null)
                {
                    PlatformerController tempEc = _attpropety.father.GetComponent<PlatformerController>();
                    downAtkDirX = tempEc.movement.direction.x;
                }
            }
            else if (_attpropety.blowType == BlowType.radioation)
            {
                // If the human and the hitbox share the same x, this gives 0/0 = NaN.
                downAtkDirX = (player.transform.position - _attpropety.transform.position).x;
                downAtkDirX /= Mathf.Abs(downAtkDirX);
            }
            else
            {//直接判断攻击盒的朝向
                // Any other blow type uses the sign of the hitbox's dir field, and a dir of 0
                // gives -1.
                if (_attpropety.dir > 0)
                {
                    downAtkDirX = 1;
                }
                else
                {
                    downAtkDirX = -1;
                }
            }
        }
        //setup dir for attack
        return downAtkDirX;
    }
    
    /// <summary>
    /// Each force is divided by 100 and then halved. The vector part is split by the absolute angle
    /// from AIUtil.CalAngle, read as degrees, and added to the plain parts.
    /// </summary>
    public void ApplyForce(float vectorForce, float horizontalForce, float verticalForce, float dir)
    {
        float resultVectorforce = vectorForce / 100.0f;
        float resultHorizontalforce = horizontalForce / 100.0f;
        float resultVerticalforce = verticalForce / 100.0f;
        
        float newVectorForce = resultVectorforce * 0.5f;
        float newHrizontalForce = resultHorizontalforce * 0.5f;
        float newVerticalForce = resultVerticalforce * 0.5f;

        float theta = Mathf.Abs(AIUtil.CalAngle(this.gameObject, this.player));
        
        float vector = Mathf.Sin(theta * 3.1415926f / 180.0f) * vectorForce;

        // Example: vectorForce 200, horizontalForce 100, verticalForce 0 at theta 0 gives
        // horizontal 1 + 0.5 = 1.5 and vertical 0. At theta 90 the same forces give horizontal
        // about 0.5 and vertical 1.
        float horizontal = (Mathf.Cos(theta * 3.1415926f / 180.0f) * newVectorForce + newHrizontalForce);

        float vertical = (Mathf.Sin(theta * 3.1415926f / 180.0f) * newVectorForce + newVerticalForce);
        // A dir of 0 leaves MovementX at whatever the FSM held before, while MovementY is always
        // overwritten.
        if (dir > 0)
        {
            LogicFSM.FsmVariables.GetFsmFloat("MovementX").Value = horizontal;
        }
        else if (dir < 0)
        {
            LogicFSM.FsmVariables.GetFsmFloat("MovementX").Value = -horizontal;
        }
        
        LogicFSM.FsmVariables.GetFsmFloat("MovementY").Value = vertical;
        
    }
    
    /// <summary>
    /// Chooses one effect set: the defense set when blocked, otherwise the crit set or the hit set.
    /// Each set gets EffectManager's common effect, its particle prefabs at the human's position
    /// with z reduced by 0.1, and its attackedEffect entries spread by RandCircle and RandRotion.
    /// Both calls in this class pass isCrit false.
    /// </summary>
    public void attackedEffect(AttackProperty attpropety, bool isCrit, bool blocked)
    {
        PlayMakerFSM screenshoot = Camera.mainCamera.GetComponent<PlayMakerFSM>();
        if (blocked)
        {
            EffectManager.Instance.CommonDefenseEffect(attpropety);
            if (attpropety.defenseEffect.PsEffect != null)
            {
                foreach (GameObject particle in attpropety.defenseEffect.PsEffect)
                {
                    GameObject obj = (GameObject)Instantiate(particle, new Vector3(transform.position.x,
                    transform.position.y,
                    transform.position.z - 0.1f),
                    new Quaternion());
                }
            }
            foreach(AttackedEffict attackedeffect in attpropety.defenseEffect.attackedEffect)
            {
                // Reseeding from the frame count plus the whole-number x makes effects spawned in
                // the same frame at the same x draw the same random placement.
                UnityEngine.Random.seed = Time.frameCount+(int)transform.position.x;
                GameObject obj = (GameObject)Instantiate(attackedeffect.attackedEffict,attackedeffect.RandCircle(transform.position),attackedeffect.RandRotion(transform.rotation));             
            }
        }
        else
        {
            if (isCrit)
            {
                EffectManager.Instance.CommonCritHitEffect(attpropety);
                if (attpropety.critHitEffect.PsEffect != null)
                {
                    foreach (GameObject particle in attpropety.critHitEffect.PsEffect)
                    {
                        GameObject obj = (GameObject)Instantiate(particle, new Vector3(transform.position.x,
                        transform.position.y,
                        transform.position.z - 0.1f),
                        new Quaternion());
                    }
                }
                foreach (AttackedEffict attackedeffect in attpropety.critHitEffect.attackedEffect)
                {
                    UnityEngine.Random.seed = Time.frameCount+(int)transform.position.x;
                    GameObject obj = (GameObject)Instantiate(attackedeffect.attackedEffict, attackedeffect.RandCircle(transform.position), attackedeffect.RandRotion(transform.rotation));
                }
            }
            else
            {
                EffectManager.Instance.CommonHitEffect(attpropety);
                if (attpropety.hitEffect.PsEffect != null)
                {
                    foreach (GameObject particle in attpropety.hitEffect.PsEffect)
                    {
                        GameObject obj = (GameObject)Instantiate(particle, new Vector3(transform.position.x,
                        transform.position.y,
                        transform.position.z - 0.1f),
                        new Quaternion());
                    }
                }
                foreach (AttackedEffict attackedeffect in attpropety.hitEffect.attackedEffect)
                {
                    UnityEngine.Random.seed = Time.frameCount+(int)transform.position.x;
                    GameObject obj = (GameObject)Instantiate(attackedeffect.attackedEffict, attackedeffect.RandCircle(transform.position), attackedeffect.RandRotion(transform.rotation));
                }
            }
        }
    }
}
