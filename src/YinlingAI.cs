/*
 * Runs a two-phase boss. Each frame Update copies the phase into the logic and mind state machines
 * and turns on the angry phase once health falls to p2life. It then calls RangeCheck, ActionChose
 * and DoAction in that order, and each of these reads the mind machine's active state name and
 * answers it with events. RangeCheck sorts the horizontal distance x into six bands, and
 * ActionChose refines some bands by distance and angle. DoAction maps an action state to
 * Action_Yinling, which fires the matching logic event, mostly only on the ground. SetType and
 * Shoot pick an arrow pattern for the arrow group to launch.
 */
using UnityEngine;


public class YinlingAI : EnemyAI, Shooter
{

	#region YinlingAI 숨진 형식

	/// <summary>
	/// Transform is fired directly by RangeCheck, not through DoAction. BombShot_1 to BombShot_End
	/// have no ground check in Action_Yinling and are only reached through the one-argument
	/// overload.
	/// </summary>
	public enum YinlingAction {
		Transform,
		Shot,
		BombShot,
		Scattering,
		BackShot,
		FlurryShot,
		StrafeShot,
		Ultimate,
		ArrowRain,
		Kick,
		DashKick,
		BombShot_Start,
		BombShot_1,
		BombShot_2,
		BombShot_3,
		BombShot_End,
	}
	#endregion

	#region 형식 상수.

	//피 비율 상수
	public float p2life = 0.4f;

	//범위 상숙
	public float range5;

	//투사체 그룹 물체
	public GameObject arrowGroupObject;

	//투사체 그룹 스크립트
	private YinlingArrowGroup arrowGroup;

	//단계 활성 변수
	private int activePhase;

	//방출 유형
	protected int shotflag = 0;

	//분노단계 효과.
	public GameObject angryEffect;
	#endregion

	//초기화
	void Start()
    {
		base.Start();
		// activePhase records that health has dropped far enough for anger, while currentPhase
		// becomes 2 only once the transform has actually been triggered.
		currentPhase = 1;
		activePhase = 1;
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		GlobalSystemData.SetActiveRecursively(angryEffect, false);

		CommonBossDifficultSetting();

		arrowGroup = arrowGroupObject.GetComponent<YinlingArrowGroup>();
	}


	//Spawn초기화
	void OnEnable()
	{
		currentPhase = 1;
		activePhase = 1;
		GlobalSystemData.SetActiveRecursively(angryEffect, false);
		// On the first activation Unity calls OnEnable before Start, so the machines can still be
		// null here and Start writes the phase itself; on later re-enables both are reset to phase
		// 1.
		if (logicFSM != null && mindFSM != null) {
			logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
			CommonBossDifficultSetting();
		}
	}
	
	// Update is called once per frame
	void Update()
    {
		base.Update();

		// Written every frame, so a currentPhase change made in RangeCheck reaches both machines
		// on the next Update.
		logicFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;
		mindFSM.FsmVariables.GetFsmInt("Phase").Value = currentPhase;

		if (enemy.curHp <= 0)
		{
			// The angry effect is hidden as soon as health reaches zero, before DeadCheck can
			// return early.
			GlobalSystemData.SetActiveRecursively(angryEffect, false);
		}
		//만약 사망하면, 외부 처리를 실행한다.
		if (DeadCheck ())
			return;

		//혈량 비율 검사
		float curPoint = (float)enemy.curHp / (float)enemy.MaxHp;
		//분노단계
		if (curPoint <= p2life && activePhase < 2)
		{
			// Example: with MaxHp 1000 and p2life 0.4, this runs once curHp is 400 or less. The
			// activePhase < 2 guard makes it happen once, and only Start or OnEnable set it back
			// to 1.
			activePhase = 2;
			GlobalSystemData.SetActiveRecursively(angryEffect, true);
		}

		//멈추어서 공격.
		StopRunToAttack (range3, rangeAttackAngle / 2f);
		//범위 검사
		RangeCheck ();
		//행동 선택.
		ActionChose();
		//행동 처리
		DoAction();
	}

	//범위에 따라서 다른 행동 선택.
	void RangeCheck(){


		// Range decisions are made only while the mind machine is idle in "free handle", so an
		// action in progress is never interrupted.
		if (mindFSM.ActiveStateName == "free handle") {

			// If anger is pending but the boss is in the air, the range bands are used instead,
			// and the transform is retried on a later idle frame on the ground.
			if (activePhase == 2 && currentPhase != 2 && space.Equals ("ground")) {
				//2로 변할 수 있는 조건을 만족하면, 무조건 변해야 한다.
				LogicFSMEvent ("Transform");
				MindFSMEvent ("Action");
				// Ultimate in Action_Yinling requires currentPhase 2, so it only becomes available
				// after this point.
				currentPhase = 2;
			} else {
				// The bands assume range1 > range2 > range3 > range4 > range5. For example, an |x|
				// between range4 and range3 gives Option 4, and an |x| at or below range5 gives
				// Option 6.
				if (Mathf.Abs (x) > range1) {
					MindFSMEvent ("Option 1");
				} else if (Mathf.Abs (x) <= range1 && Mathf.Abs (x) > range2) {
					MindFSMEvent ("Option 2");
				} else if (Mathf.Abs (x) <= range2 && Mathf.Abs (x) > range3) {
					MindFSMEvent ("Option 3");
				} else if (Mathf.Abs (x) <= range3 && Mathf.Abs (x) > range4) {
					MindFSMEvent ("Option 4");
				} else if (Mathf.Abs (x) <= range4 && Mathf.Abs (x) > range5) {
					MindFSMEvent ("Option 5");
				} else {
					MindFSMEvent ("Option 6");
				}
			}

		}
	}

	//효과 선택
	void ActionChose(){


		if (mindFSM.ActiveStateName == "range 3") {

			// Uses the straight distance dis rather than x, and only half the ranged cone counts;
			// anything outside it falls back to Wait.
			if (dis <= range2 && Mathf.Abs (angle) < rangeAttackAngle / 2f) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Wait");
			}
		} else if (mindFSM.ActiveStateName == "range 4") {
			
			if (Mathf.Abs (angle) < rangeAttackAngle / 2f) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 2");
			}

		} else if (mindFSM.ActiveStateName == "range 5") {

			// The melee check compares the absolute angle, as the ranged checks do.
			if (dis <= range3 && Mathf.Abs(angle) < meleeAttackAngle) {
				// The melee test comes first and uses the full meleeAttackAngle, not half of it.
				// Otherwise the ranged cone picks Option 1, and if neither holds, Option 3 is
				// sent.
				MindFSMEvent ("Option 2");
			}  else if (Mathf.Abs (angle) < rangeAttackAngle / 2f) {
				MindFSMEvent ("Option 1");
			} else {
				MindFSMEvent ("Option 3");
			}
		} 


	}
	
	//행동 처리
	void DoAction(){

		// Trimmed so that state names with stray spaces still match the literals below.
		string name = mindFSM.ActiveStateName.Trim ();

		// Shared states handled by DoCommonActions take precedence, and when it handles one, none
		// of the boss-specific branches run.
		if (DoCommonActions ())
			return;

		if (name.Equals ("shot")) {
			// Normal states turn toward the player without forcing it, send "Action" to the mind
			// machine on success, and give the event that follows a failure in free mode.
			Action_Yinling (YinlingAction.Shot, true, false, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (name.Equals ("bombshot")) {
			Action_Yinling (YinlingAction.BombShot, true, false, "Action", false, "Wait", null, GetSkill ("attack"));
		} else if (name.Equals ("scattering")) {
			Action_Yinling (YinlingAction.Scattering, true, false, "Action", false, "NextStep", null, GetSkill ("sp attack"));
		} else if (name.Equals ("flurryshot")) {
			Action_Yinling (YinlingAction.FlurryShot, true, false, "Action", false, "NextStep", null, GetSkill ("sp attack"));
		} else if (name.Equals ("strafeshot")) {
			Action_Yinling (YinlingAction.StrafeShot, true, false, "Action", false, "NextStep", null, GetSkill ("sp attack"));
		} else if (name.Equals ("dashkick")) {
			Action_Yinling (YinlingAction.DashKick, true, false, "Action", false, "NextStep", null, GetSkill ("dashkick"));
		} else if (name.Equals ("bombdash")) {
			Action_Yinling (YinlingAction.BombShot_Start, true, false, "Action", false, "NextStep", null, GetSkill ("sp attack"));
		} else if (name.Equals ("backshot")) {
			Action_Yinling (YinlingAction.BackShot, true, false, "Action", false, "Dash", null, GetSkill ("backshot"));
		} else if (name.Equals ("kick")) {
			Action_Yinling (YinlingAction.Kick, true, false, "Action", false, "Stand", null,  GetSkill ("kick"));
		} else if (name.Equals ("arrowrain")) {
			Action_Yinling (YinlingAction.ArrowRain, true, false, "Action", false, "Stand", null,  GetSkill ("rain"));
		} else if (name.Equals ("ultimate") || name.Equals ("ultimate2")) {
			Action_Yinling (YinlingAction.Ultimate, true, false, "Action", false, "NextStep", null,  GetSkill ("ultimate"));
		} else if (name.Equals ("sa kick")) {
			// The "sa" states run in mode, force the turn and use "Attacked" as the mode failure
			// event.
			Action_Yinling (YinlingAction.Kick, true, true, "Action", true, "Stand", "Attacked", GetSkill ("sa attack"));
		} else if (name.Equals ("sa backshot")) {
			
			//후퇴 사격 느려구간
			if (space.Equals ("air")) {
				// In the air the turn is skipped and the air cooldown is used. On success, cast is
				// also called on the ground "sa attack" skill.
				bool ret  = Action_Yinling (YinlingAction.BackShot, false, false, "Action", true, "Stand", "Attacked", GetSkill ("sa attack air"));
				if(ret)
				{
					GetSkill ("sa attack").cast ();
				}
			}
			else
				Action_Yinling (YinlingAction.BackShot, true, true, "Action", true, "Stand", "Attacked",  GetSkill ("sa attack"));
		}
	}

	#region 컴퓨터 기술 함수
	/// <summary>
	/// If ActionPreProcess rejects the action, false is returned without follow processing.
	/// Otherwise ret is true only when the chosen case fired its event, and ActionFollowProcess
	/// always receives that result.
	/// </summary>
	public bool Action_Yinling(YinlingAction action, bool turnToPlayer, bool forceTurn, string successEvent, bool modeAction, string freeFailedEvent, string modeFailedEvent, SkillCD cd)
	{
		bool ret = false;
		if (!ActionPreProcess (turnToPlayer, forceTurn, cd, modeAction, freeFailedEvent, modeFailedEvent))
			return false;

		switch (action) {
		//분노 단계
		case YinlingAction.Transform:

			if (space.Equals ("ground")) {
				LogicFSMEvent ("Transform");
				ret = true;
			}

			break;
		case YinlingAction.Shot:

			if (space.Equals ("ground")) {

				LogicFSMEvent ("Shot");
				ret = true;

			}
			break;
		case YinlingAction.BombShot:

			if (space.Equals ("ground")) {
				LogicFSMEvent ("BombShot");
				ret = true;
			}
			
			break;
		case YinlingAction.Scattering:

			if (space.Equals ("ground")) {
				LogicFSMEvent ("Scattering");
				ret = true;
			}
			
			break;
		case YinlingAction.BackShot:

			// BackShot works in the air as well and turns toward the player itself, whatever
			// turnToPlayer says.
			ForceTurnToPlayer ();
			LogicFSMEvent ("BackShot");
			ret = true;

			break;
		case YinlingAction.BombShot_Start:

			if (space.Equals ("ground")) {
				LogicFSMEvent ("BombShot_Start");
				ret = true;
			}
			
			break;
		case YinlingAction.BombShot_1:

			LogicFSMEvent ("BombShot_1");
			ret = true;
			
			break;
		case YinlingAction.BombShot_2:

			LogicFSMEvent ("BombShot_2");
			ret = true;
			
			break;
		case YinlingAction.BombShot_3:

			LogicFSMEvent ("BombShot_3");
			ret = true;
			
			break;
		case YinlingAction.BombShot_End:

			LogicFSMEvent ("BombShot_End");
			ret = true;
			
			break;
		case YinlingAction.FlurryShot:

			if (space.Equals ("ground")) {
				LogicFSMEvent ("FlurryShot");
				ret = true;
			}
			
			break;
		case YinlingAction.StrafeShot:
			
			if (space.Equals ("ground")) {
				LogicFSMEvent ("Strafe");
				ret = true;
			}

			
			break;
		case YinlingAction.Ultimate:
			
			// In phase 1 this leaves ret false, so the ultimate state ends through the failure
			// path.
			if (space.Equals ("ground") && currentPhase == 2) {
				LogicFSMEvent ("Ultimate");

				ret = true;
			}
			
			break;
		case YinlingAction.ArrowRain:
			if (space.Equals ("ground")) {
				LogicFSMEvent ("ArrowRain");

				ret = true;
			}
			
			break;
		case YinlingAction.Kick:
			if (space.Equals ("ground")) {
				LogicFSMEvent ("Kick");

				ret = true;
			}
			
			break;
		case YinlingAction.DashKick:
			if (space.Equals ("ground")) {
				LogicFSMEvent ("DashKick");

				ret = true;
			}
			
			break;

		}

		ActionFollowProcess (ret, cd, successEvent, modeAction, freeFailedEvent, modeFailedEvent);

		return ret;
	}

	/// <summary>
	/// For YinlingDashManager's bomb shot stages: no turn, no skill cooldown and no mind event; the
	/// manager turns the boss itself.
	/// </summary>
	public bool Action_Yinling(YinlingAction action)
	{
		return Action_Yinling (action, false, false, null, false, null, null, null);
	}
	#endregion

	//Receive the shot
	public override bool Defence(AttackProperty attpropety) {
		if (CommonDefence(attpropety))
			return true;
		return false;
	}

	#region 미큐 방출 및 방향 제어

	public void SetType(int type)
	{
		// Shoot reads this value later, so SetType must run before each Shoot that needs a new
		// pattern.
		shotflag = type;
	}

	//투사체 방출
	public void Shoot()
	{
		// Flags not listed here, including the initial 0 and 8, fire nothing.
		if (shotflag == 1) {
			arrowGroup.StartShotArrow (1, 1, 0, 0, 0, 0);
		} else if (shotflag == 2) {
			arrowGroup.StartShotArrow (2, 0.4f, 0, 0, 0, 0);
		} else if (shotflag == 3) {
			arrowGroup.StartShotArrow (1, 5, 0, 0, 0, 0);
		} else if (shotflag == 4) {
			// Each strafe pattern (4, 10, 12, 13) sets all three strafe fields before launching,
			// so no values carry over from an earlier pattern.
			arrowGroup.strafeshot_offset = 0 ;
			arrowGroup.strafeshot_centeroffset = 0 ;
			arrowGroup.strafeshot_maxindex = 12 ;
			arrowGroup.StartShotArrow (4, 0, -40, 0.17f, 1.5f, 0);
		} else if (shotflag == 5) {
			arrowGroup.StartShotArrow (2, 0.4f, 0, 0, 0, 0);
		} else if (shotflag == 6) {
			arrowGroup.StartShotArrow (2, 0.3f, 1, -20, 0, 0);
		} else if (shotflag == 7) {
			arrowGroup.StartShotArrow (2, 0.2f, 2, -90, 0, 0);
		} else if (shotflag == 9) {
			arrowGroup.StartShotArrow (2, 0.2f, 1, -30, 0, 0);
		} else if (shotflag == 10) {
			arrowGroup.strafeshot_offset = 2 ;
			arrowGroup.strafeshot_centeroffset = -1 ;
			arrowGroup.strafeshot_maxindex = 6 ;
			arrowGroup.StartShotArrow (4, 1, 40, 0.02f, 8, 0);
		} else if (shotflag == 11) {
			arrowGroup.StartShotArrow (5, 5, 20, 0, 0, 0);
		} else if (shotflag == 12) {
			arrowGroup.strafeshot_offset = 2 ;
			arrowGroup.strafeshot_centeroffset = -1 ;
			arrowGroup.strafeshot_maxindex = 6 ;
			arrowGroup.StartShotArrow (4, 1, 60, 0.02f, 5, 0);
		} else if (shotflag == 13) {
			arrowGroup.strafeshot_offset = 2 ;
			arrowGroup.strafeshot_centeroffset = -1 ;
			arrowGroup.strafeshot_maxindex = 6 ;
			arrowGroup.StartShotArrow (6, 1, 40, 0.02f, 8, 0);
		} else if (shotflag == 14) {
			// In single mode the strike aims at player. Otherwise it aims at the first player
			// object found in the "LockedTime" state, checking the first player before the second,
			// and falls back to player. The z of -0.1 places it slightly in front.
			if((int)GameMain.Instance.gameMode == (int)GameMode.Single)
				arrowGroup.StartShotArrow (7, 5, player.transform.position.x, player.transform.position.y, player.transform.position.z - 0.1f, 0);
			else
			{
				GameObject targetTransform = player;
				if(DataManager.Instance.player.playerObject.GetComponent<PlatformerController>().behaviorLogic.ActiveStateName.Equals("LockedTime"))
					targetTransform = DataManager.Instance.player.playerObject;
				else if(DataManager.Instance.player.player2Object.GetComponent<PlatformerController>().behaviorLogic.ActiveStateName.Equals("LockedTime"))
					targetTransform = DataManager.Instance.player.player2Object;
				arrowGroup.StartShotArrow (7, 5, targetTransform.transform.position.x, targetTransform.transform.position.y, targetTransform.transform.position.z - 0.1f, 0);
			}

		}
	}
	#endregion

	//Hit by the Ultimate YINLING
	public void UltimateHit()
	{
		// Sets the flag that the logic machine reads to learn that the ultimate connected.
		logicFSM.FsmVariables.GetFsmBool ("AttackHit").Value = true;

	}

}
