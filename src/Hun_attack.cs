/*
 * Turns player button presses into events for the player's "LogicFSMHun" PlayMaker state machine,
 * and switches attack hitbox objects on and off as sprite animation events fire. Combo chaining is
 * a handshake. StartNextAttInput opens an input window, and StartNextAtt or StartNextSpAtt arm a
 * numbered follow-up. Update buffers a press inside that window and sends the matching event once
 * both are set, then EndNextAttInput clears the whole set of flags. Attacks launched from Update
 * and the helper checks go through ChackCondition, which spends killing force and marks the attack
 * used until RefreshSkill re-enables every attack on a ground-state change or a dash.
 */
using System;
using UnityEngine;
using EasyMotion2D;

public class Hun_attack : MonoBehaviour
{
    [System.NonSerialized]
    public bool nextAttInput;//下一段普通攻击的输入
    [System.NonSerialized]
    public bool nextAttInputSp;//下一段S键攻击的输入
    [System.NonSerialized]
    public int nextAttInputSpTimes = 0;//每次攻击过程中输入S的次数

    [System.NonSerialized]
    public bool startNextAttInput;//输入检测开始标志
    [System.NonSerialized]
    public bool canStartNextAtt;//能否启动下一段攻击的标志
    [System.NonSerialized]
    public int nextAttNum;//下一段普通攻击的编号
    [System.NonSerialized]
    public int nextSpAttNum;//下一段S键攻击的编号
    [System.NonSerialized]
    public exSpriteAnimation anim;
    [System.NonSerialized]
    public PlayMakerFSM logicFSM;
    [System.NonSerialized]
    public PlatformerController controller;
    [System.NonSerialized]
    public float Attack2HoldStartTime;//S键按下开始计时的时间，用来长按开始释放武器的
    [System.NonSerialized]
    public bool Attack2Hold;//开始长按的标志
    [System.NonSerialized]
    public bool isInSpAttack = false;//UI特效，当回神使用技能时，屏蔽气血条的扣沙监测

    public GameObject player;
    public GameObject hunstatus;
    /// <summary>
    /// Raised and lowered by the StartFlashCharge/EndFlashCharge animation events and also cleared
    /// by EndNextAttInput; while true, the charge button cannot start C or AirC.
    /// </summary>
    public bool flashCharge;

    /// <summary>
    /// Compared against the character controller every controllable frame; a change in either
    /// direction triggers RefreshSkill.
    /// </summary>
    private bool lastIsGround;  // 上一个isGround状态

    /// <summary>
    /// Indexed by animation event parameters and by fixed indices in Update; RefreshSkill needs
    /// every element to be non-null and carry an AttackProperty.
    /// </summary>
    public GameObject[] attack;
    /// <summary>
    /// Same rules as attack; Update and the helper checks read fixed slots such as 4, 5, 10, 26 to
    /// 42 and 56 to 58, so the array must be at least that long.
    /// </summary>
    public GameObject[] spAttack;
    /// <summary>
    /// Prefabs spawned by InitGameObject, chosen by the event's intParameter.
    /// </summary>
    public GameObject[] initGameObject;
    public GameObject[] dushPs;//跑动前后冲刺得到的粒子
    /// <summary>
    /// Indexed by the hundreds digit of PlayPsAnimation's argument, so slots 0 to 3 are read.
    /// </summary>
    public GameObject[] psAnimation;//各种必杀技使用的特效
    public GameObject changeOutDust;

    void Awake()
    {
        nextAttInput = false;
        // Taken from this object, while the controller and state machine come from the player
        // object.
        anim = GetComponent<exSpriteAnimation>();

        controller = player.GetComponent<PlatformerController>();

        // Keeps the last component named "LogicFSMHun"; if the player has none, logicFSM stays
        // null and Update dereferences it on its first line.
        foreach (PlayMakerFSM PlayMakerFSM in player.GetComponents<PlayMakerFSM>())
        {
            if (PlayMakerFSM.FsmName == "LogicFSMHun")
            {
                logicFSM = PlayMakerFSM;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Runs after Awake, so logicFSM has already been found.
        InitSkill();
    }

    // Update is called once per frame
    void Update()
    {
        // While the state machine forbids control, everything below is skipped, including ground
        // tracking, so a landing is only noticed on the next controllable frame.
        if (!logicFSM.FsmVariables.GetFsmBool("CanControl").Value)
        {
            return;
        }

        // Re-enabling skills on each takeoff and landing lets a limited skill be used once per
        // airborne or grounded phase.
        if(lastIsGround != controller.controller.isGrounded)
        {
            lastIsGround = controller.controller.isGrounded;
            RefreshSkill();
        }

        // Both dash tokens are restored on every grounded frame, so only airborne dashes are
        // limited to one of each.
        if (controller.controller.isGrounded)
        {
            logicFSM.FsmVariables.GetFsmBool("Dash1").Value = true;
            logicFSM.FsmVariables.GetFsmBool("Dash2").Value = true;
        }

        #region 按键
        // Ground charge start: the state checks keep a press during an ongoing charge, Miesha or C
        // state from restarting it.
        if (InputManager.Instance.GetAttack3ButtonDown(controller.thisPlayer)
            && controller.controller.isGrounded
            && logicFSM.ActiveStateName != "CChargeLv0"
            && logicFSM.ActiveStateName != "Miesha"
            && logicFSM.ActiveStateName != "Miesha_air"
            && logicFSM.ActiveStateName != "CChargeLv1"
            && logicFSM.ActiveStateName != "CChargeLv2"
            && logicFSM.ActiveStateName != "CChargeLv3"
            && logicFSM.ActiveStateName != "C")
        {
            // ChackCondition comes last in the && chain because it spends killing force and marks
            // the skill used, so it must only run when the event will really be sent.
            if(!flashCharge && ChackCondition(spAttack[10]))
                logicFSM.SendEvent("C");
        }
        else if (InputManager.Instance.GetAttack3ButtonDown(controller.thisPlayer)
            && !controller.controller.isGrounded
            && logicFSM.ActiveStateName != "AirCChargeLv0"
            && logicFSM.ActiveStateName != "Miesha"
            && logicFSM.ActiveStateName != "Miesha_air"
            && logicFSM.ActiveStateName != "AirCChargeLv1"
            && logicFSM.ActiveStateName != "AirCChargeLv2"
            && logicFSM.ActiveStateName != "AirCChargeLv3"
            && logicFSM.ActiveStateName != "AirC"
             && !flashCharge && ChackCondition(spAttack[10]))
        {
            logicFSM.SendEvent("AirC");
        }

        // A held (not just pressed) button: this runs every frame it is down, and the Dash1/Dash2
        // tokens stop a held button from dashing repeatedly.
        if (InputManager.Instance.GetSpecialModeButton(controller.thisPlayer))
        {
            if (logicFSM.ActiveStateName == "DashEnd")
            {
                // Second dash from DashEnd requires skill 11 enabled, a ready ghoststep2CD and the
                // unused Dash2 token.
                if (SkillManager.Instance.skillData.IsEnable(11) && controller.ghoststep2CD.ready() && logicFSM.FsmVariables.GetFsmBool("Dash2").Value)
                {
                    // The token is spent before the direction test, so a press with no direction
                    // held still uses up the second dash until the player is grounded again.
                    logicFSM.FsmVariables.GetFsmBool("Dash2").Value = false;
                    if (InputManager.Instance.GetVertical(controller.thisPlayer) != 0
                    || InputManager.Instance.GetHorizontal(controller.thisPlayer) != 0)
                    {
                        controller.ghoststep2CD.cast();
                        logicFSM.SendEvent("DashDouble");
                        RefreshSkill();
                    }
                }
            }
            else if (logicFSM.ActiveStateName != "Dash"
                && logicFSM.ActiveStateName != "DashStart"
                && logicFSM.ActiveStateName != "DashEnd"
                && logicFSM.ActiveStateName != "DashAttEnd"
                && logicFSM.ActiveStateName != "Dash1B"
                && logicFSM.ActiveStateName != "Dash2B"
                && logicFSM.ActiveStateName != "GhostB"
                && logicFSM.ActiveStateName != "GhostBAir"
                && logicFSM.ActiveStateName != "GhostAirA"
                && logicFSM.ActiveStateName != "AirC"
                && logicFSM.ActiveStateName != "C"
                && logicFSM.ActiveStateName != "HuanShaQTE"
                && controller.ghoststep2CD.ready()
                && logicFSM.FsmVariables.GetFsmBool("Dash1").Value)
            {
                // As with Dash2, the token is consumed even when no direction is held and no dash
                // happens.
                logicFSM.FsmVariables.GetFsmBool("Dash1").Value = false;
                if (InputManager.Instance.GetVertical(controller.thisPlayer) != 0
                    || InputManager.Instance.GetHorizontal(controller.thisPlayer) != 0)
                {
                    // When ghoststepCD.lastCastTime exceeds 0.72 the chain counter starts over, so
                    // the dash below counts as the first of a new chain.
                    if (controller.ghoststepCD.lastCastTime > 0.72f)
                        controller.ghoststepcount = 0;
                    controller.ghoststepcount++;
                    // Normally a dash is allowed while the count is within ghoststepMaxCount; at
                    // rank S with ghoststepMaxCountEX set to -1 there is no cap, since the count
                    // is at least 1 and the equality test below can never match -1.
                    if (controller.ghoststepcount <= controller.ghoststepMaxCount || GameMain.Instance.UI.comboQuality.curRank == ComboRank.RankS && controller.ghoststepMaxCountEX == -1)
                    {
                        controller.ghoststepCD.reset();
                        controller.ghoststepCD.cast();
                        logicFSM.SendEvent("Dash");
                        RefreshSkill();
                    }
                    else
                    {
                        Debug.Log("dash max count");
                    }
                    // Reaching the cap for the current rank starts ghoststep2CD and zeroes the
                    // count; the first-dash branch requires ghoststep2CD.ready(), so further
                    // dashes wait for it. With a cap of 3, dashes 1 and 2 pass, dash 3 passes (3
                    // <= 3) and then starts the cooldown.
                    if ((GameMain.Instance.UI.comboQuality.curRank != ComboRank.RankS && controller.ghoststepcount == controller.ghoststepMaxCount)
                        || (GameMain.Instance.UI.comboQuality.curRank == ComboRank.RankS && controller.ghoststepcount == controller.ghoststepMaxCountEX))
                    {
                        controller.ghoststep2CD.reset();
                        controller.ghoststep2CD.cast();
                        controller.ghoststepcount = 0;
                    }
                }
            }
            // Attack while holding the special button in the air sends GhostAirA, unless a dash or
            // ghost move is already playing.
            if (InputManager.Instance.GetAttackButton(controller.thisPlayer)
                && logicFSM.ActiveStateName != "Dash"
                && logicFSM.ActiveStateName != "DashStart"
                && logicFSM.ActiveStateName != "GhostAirA"
                && logicFSM.ActiveStateName != "GhostB"
                && logicFSM.ActiveStateName != "GhostBAir"
                && logicFSM.ActiveStateName != "HuanShaQTE"
                && logicFSM.ActiveStateName != "Dash1B"
                && logicFSM.ActiveStateName != "Dash2B"
                && !controller.controller.isGrounded
                && ChackCondition(spAttack[5]))
            {
                logicFSM.SendEvent("GhostAirA");
            }

            if (InputManager.Instance.GetAttack2Button(controller.thisPlayer)
                && logicFSM.ActiveStateName != "Dash"
                && logicFSM.ActiveStateName != "DashStart"
                && logicFSM.ActiveStateName != "GhostB"
                && logicFSM.ActiveStateName != "GhostBAir"
                && logicFSM.ActiveStateName != "GhostAirA"
                && logicFSM.ActiveStateName != "HuanShaQTE"
                && logicFSM.ActiveStateName != "Dash1B"
                && logicFSM.ActiveStateName != "Dash2B"
                && ChackCondition(spAttack[4]))
            {
                // Ground choice here reads the state machine's IsGround variable, not the
                // character controller used elsewhere in Update.
                if (logicFSM.FsmVariables.GetFsmBool("IsGround").Value)
                {
                    logicFSM.SendEvent("GhostB");
                }
                else
                {
                    logicFSM.SendEvent("GhostBAir");
                }
            }

        }

        #endregion
        //制作蓄力触发机制
        if (InputManager.Instance.GetAttack2Button(controller.thisPlayer) && Attack2Hold)
        {
        }
        else
        {
            // Releasing Attack2, or holding it without Attack2StartHold having run, keeps
            // resetting the hold start time to now.
            Attack2HoldStartTime = Time.time;
            Attack2Hold = false;
        }

        #region 可攻击的指令触发
        // Only a press inside an open window is buffered; one buffered press is enough, later
        // presses are ignored until the reset.
        if (!nextAttInput
            && InputManager.Instance.GetAttackButtonDown(controller.thisPlayer)
            && startNextAttInput)
        {
            nextAttInput = true;
        }

        if (!nextAttInputSp
            && InputManager.Instance.GetAttack2ButtonDown(controller.thisPlayer)
            && startNextAttInput)
        {
            nextAttInputSp = true;
            nextAttInputSpTimes++;
        }



        // Special follow-up is checked first, and its EndNextAttInput clears both buffers, so if
        // both buttons were buffered in one window the normal attack is dropped.
        if (canStartNextAtt
            && nextSpAttNum != 0
            && nextAttInputSp
            )
        {

            switch (nextSpAttNum)
            {
                case 1:
                    if (ChackCondition(spAttack[30]))
                        logicFSM.SendEvent("1B");
                    break;
                case 2:
                    if (ChackCondition(spAttack[31]))
                        logicFSM.SendEvent("2B");
                    break;
                case 3:
                    if (ChackCondition(spAttack[33]))
                        logicFSM.SendEvent("3B");
                    break;
                case 4:
                    if (ChackCondition(spAttack[35]))
                        logicFSM.SendEvent("Air1A1B");
                    break;
                case 5:
                    if (ChackCondition(spAttack[31]))
                        logicFSM.SendEvent("FINISHED");
                    break;
                case 6:
                    if (ChackCondition(spAttack[37]))
                        logicFSM.SendEvent("Air1A2B");
                    break;
                case 7:
                    if (ChackCondition(spAttack[26]))
                        logicFSM.SendEvent("1A2B");
                    break;
                case 8:
                    if (ChackCondition(spAttack[27]))
                        logicFSM.SendEvent("1A3B");
                    break;
                case 9:
                    if (ChackCondition(spAttack[28]))
                        logicFSM.SendEvent("1A4B");
                    break;
                case 10:
                    // nextAttInputSpTimes must be exactly 1 here, and the same holds for case 11.
                    if (nextAttInputSpTimes == 1 && ChackCondition(spAttack[41]))
                        logicFSM.SendEvent("Dash1B");
                    break;
                case 11:
                    if (nextAttInputSpTimes == 1 && ChackCondition(spAttack[42]))
                        logicFSM.SendEvent("Dash2B");
                    break;
                case 12:
                    if(ChackCondition(spAttack[56]))
                        logicFSM.SendEvent("NextLevel");
                    break;
                case 13:
                    if (ChackCondition(spAttack[57]))
                        logicFSM.SendEvent("NextLevel");
                    break;
                case 14:
                    if (ChackCondition(spAttack[58]))
                        logicFSM.SendEvent("NextLevel");
                    break;
            }

            // Runs whether or not ChackCondition passed, so a refused follow-up still closes the
            // window and clears the armed numbers.
            EndNextAttInput();
        }



        //开始下一个普通攻击
        if (canStartNextAtt
            && nextAttNum != 0
            && nextAttInput)
        {
            switch (nextAttNum)
            {
                case 1:
                    if (ChackCondition(attack[1]))
                    {
                        logicFSM.SendEvent("2A");
                        UpdateDir();
                    }
                    break;
                case 2:
                    if (ChackCondition(attack[2]))
                    {
                        logicFSM.SendEvent("3A");
                        UpdateDir();
                    }
                    break;
                case 3:
                    if (ChackCondition(attack[3]))
                    {
                        logicFSM.SendEvent("4A");
                        UpdateDir();
                    }
                    break;
                case 4:
                    if (ChackCondition(attack[4]))
                    {
                        logicFSM.SendEvent("5A");
                        UpdateDir();
                    }
                    break;
                case 5:
                    if (ChackCondition(attack[5]))
                    {
                        logicFSM.SendEvent("6A");
                        UpdateDir();
                    }
                    break;
                case 6:
                    if (ChackCondition(attack[11]))
                    {
                        logicFSM.SendEvent("Air2A");
                        UpdateDir();
                    }
                    break;
                case 7:
                    if (ChackCondition(attack[12]))
                    {
                        logicFSM.SendEvent("Air3A");
                        UpdateDir();
                    }
                    break;
                case 8:
                    logicFSM.SendEvent("Air1A");
                    break;
                case 9:
                    logicFSM.SendEvent("1A");
                    break;
            }

            EndNextAttInput();
        }
        #endregion
    }

    /// <summary>
    /// Picks the stick axis by mode and player slot, turns the player only when the axis magnitude
    /// is at least 0.5, and stores the raw value: -0.8 gives direction (-0.8, 0, 0).
    /// </summary>
    void UpdateDir()
    {
        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            if (Mathf.Abs(InputManager.Instance.Horizontal) < 0.5f)
                return;
        }
        else if (controller.thisPlayer == 0)
        {
            if (Mathf.Abs(InputManager.Instance.Horizontal) < 0.5f)
                return;
        }
        else
        {
            if (Mathf.Abs(InputManager.Instance.Horizontal2) < 0.5f)
                return;
        }

        float horixontal;
        if (GameMain.Instance.gameMode == GameMode.Single)
        {
            horixontal = InputManager.Instance.Horizontal;
        }
        else if (controller.thisPlayer == 0)
        {
            horixontal = InputManager.Instance.Horizontal;
        }
        else
        {
            horixontal = InputManager.Instance.Horizontal2;
        }

        controller.movement.direction = new Vector3(horixontal, 0, 0);
    }

    #region 动作碰撘体启动设置
    /// <summary>
    /// Animation event; its timing in the clip decides when buffered presses start to count.
    /// </summary>
    void StartNextAttInput(SpriteAnimationEvent evt)
    {
        startNextAttInput = true;
    }

    /// <summary>
    /// Restores every combo flag plus flashCharge; called after any follow-up attempt and from
    /// DushStart.
    /// </summary>
    void EndNextAttInput()
    {
        //启动操作后的一些操作记录点要还原
        canStartNextAtt = false;
        nextAttNum = 0;
        nextSpAttNum = 0;
        startNextAttInput = false;
        nextAttInputSpTimes = 0;

        nextAttInput = false;
        nextAttInputSp = false;
        flashCharge = false;
    }

    /// <summary>
    /// Animation-event overload with the same body as the parameterless reset; the two must be kept
    /// in step.
    /// </summary>
    void EndNextAttInput(SpriteAnimationEvent evt)
    {
        //启动操作后的一些操作记录点要还原
        canStartNextAtt = false;
        nextAttNum = 0;
        nextSpAttNum = 0;
        startNextAttInput = false;
        nextAttInputSpTimes = 0;

        nextAttInput = false;
        nextAttInputSp = false;
        flashCharge = false;
    }

    /// <summary>
    /// Arms a follow-up only if StartNextAttInput already fired in this clip, so that event must
    /// come earlier in the animation; otherwise it disarms. The event's intParameter becomes the
    /// switch case in Update.
    /// </summary>
    void StartNextAtt(SpriteAnimationEvent attnum)
    {
        if (startNextAttInput)
        {
            //启动操作后的一些操作记录点要还原
            canStartNextAtt = true;
            nextAttNum = attnum.intParameter;
        }
        else
        {
            canStartNextAtt = false;
            nextAttNum = 0;
        }
    }
    /// <summary>
    /// Special twin of StartNextAtt; it writes nextSpAttNum but shares canStartNextAtt with the
    /// normal follow-up.
    /// </summary>
    void StartNextSpAtt(SpriteAnimationEvent attnum)
    {
        if (startNextAttInput)
        {
            //启动操作后的一些操作记录点要还原
            canStartNextAtt = true;
            nextSpAttNum = attnum.intParameter;
        }
        else
        {
            canStartNextAtt = false;
            nextSpAttNum = 0;
        }
    }

    /// <summary>
    /// Animation event: input is zeroed while the controller cannot be controlled; the player
    /// counts as moving above 0.1 and turns only when moving and canSetDirection allows it.
    /// </summary>
    void SetDirection(SpriteAnimationEvent evt)
    {
        float horixontal = InputManager.Instance.GetHorizontal(controller.thisPlayer);
        if (!controller.canControl)
        {
            horixontal = 0;
        }
        controller.movement.isMoving = Mathf.Abs(horixontal) > 0.1;

        if (controller.movement.isMoving && controller.canSetDirection)
        {
            controller.movement.direction = new Vector3(horixontal, 0, 0);
        }
    }

    /// <summary>
    /// Makes every normal and special attack usable again; called on ground-state changes and after
    /// each dash that is actually performed.
    /// </summary>
    void RefreshSkill()
    {
        for(int i = 0; i < attack.Length; i++)
        {
            attack[i].GetComponent<AttackProperty>().canUse = true;
        }

        for (int i = 0; i < spAttack.Length; i++)
        {
            spAttack[i].GetComponent<AttackProperty>().canUse = true;
        }
    }

    /// <summary>
    /// Animation event: the intParameter picks the hitbox, negative or empty slots are skipped, and
    /// an index past the array end is not guarded. Enabling also plays its hit effects.
    /// </summary>
    void AttackStart(SpriteAnimationEvent num)
    {
        if (num.intParameter >= 0
            && attack[num.intParameter] != null)
        {
            GlobalSystemData.SetActive(attack[num.intParameter], true);
            StartAttackEffect(attack[num.intParameter]);
        }
    }
    /// <summary>
    /// Only disables the hitbox; no effect is stopped.
    /// </summary>
    void AttackEnd(SpriteAnimationEvent num)
    {
        if (num.intParameter >= 0
            && attack[num.intParameter] != null)
        {
            GlobalSystemData.SetActive(attack[num.intParameter], false);
        }
    }
    void SpAttackStart(SpriteAnimationEvent num)
    {
        if (num.intParameter >= 0
            && spAttack[num.intParameter] != null)
        {
            GlobalSystemData.SetActive(spAttack[num.intParameter], true);
            StartAttackEffect(spAttack[num.intParameter]);
        }
    }
    void SpAttackEnd(SpriteAnimationEvent num)
    {
        if (num.intParameter >= 0
            && spAttack[num.intParameter] != null)
        {
            GlobalSystemData.SetActive(spAttack[num.intParameter], false);
        }
    }
    #endregion


    /// <summary>
    /// 多段攻击
    /// 按下s键后开始计时
    /// </summary>
    public void Attack2StartHold()
    {
        Attack2Hold = true;
        if (InputManager.Instance.GetAttack2ButtonDown(controller.thisPlayer))
        {
            Attack2HoldStartTime = Time.time;
        }
    }

    #region 攻击技能碰撞器开关
    /// <summary>
    /// Spawns the prefab at the player, shifted 0.1 in z, plus for "back" and minus otherwise, with
    /// the rotation picked by the facing sign.
    /// </summary>
    void InitGameObject(SpriteAnimationEvent num)
    {
        if (initGameObject[num.intParameter] == null)
        {
            Debug.Log("initGameObject is null!");
            return;
        }
        Vector3 position = player.transform.position;
        if (num.stringParameter == "back")
        {
            position.z = position.z + 0.1f;
        }
        else
        {
            position.z = position.z - 0.1f;
        }
        Quaternion rotation = player.transform.rotation;
        if (player.GetComponent<PlatformerController>().movement.direction.x > 0)
        {
            rotation.y = 0;
        }
        else
        {
            rotation.y = 180;
        }
        GameObject.Instantiate(initGameObject[num.intParameter], position, rotation);
    }

    /// <summary>
    /// 回神冲刺AI进攻行为开启
    /// </summary>
    /// <param name="evt"></param>
    void DushStart(SpriteAnimationEvent evt)
    {
        foreach (GameObject PSdush in dushPs)
        {
            PSdush.GetComponent<ParticleEmitter>().emit = true;
        }
        hunstatus.GetComponent<HunStatus>().isGod = true;
        //启动操作后的一些操作记录点要还原
        EndNextAttInput();

        foreach (GameObject go in attack)
        {
            GlobalSystemData.SetActive(go, false);
        }
        foreach (GameObject go in spAttack)
        {
            GlobalSystemData.SetActive(go, false);
        }
    }

    /// <summary>
    /// 让所有的攻击碰撞体都失效
    /// </summary>
    public void DisableAllAttackBox(SpriteAnimationEvent evt)
    {
        foreach (GameObject go in attack)
        {
            if (go != null)
                GlobalSystemData.SetActive(go, false);
        }
        foreach (GameObject go in spAttack)
        {
            if (go != null)
                GlobalSystemData.SetActive(go, false);
        }

    }

    /// <summary>
    /// 回神冲刺AI进攻行为结束
    /// </summary>
    /// <param name="evt"></param>
    void DushEnd(SpriteAnimationEvent evt)
    {
        foreach (GameObject PSdush in dushPs)
        {
            PSdush.GetComponent<ParticleEmitter>().emit = false;
        }


        hunstatus.GetComponent<HunStatus>().isGod = false;
        controller.movement.gravity = 60;
    }
    #endregion

    #region hun_ChangeFSM

    /// <summary>
    /// Plays the down-attack clip only while airborne; on the ground the call does nothing.
    /// </summary>
    public void AirAttackDown()
    {
        if (!controller.controller.isGrounded)
        {
            anim.Play("Anim_hun_spairattackdown", 3);
        }
    }



    public void IfGroundSendEvent(string stateName)
    {
        if (controller.controller.isGrounded)
        {
            logicFSM.SendEvent(stateName);
        }
    }

    /// <summary>
    /// Only writes the state machine's "SetGravity" variable.
    /// </summary>
    public void SetGravity(float gravity)
    {
        logicFSM.FsmVariables.GetFsmFloat("SetGravity").Value = gravity;
    }

    public void ChangeFsmState(string stateName)
    {
        logicFSM.SendEvent(stateName);
    }

    /// <summary>
    /// The argument packs two values: hundreds pick the psAnimation slot, the remainder picks the
    /// clip. For example 102 gives stage 1, atknum 2, and psAnimation[1] plays "hunspecial3b".
    /// Codes without a case, and empty slots, do nothing.
    /// </summary>
    public void PlayPsAnimation(int num)
    {
        int stage = num / 100;
        int atknum = num - stage * 100;
        switch (stage)
        {
            case 0:
                switch (atknum)
                {
                    case 0:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial1");
                        }
                        break;
                    case 1:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial2");
                        }
                        break;
                    case 2:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunairspecial1a");
                        }
                        break;
                    case 3:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunairspecial1b");
                        }
                        break;
                    case 4:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunairspecial1c");
                        }
                        break;
                    case 5:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial4a");
                        }
                        break;
                    case 6:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial4b");
                        }
                        break;
                    case 7:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial5");
                        }
                        break;
                }
                break;
            case 1:
                switch (atknum)
                {
                    case 0:

                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunairspecial2");
                        }
                        break;
                    case 1:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial3a");
                        }
                        break;
                    case 2:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial3b");
                        }
                        break;
                }
                break;
            case 2:
                switch (atknum)
				{
                    case 0:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecial4b_mirror");
                        }
                        break;
				}
                break;
            case 3:
                switch (atknum)
                {
                    case 0:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecialbig");
                        }
                        break;
                    case 1:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecialbig_air1");
                        }
                        break;
                    case 2:
                        if (psAnimation[stage] != null)
                        {
                            PlayProAttack(stage, "hunspecialbig_air2");
                        }
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// The slot's object must carry an Animation component holding the named clip.
    /// </summary>
    void PlayProAttack(int num, string animName)
    {
        psAnimation[num].GetComponent<Animation>().Play(animName);
    }

    /// <summary>
    /// Plays the common hit effect, then spawns a particle prefab picked by skill level: skillID 0
    /// and demo mode use the first one, other skills use level minus 1, so level 2 picks
    /// PsEffect[1]. The level must not exceed the prefab count.
    /// </summary>
    public void StartAttackEffect(GameObject attackPreperty)
    {
        AttackProperty att = attackPreperty.GetComponent<AttackProperty>();
        PlayMakerFSM skillCamera = Camera.mainCamera.GetComponent<PlayMakerFSM>();
        EffectManager.Instance.CommonAttackEffect(att);

        if (att.attackEffect.PsEffect.Length > 0
            && SkillManager.Instance.GetSkillInfo(att.skillID).skillLevel <= att.attackEffect.PsEffect.Length)
        {
            GameObject psEffect;
            if (att.skillID == 0)
            {
                psEffect = att.attackEffect.PsEffect[0];
            }
            else if (GlobalSystemData.IsDemo())
            {
                psEffect = att.attackEffect.PsEffect[0];
            }
            else
            {
                psEffect = att.attackEffect.PsEffect[SkillManager.Instance.GetSkillInfo(att.skillID).skillLevel - 1];
            }
            if (psEffect != null)
            {
                // Spawned at the parent's position, 0.1 nearer in z, with the rotation picked by
                // facing; any AttackProperty inside gets the player as owner.
                psEffect = (GameObject)GameObject.Instantiate(psEffect, new Vector3(transform.parent.transform.position.x, transform.parent.transform.position.y, transform.parent.transform.position.z - 0.1f), player.GetComponent<PlatformerController>().movement.direction.x > 0 ? new Quaternion(0, 0, 0, 0) : new Quaternion(0, 180, 0, 0));
                if (psEffect.GetComponentInChildren<AttackProperty>() != null)
                {
                    psEffect.GetComponentInChildren<AttackProperty>().father = player;
                }
            }
        }
    }

    #endregion
    /// <summary>
    /// Copies the enabled state of skills 8 and 9 into state machine flags; it runs once at Start,
    /// so later changes only apply if it is called again.
    /// </summary>
    public void InitSkill()
    {
        logicFSM.FsmVariables.GetFsmBool("CanXuanFeiSha").Value = SkillManager.Instance.skillData.IsEnable(8) ? true : false;
        logicFSM.FsmVariables.GetFsmBool("CanAirAttDown").Value = SkillManager.Instance.skillData.IsEnable(9) ? true : false;
    }

    /// <summary>
    /// Gatekeeper with side effects: passing spends killing force and marks the attack used, so
    /// call it only right before sending the event. AttackProperty is looked up on the object, then
    /// its children, and must be found.
    /// </summary>
    public bool ChackCondition(GameObject attackPreperty)
    {
        AttackProperty att = attackPreperty.GetComponent<AttackProperty>();
        if (att == null)
            att = attackPreperty.GetComponentInChildren<AttackProperty>();
        // A used skill is blocked only in the air and only if it is neither Normal nor Ultimate;
        // on the ground it can be repeated.
        if (!att.canUse && att.skillType != SkillType.Normal
            && !controller.controller.isGrounded && att.skillType != SkillType.Ultimate)
        {
            return false;
        }
        if (!SkillManager.Instance.skillData.IsEnable(att.skillID))
            return false;
        // Skills 13 to 15 cost sp_use scaled by hunYinShaSp at rank S. For example sp_use 20 and
        // scale 0.5 require 10 and deduct (int)10. Any shortage shows the killing-force hint and
        // refuses.
        if (att.skillID == 13 || att.skillID == 14 || att.skillID == 15)
        {
            if (GameMain.Instance.UI.comboQuality.curRank == ComboRank.RankS)
            {
                if (DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun) < Mathf.Abs(att.sp_use * controller.hunYinShaSp))
                {
                    GameMain.Instance.UI.battleWindow.ShowKf();
                    return false;
                }
                DataManager.Instance.player.ChangeKillingforce(-(int)(att.sp_use * controller.hunYinShaSp), CurPlayer.Hun);
            }
            else
            {
                if (DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun) < Mathf.Abs(att.sp_use))
                {
                    GameMain.Instance.UI.battleWindow.ShowKf();
                    return false;
                }
                DataManager.Instance.player.ChangeKillingforce(-att.sp_use, CurPlayer.Hun);
            }

        }
        else
        {
            if (DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun) < Mathf.Abs(att.sp_use))
            {
                GameMain.Instance.UI.battleWindow.ShowKf();
                return false;
            }
            DataManager.Instance.player.ChangeKillingforce(-att.sp_use, CurPlayer.Hun);
        }
        // Also set for Normal attacks, though the used-check above never blocks them.
        att.canUse = false;
        return true;
    }
    public void God(bool isgod)
    {
        hunstatus.GetComponent<HunStatus>().isGod = isgod;
    }

    /// <summary>
    /// Animation-event form: 0 clears invulnerability, any other value sets it.
    /// </summary>
    public void God(SpriteAnimationEvent evt)
    {
        if (evt.intParameter == 0)
            hunstatus.GetComponent<HunStatus>().isGod = false;
        else
            hunstatus.GetComponent<HunStatus>().isGod = true;
    }

    public void IsInSpAttack(bool isInSpAttack)
    {
        this.isInSpAttack = isInSpAttack;
    }

    /// <summary>
    /// Each stored enemy is hit by the shared delayed collider as a Heavy attack; afterwards the
    /// list is cleared, the collider type is set back to Lock and the reference dropped. The
    /// collider must be set whenever the list is non-empty.
    /// </summary>
    public void DelayAttackOver(SpriteAnimationEvent evt)
    {
        if (GameHandler.Instance.specialDelayAttack.Count > 0)
            foreach (GameObject go in GameHandler.Instance.specialDelayAttack)
            {
                GameHandler.Instance.specialDelayAttackCollider.GetComponent<AttackProperty>().attackedType = AttackType.Heavy;
                go.GetComponent<UnitEnemy>().ResovleTriggerEnter(GameHandler.Instance.specialDelayAttackCollider);
            }
        GameHandler.Instance.ClearDelayAttackObject();
        if (GameHandler.Instance.specialDelayAttackCollider)
            GameHandler.Instance.specialDelayAttackCollider.GetComponent<AttackProperty>().attackedType = AttackType.Lock;
        GameHandler.Instance.specialDelayAttackCollider = null;
    }

    public void StartFlashCharge(SpriteAnimationEvent evt)
    {
        flashCharge = true;
    }

    public void EndFlashCharge(SpriteAnimationEvent evt)
    {
        flashCharge = false;
    }

    /// <summary>
    /// Parameters 1, 2 and 3 advance the charge only if skills 18, 19 and 20 are enabled; any other
    /// value, or a disabled skill, sends nothing, so the current state is left to continue.
    /// </summary>
    public void NextCharge(SpriteAnimationEvent evt)
    {
        if (evt.intParameter == 1)
        {
            if (SkillManager.Instance.skillData.IsEnable(18))
            {
                logicFSM.SendEvent("NextLevel");
            }
        }
        else if (evt.intParameter == 2)
        {
            if (SkillManager.Instance.skillData.IsEnable(19))
            {
                logicFSM.SendEvent("NextLevel");
            }
        }
        else if (evt.intParameter == 3)
        {
            if (SkillManager.Instance.skillData.IsEnable(20))
            {
                logicFSM.SendEvent("NextLevel");
            }
        }
    }

    /// <summary>
    /// Stops movement on the EM2DMoveHandler and spawns the dust facing away from the player, the
    /// opposite rotation choice to InitGameObject.
    /// </summary>
    public void ChangeOutDust()
    {
        this.GetComponent<EM2DMoveHandler>().EnableMove(false);

        Vector3 position = player.transform.position;
        Quaternion rotation = player.transform.rotation;
        if (player.GetComponent<PlatformerController>().movement.direction.x > 0)
        {
            rotation.y = 180;
        }
        else
        {
            rotation.y = 0;
        }
        GameObject.Instantiate(changeOutDust, position, rotation);
    }

    /// <summary>
    /// Sends NextLevel if spAttack[56] passes and its cost is paid, otherwise "Next".
    /// </summary>
    public void ChackMiesha()
    {
        if (ChackCondition(spAttack[56]))
        {
            logicFSM.SendEvent("NextLevel");
        }
        else
        {
            logicFSM.SendEvent("Next");
        }
    }

    /// <summary>
    /// Sends NextLevel if spAttack[33] passes and its cost is paid, otherwise "AttackBack".
    /// </summary>
    public void Chack3B()
    {
        if (ChackCondition(spAttack[33]))
        {
            logicFSM.SendEvent("NextLevel");
        }
        else
        {
            logicFSM.SendEvent("AttackBack");
        }
    }
}
