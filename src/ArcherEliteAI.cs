/*
 * Drives an elite archer enemy each frame. After the shared base update and a death check, it
 * reads the distance and angle to the player, posts an option event to the mind state machine, and
 * then turns the mind state's name into a concrete action. Each action goes through Action_Common
 * or Action_ArcherElite, which wrap the move in ActionPreProcess and ActionFollowProcess and fire
 * logic state machine events. Shot actions record the aim in initShot. Animation events later call
 * SetType and Shoot, which spawn arrow objects and pass that recorded aim to each one through
 * SetArrow.
 */
using UnityEngine;

public class ArcherEliteAI : EnemyAI, Shooter
{
    /// <summary>
    /// Actions specific to this archer. Action_ArcherElite maps each one to a logic state machine
    /// event, except MoveFront and MoveBack, which have no case there and reach ActionFollowProcess
    /// with success still false.
    /// </summary>
    public enum ArcherEliteAction
    {
        DashBack,
        DashFront,
        NormalShot,
        JumpShot,
        PowerShot,
        RapidScatteringShot,
        MoveFront,
        MoveBack,
    }
	public GameObject ArrowShot;			//attach arrow shot objects
	public GameObject ArrowPowShot;			//attach power shot objects
	public GameObject ArrowScatteringShot;	//attach scattering shot objects
	
	/// <summary>
	/// Aim recorded by initShot, or overridden by Shoot, and read by SetArrow. Its absolute value
	/// plus a per-arrow offset becomes the arrow's angle.
	/// </summary>
	protected float arrowAttackAngle;		//angle for arrow, for recording
	protected Vector3 arrowAttackDirection;	//direction, recording
	/// <summary>
	/// Vertical offset to the player, recorded at aim time. SetArrow only tests its sign, and zero
	/// is grouped with positive.
	/// </summary>
	protected float currentY;				//offery for the shot, used to difine the diration of arrow
	
	protected bool shot;					//used to avoid multi times triggering on shot
	/// <summary>
	/// Shot pattern chosen by an animation through SetType and read by Shoot. The -1 set in Start
	/// matches no pattern, so Shoot spawns nothing until a type has been set.
	/// </summary>
	protected int shotflag;					//used to toggle shot type
    public GameObject moveHelperObject_front;
    public GameObject moveHelperObject_back;
    private EnemyMoveHelper moveHelper_front;
    private EnemyMoveHelper moveHelper_back;
    private void Start()
    {
        shotflag = -1;
        shot = true;
        // The helpers are fetched before base.Start, and EdgeCheck and DoAction read both of them
        // every frame, so both helper objects must be assigned.
        moveHelper_front = moveHelperObject_front.GetComponent<EnemyMoveHelper>();
        moveHelper_back = moveHelperObject_back.GetComponent<EnemyMoveHelper>();

        base.Start();
        CommonBossDifficultSetting();
    }

    void Update()
    {
        base.Update();
        // A dead enemy stops here, before any range check runs or any new action is chosen.
        if (DeadCheck()) return;

        //stop cancel attack
        StopRunToAttack(range3, rangeAttackAngle/2);

        //edge check
        EdgeCheck();

        //range check, get distance between player and controller
        CommonRangeCheck();
        
        //action chose    
        ActionChose();
        // DoAction reads the mind state's active name after ActionChose has posted its event for
        // this frame.
        DoAction();
    }

    //Methods

    protected void EdgeCheck()
    {
        // The front helper is checked only while the logic state is one of the four moving states.
        // A blocked path or a dead end stops the archer with a Stand action instead of letting it
        // keep moving.
        if (logicFSM.ActiveStateName == "ground run" || logicFSM.ActiveStateName == "free run"||logicFSM.ActiveStateName=="move"||logicFSM.ActiveStateName=="move free")
        {
            if (!moveHelper_front.canMove||moveHelper_front.deadend)
            {
                Action_Common(BasicAIAction.Stand, true, false, "Free", false, "Free",null, null);
            }
        }
    }
    //chose method
    void ActionChose()
    {
        // In range 3 the archer shoots (Option 1) only when it is within range2 and the angle is
        // within half of rangeAttackAngle. In range 4 or 5, a target within range3 and
        // meleeAttackAngle gives Option 2 first. Any other mind state posts no event.
        if (mindFSM.ActiveStateName == "range 3")
        {
            if (dis <= range2 && Mathf.Abs(angle) < rangeAttackAngle / 2)
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Wait");
            }
        }  
        else if (mindFSM.ActiveStateName == "range 4" || mindFSM.ActiveStateName == "range 5")
        {
            if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle)
            {
                MindFSMEvent("Option 2");
            }
            else if (Mathf.Abs(angle) < rangeAttackAngle / 2)
            {
                MindFSMEvent("Option 1");
            }
            else
            {
                MindFSMEvent("Wait");
            }
        }
    }
    //actions do by logic FSM
    void DoAction()
    {
        // Trimmed so that stray spaces in a state name still match the comparisons below.
        string state = mindFSM.ActiveStateName.Trim();
        // run close and the two dash states each return before DoCommonActions, so these states
        // never reach the shared handling.
        if (state.Equals("run close"))
        {
            if (moveHelper_front.canMove&&!moveHelper_front.deadend)
            {
                Action_Common(BasicAIAction.Run, true, false, "Action", false, "Free", null, null);
                
            }
            else 
            { 
                MindFSMEvent("Wait");
            }
            return;
        }
        else if (state.Equals("dash back"))
        {
            // On the ground, a back dash needs the back helper to be movable and not at a dead
            // end. In the air, only the dead end is checked. When the back is blocked, the archer
            // dashes forward instead.
            if (space.Equals("ground"))
            {
                if (moveHelper_back.canMove &&!moveHelper_back.deadend)
                {
                    Action_ArcherElite(ArcherEliteAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
                }
                else
                {
                    Action_ArcherElite(ArcherEliteAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
                }
            }
            else 
            {
                if (!moveHelper_back.deadend)
                {
                    Action_ArcherElite(ArcherEliteAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
                }
                else
                {
                    Action_ArcherElite(ArcherEliteAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
                }
            }
            return;
        }
        else if (state.Equals("dash front"))
        {
            if (space.Equals("ground"))
            {
                if (!moveHelper_front.deadend)
                {
                    Action_ArcherElite(ArcherEliteAction.DashFront, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
                }
                else
                {
                    Action_ArcherElite(ArcherEliteAction.DashBack, true, true, "Action", true, "Wait", "Attacked", GetSkill("dash"));
                }
            }
            else 
            {
                // An air dash forward passes false for both turning flags, unlike every other dash
                // here.
                if (!moveHelper_front.deadend)
                {
                    Action_ArcherElite(ArcherEliteAction.DashFront, false, false, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
                }
                else
                {
                    Action_ArcherElite(ArcherEliteAction.DashBack, false, false, "Action", true, "Wait", "Attacked", GetSkill("dash air"));
                }
            }
            return;
        }
        // Shared states are tried first. When DoCommonActions reports that it handled the state,
        // the archer-specific states below are skipped.
        if (DoCommonActions())
        {
            return;
        }
        if (state.Equals("knock"))
        {
            Action_Common(BasicAIAction.MeleeAttack, true, true, "Action", false, "Wait",null,GetSkill("attack"));
            return;
        }
        else if (state.Equals("sa attack"))
        {
            Action_Common(BasicAIAction.MeleeAttackSA, true, true, "Action", true, "Wait", "Attacked", GetSkill("sa attack"));
            return;
        }
        else if (state.Equals("shot"))
        {
            //usage of action
            Action_ArcherElite(ArcherEliteAction.NormalShot, true, false, "Action", false, "Wait",null,GetSkill("shot"));

        }
        else if (state.Equals("power shot"))
        {
            // Power and scattering shots send NextStep instead of Wait as their failure event when
            // they cannot start.
            Action_ArcherElite(ArcherEliteAction.PowerShot, true, false, "Action", false,"NextStep",null,GetSkill("power shot"));

        }
        else if (state.Equals("scattering"))
        {
            Action_ArcherElite(ArcherEliteAction.RapidScatteringShot, true, false, "Action", false,"NextStep",null,GetSkill("scattering"));

        }
        else if (state.Equals("move front"))
        {
            // Tries the requested direction first, then the opposite one, and stands still with
            // NextStep when both helpers are blocked. move back checks the same two directions in
            // the reverse order.
            if (moveHelper_front.canMove&&!moveHelper_front.deadend)
            {
                Action_ArcherElite(ArcherEliteAction.MoveFront, true, false, "Action", false, "Wait",null, GetSkill("move"));
            }
            else if (moveHelper_back.canMove&&!moveHelper_back.deadend)
            {
                Action_ArcherElite(ArcherEliteAction.MoveBack, true, false, "Action", false, "Wait", null, GetSkill("move"));
            }
            else
            {
                Action_Common(BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
            }
            
        }
        else if (state.Equals("move back"))
        {
            if (moveHelper_back.canMove&&!moveHelper_back.deadend)
            {
                Action_ArcherElite(ArcherEliteAction.MoveBack, true, false, "Action", false, "Wait",null, GetSkill("move"));
            }
            else if (moveHelper_front.canMove && !moveHelper_front.deadend)
            {
                Action_ArcherElite(ArcherEliteAction.MoveFront, true, false, "Action", false, "Wait", null, GetSkill("move"));
            }
            else
            {
                Action_Common(BasicAIAction.Stand, true, false, "NextStep", false, "Free", null, null);
            }
            
        }
        else if (state.Equals("backshot"))
        {
            //run back then jump and shoot
            if (moveHelper_back.canMove&&!moveHelper_back.deadend)
            {
                // Retreats with a common dash while the back is open. When the back is blocked, it
                // shoots from a jump instead.
                Action_Common(BasicAIAction.DashBack, true, true, "Action",false,"Wait", null, GetSkill("dash"));
            }
            else
            {
                Action_ArcherElite(ArcherEliteAction.JumpShot, true, true, "Action",false,"Wait", null, GetSkill("jump shot"));
            }
        }
        else if (state.Equals("jumpshot"))
        {
            // A dead end in front turns the jump shot into a back dash.
            if (!moveHelper_front.deadend)
            {
                Action_ArcherElite(ArcherEliteAction.JumpShot, true, true, "Action", false, "Wait", null, GetSkill("jump shot"));
            }
            else
            {
                Action_Common(BasicAIAction.DashBack, true, true, "Action", false, "Wait",null, GetSkill("dash"));
            }
            
        }
    }

    //actions
    public bool Action_ArcherElite(ArcherEliteAction action,bool turnToPlayer,bool forceTurn,string successEvent,bool modeAction, string freeFailedEvent,string modeFailedEvent ,SkillCD cd)
    {
        bool success = false;
        // When pre-processing refuses the action, the method returns at once and
        // ActionFollowProcess is not called.
        if (!ActionPreProcess(turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent)) return false;
        
        switch (action)
        {
            case ArcherEliteAction.DashBack:
				// Dashes always turn to face the player first, and they always count as success
				// once pre-processing has passed.
				ForceTurnToPlayer();
                LogicFSMEvent("DashBack");
                success = true;
                break;
            case ArcherEliteAction.DashFront:
				ForceTurnToPlayer();
                LogicFSMEvent("DashFront");
                success = true;
                break;
            case ArcherEliteAction.NormalShot:
                // Ground shots need atkable and a grounded space. initShot records the aim before
                // the event, so Shoot later uses the angle and height from this moment.
                if (atkable && space.Equals("ground"))
                {
					initShot();
					LogicFSMEvent("Atk_Shot");
                    success = true;
                    
                }
                break;
            case ArcherEliteAction.JumpShot:
                //attack when in air
                if (space.Equals("ground"))
                {
					initShot();
					LogicFSMEvent("JumpShot");
                    success = true;
                    
                }
                break;
            case ArcherEliteAction.PowerShot:
                if (atkable && space.Equals("ground"))
                {
					initShot();
					LogicFSMEvent("Atk_PowShot");
                    success = true;
                    
                }
                break;
            case ArcherEliteAction.RapidScatteringShot:
                if (atkable && space.Equals("ground"))
                {
					initShot();
					LogicFSMEvent("Atk_3Shoot");
                    success = true;
                    
                }
                break;
        }
        
        // Runs with the final success flag. That flag stays false when a shot's condition fails
        // and for MoveFront and MoveBack.
        ActionFollowProcess(success, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);
        return success;
    }

    public override bool Defence(AttackProperty attpropety)
    {
        return CommonDefence(attpropety);
    }
	
	//use in animation
	public void SetType(int type)
    {
        shotflag = type;
    }
	//use in animation
	//shot methods use in animation
    public void Shoot()
    {
        // Types 1 and 3 fire one normal arrow along the aim recorded by initShot.
        if (shotflag == 1)
        {
            GameObject shot = CreateGameObject(ArrowShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            SetArrow(shot, 0);
        }
        else if (shotflag == 2)
        {
            // Type 2 ignores the recorded aim and uses angle 0, the current facing and a currentY
            // of 1. SetArrow therefore picks init code 3 or 4, and the arrow is not tilted.
            GameObject shot = CreateGameObject(ArrowShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            // this.shot names the field, because the local variable shot hides it.
            this.shot = false;
            arrowAttackAngle = 0;
            arrowAttackDirection = enemyController.movement.direction;
            currentY = 1;
            SetArrow(shot, 0);
        }
        else if (shotflag == 3)
        {
            GameObject shot = CreateGameObject(ArrowShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            SetArrow(shot, 0);
        }
        else if (shotflag == 4)
        {
            // Type 4 fires three scattering arrows from a fixed 45 degree aim. With offsets 10, 0
            // and -10, SetArrow gives them angles of 55, 45 and 35.
            GameObject shot = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            GameObject shot1 = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            GameObject shot2 = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            this.shot = false;
            arrowAttackAngle = 45;
            arrowAttackDirection = enemyController.movement.direction;
            currentY = 1;
            SetArrow(shot, 10);
            SetArrow(shot1, 0);
            SetArrow(shot2, -10);
        }
        else if (shotflag == 5)
        {
            // Type 5 fans three scattering arrows around the recorded aim. A recorded angle of -20
            // gives 30, 20 and 10, because SetArrow takes the absolute value before adding the
            // offset.
            GameObject shot = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            GameObject shot1 = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            GameObject shot2 = CreateGameObject(ArrowScatteringShot, this.transform.position, new Quaternion(0, 0, 0, 0));
            SetArrow(shot, 10);
            SetArrow(shot1, 0);
            SetArrow(shot2, -10);
        }
    }

	//method used as a state entered trigger
	//initial shoot action, get player position and know where the arrow should shoot to
	protected void initShot()
	{
		shot=false;
        // Copies the current angle, facing and height to the player, so that Shoot, which runs
        // later from an animation, uses the aim from when the shot began.
        arrowAttackAngle = angle;
        arrowAttackDirection = enemyController.movement.direction;
        currentY = y;
        // Sets GroundAtkType for the logic state machine. With rangeAttackAngle 60, an angle
        // smaller than 10 in size gives 2. Otherwise a negative y gives 1 and a positive y gives
        // 3. A y of exactly 0 outside that cone leaves the previous value in place.
        if (Mathf.Abs(angle)<rangeAttackAngle/6)
        {
            logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 2;
        }
        else if (y<0)
        {
            logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 1;
        }
        else if (y>0)
        {
            logicFSM.FsmVariables.GetFsmInt("GroundAtkType").Value = 3;
        }
	}
	//set arrow properties
    protected void SetArrow(GameObject arrow,float angleOffset)
    {
        arrow.GetComponentInChildren<Arrow>().direction = arrowAttackDirection;
        arrow.GetComponentInChildren<Arrow>().angle = Mathf.Abs(arrowAttackAngle) + angleOffset;
        arrow.GetComponentInChildren<AttackProperty>().father = this.gameObject;
        // Chooses the init code from facing and height sign: left and below gives 1, left
        // otherwise gives 3, right (x of 0 included) and below gives 2, and right otherwise gives
        // 4. Arrow.ArrowInit turns each code into a rotation.
        if (arrowAttackDirection.x < 0)
        {
            if (currentY < 0)
            {
                arrow.GetComponentInChildren<Arrow>().ArrowInit(1);
            }
            else
            {
                arrow.GetComponentInChildren<Arrow>().ArrowInit(3);
            }
        }
        else
        {
            if (currentY < 0)
            {
                arrow.GetComponentInChildren<Arrow>().ArrowInit(2);
            }
            else
            {
                arrow.GetComponentInChildren<Arrow>().ArrowInit(4);
            }
        }
    }
}
