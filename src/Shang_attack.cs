/*
 * Drives one player character's combo attacks, charged specials and sword abilities by reading
 * that player's input each frame and sending named events to a PlayMaker state machine that Awake
 * finds on the player object. Combo chaining is a handshake: an animation event opens an input
 * window (StartNextAttInput), Update latches attack presses, StartNextAtt or StartNextSpAtt arms a
 * numbered follow-up, and Update then sends the matching event and resets everything through
 * EndNextAttInput. Most actions pass through ChackCondition, which spends the character's killing
 * force as it succeeds. Other methods are animation-event or FSM callbacks that toggle hitbox
 * objects, play effects and sounds, or give commands to the ShangSwordGroup. Update reads
 * swordGroup every frame, so it must be assigned in the inspector or through CreatSwordGroup
 * before control is enabled.
 */
using UnityEngine;
using EasyMotion2D;

public class Shang_attack : MonoBehaviour {
	/// <summary>
	/// Caches the sprite animation and the player's controller, then keeps the player's
	/// PlayMakerFSM named "LogicFSMShang". If several match, the last one wins. If none matches,
	/// logicFSM stays null and Start throws.
	/// </summary>
	private void Awake() {
		nextAttInput = false;

		anim = this.GetComponent<exSpriteAnimation>();
		controller = player.GetComponent<PlatformerController>();
		foreach (PlayMakerFSM f in player.GetComponents<PlayMakerFSM>()) {
			if (f.FsmName == "LogicFSMShang") {
				logicFSM = f;
			}
		}
	}
	private void Start() {
		// Runs after every Awake, so logicFSM is already set. It copies the skill flag into the
		// FSM once, so later changes to that skill are not reflected in "canLuoXing".
		logicFSM.FsmVariables.GetFsmBool("canLuoXing").Value = SkillManager.Instance.skillData.IsEnable(28);
	}

	/// <summary>
	/// Latched when Attack is pressed while the input window is open. EndNextAttInput clears it.
	/// </summary>
	[System.NonSerialized]
	public bool nextAttInput;

	/// <summary>
	/// Same latch as nextAttInput, but for Attack2 presses, which feed the special follow-ups.
	/// </summary>
	[System.NonSerialized]
	public bool nextAttInputSp;

	/// <summary>
	/// True while the combo input window is open. Presses made before it opens are dropped, and
	/// StartNextAtt and StartNextSpAtt only arm a follow-up while it is true.
	/// </summary>
	[System.NonSerialized]
	public bool startNextAttInput;

	/// <summary>
	/// Shared by both follow-up kinds. When StartNextAtt clears it, a pending special follow-up is
	/// disarmed too.
	/// </summary>
	[System.NonSerialized]
	public bool canStartNextAtt;

	/// <summary>
	/// Selects the normal follow-up in Update, with 0 meaning none. Values 1 to 6 and 9 send
	/// events; any other value only resets the window.
	/// </summary>
	[System.NonSerialized]
	public int nextAttNum;

	/// <summary>
	/// Selects the special follow-up in Update, with 0 meaning none and 1 to 11 handled.
	/// </summary>
	[System.NonSerialized]
	public int nextSpAttNum;

	[System.NonSerialized]
	public exSpriteAnimation anim;

	[System.NonSerialized]
	public PlayMakerFSM logicFSM;

	[System.NonSerialized]
	public PlatformerController controller;

	/// <summary>
	/// Reset to the current time every frame unless Attack2 is held and the hold is armed, so
	/// Time.time minus this value is the length of the armed hold.
	/// </summary>
	[System.NonSerialized]
	public float Attack2HoldStartTime;

	[System.NonSerialized]
	public bool Attack2Hold;

	/// <summary>
	/// IfNotHit and TestIfHit both clear it. IfNotHit sends "LianwuMiss" when it is still false at
	/// that point.
	/// </summary>
	[System.NonSerialized]
	public bool isHit;

	[System.NonSerialized]
	public bool isInSpAttack;

	/// <summary>
	/// Raised by ChargeLevelUp (capped at 3) and AirChargeLevelUp (capped at 1).
	/// </summary>
	[System.NonSerialized]
	public int chargeLv;

	public GameObject player;

	public GameObject shangstatus;

	/// <summary>
	/// Overwritten every frame by UpdateSword to mirror the special-mode button, so an inspector
	/// value does not persist.
	/// </summary>
	public bool swordMode;
	/// <summary>
	/// Seconds that must pass after the last up-press in sword mode before defense swords resume
	/// once the button is released.
	/// </summary>
	public float swordDefenseTime = 1f;
	/// <summary>
	/// Swords spawned per DragonSwords run. With the defaults, 20 swords at just over 0.5 s apart
	/// take about 10 s.
	/// </summary>
	public int swordsNum = 20;
	public float intervalTime = 0.5f;
	
	/// <summary>
	/// Refreshed on every frame in which up is held in sword mode, not only on the first.
	/// </summary>
	private float swordDefenseStartTime;
	private float swordModeStartTime;
	
	public ShangSwordGroup swordGroup;

	/// <summary>
	/// Hitbox objects indexed by animation-event parameters. Entries 1 to 6 also serve as cost
	/// gates for the normal follow-ups.
	/// </summary>
	public GameObject[] attack;

	/// <summary>
	/// Special hitboxes. Entries 0, 1, 9, 10, 14, 20 and 28 double as cost gates for
	/// ChackCondition.
	/// </summary>
	public GameObject[] spAttack;


	public GameObject[] initGameObject;

	public GameObject DoupengPs1;

	public GameObject DoupengPs2;

	public GameObject Xuli;

	/// <summary>
	/// Entries 0 to 2 hold particle emitters that are switched on and off, and entries 3 and 4 are
	/// prefabs that are instantiated.
	/// </summary>
	public GameObject[] XuliPs;

	public AudioClip[] soundSE;

	/// <summary>
	/// Indexed by the hundreds part of the code given to PlayPsAnimation.
	/// </summary>
	public GameObject[] psAnimation;

	/// <summary>
	/// While true, Attack3 presses do not start a charge.
	/// </summary>
	[System.NonSerialized]
	public bool flashCharge;

	public GameObject SwordAttPosFront;

	public GameObject SwordAttPosBack;

	public GameObject SwordAttPosUp;

	/// <summary>
	/// Counts dragon swords spawned in the current run. It is reset only when a run completes.
	/// </summary>
	private int curSwordsNum;
	private bool startDragonSwords;
	private float lastDragonSwordCreateTime;

	void Update() {
		// When the FSM denies control, nothing in this frame runs, including sword updates and
		// combo latching.
		if (!logicFSM.FsmVariables.GetFsmBool("CanControl").Value) {
			return;
		}
		// A grounded Attack3 press starts the "C" charge unless the FSM is already charging. The
		// cost check is nested last, so the resource is spent only when the event is actually
		// sent.
		if(InputManager.Instance.GetAttack3ButtonDown(controller.thisPlayer) && controller.controller.isGrounded) {
			if (logicFSM.ActiveStateName != "CChargeLv0" 
			    && logicFSM.ActiveStateName != "CChargeLv1"
			    && logicFSM.ActiveStateName != "CChargeLv2"
			    && logicFSM.ActiveStateName != "CChargeLv3"
			    && logicFSM.ActiveStateName != "C") {
				if (!flashCharge) {
					if (ChackCondition(spAttack[20]))
					{
						logicFSM.SendEvent("C");
					}
				}
			}
		}
		// Airborne counterpart of the grounded charge, using the "AirC" states and event.
		if (InputManager.Instance.GetAttack3ButtonDown(controller.thisPlayer) && !controller.controller.isGrounded) {
			if (logicFSM.ActiveStateName != "AirCChargeLv0" 
			    && logicFSM.ActiveStateName != "AirCChargeLv1"
			    && logicFSM.ActiveStateName != "AirCChargeLv2"
			    && logicFSM.ActiveStateName != "AirCChargeLv3"
			    && logicFSM.ActiveStateName != "AirC") {
				if (!flashCharge) {
					if (ChackCondition(spAttack[20]))
					{
						logicFSM.SendEvent("AirC");
					}
				}
			}
		}

		// Down held past -0.9 plus Attack2 in the air, with the special-mode button not held,
		// tries the sword storm. It needs skill 36, at least 200 killing force, a horizontal axis
		// of exactly 0, Normal mode, and at least one heavy or four light swords. With too little
		// force, the indicator shows even when the later conditions would fail.
		if(InputManager.Instance.GetVertical(controller.thisPlayer) < -0.9 && InputManager.Instance.GetAttack2Button(controller.thisPlayer) && !controller.controller.isGrounded) {
			if (logicFSM.ActiveStateName != "AirCChargeLv0" 
			    && logicFSM.ActiveStateName != "AirCChargeLv1"
			    && logicFSM.ActiveStateName != "AirCChargeLv2"
			    && logicFSM.ActiveStateName != "AirCChargeLv3"
			    && logicFSM.ActiveStateName != "AirC"
			    && !InputManager.Instance.GetSpecialModeButton(controller.thisPlayer)) {
				if (SkillManager.Instance.skillData.IsEnable(36))
				{                
					if (DataManager.Instance.player.GetCurKillingforce(CurPlayer.Shang) >= Mathf.Abs(200))
					{
						if(InputManager.Instance.GetHorizontal(controller.thisPlayer) ==0 && swordGroup.mode==ShangSwordGroup.ShangSwordMode.Normal)
						{
							if(swordGroup.numberOfHeavySword>=1 || swordGroup.numberOfLightSword>=4)
							{
								SwordRelease();
								// Returning here skips UpdateSword, the dash check and combo
								// handling for this frame.
								return;
							}
						}
					}
					else {
						GameMain.Instance.UI.battleWindow.ShowKf();
					}
				}				
			}
		}
		UpdateSword();
		if ((swordGroup.mode == ShangSwordGroup.ShangSwordMode.Normal) 
		    && swordGroup.numberOfHeavySword >=1
		    && controller.jump.enabled
		    && controller.jump.jumpdoubleflag
		    && controller.jump.doubleJumpEnabled
		    && Time.time < controller.jump.lastButtonTime + controller.jump.timeout 
		    && SkillManager.Instance.skillData.IsEnable(33))
		{			
			// Clearing the flag stops the dash from firing again on the following frames of the
			// same double jump.
			controller.jump.jumpdoubleflag =false;
			logicFSM.SendEvent("Dash");
		}
			
		
		
		if (logicFSM.ActiveStateName == "Stand" || logicFSM.ActiveStateName == "Run" || logicFSM.ActiveStateName == "RunStop") {			
			// This tests Attack2 held, not pressed, so each frame it holds in these states runs
			// ChackCondition again, and each pass spends the cost.
			if (InputManager.Instance.GetAttack2Button(controller.thisPlayer) && ChackCondition(spAttack[1])) {
				logicFSM.SendEvent("0B");
			}
		}

		// The empty branch leaves the start time alone while an armed hold continues. Any other
		// frame restarts the timer and disarms the hold.
		if (InputManager.Instance.GetAttack2Button(controller.thisPlayer) && Attack2Hold) {
			
		}else {
			Attack2HoldStartTime = Time.time;
			Attack2Hold = false;
		}
		
		// Latches only once per window, and only after the window opened.
		if (!nextAttInput && InputManager.Instance.GetAttackButtonDown(controller.thisPlayer) && startNextAttInput) {
			nextAttInput = true;
		}
		if (!nextAttInputSp && InputManager.Instance.GetAttack2ButtonDown(controller.thisPlayer) && startNextAttInput) {
			nextAttInputSp = true;
		}
		
		// Special follow-ups are checked first. EndNextAttInput clears both latches, so if Attack
		// and Attack2 were both latched, only the special is taken. The window closes even when
		// the cost check fails, so a failed check still uses up the follow-up.
		if (canStartNextAtt && nextSpAttNum != 0 && nextAttInputSp) {
			switch(nextSpAttNum) {
			case 1:
				if (ChackCondition(spAttack[0])) {
					logicFSM.SendEvent("1B");
				}
				break;
			case 2:{
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("2B");
					}
					break;
				}
			case 3: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("3B");
					}
					break;
				}
			case 4: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("Air1A1B");
					}
					break;
				}
			case 5: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("Air1A2B");
					}
					break;
				}
			case 6: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("Air1A3B");
					}
					break;
				}
			case 7: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("1BChargeLv2");
					}
					break;
				}
			case 8: {
					if (ChackCondition(spAttack[0])) {
						logicFSM.SendEvent("1BChargeLv3");
					}
					break;
				}
			case 9: {
					// Case 9 is gated by spAttack[10] and case 10 by spAttack[9], so each case's
					// cost comes from the entry named here, not from its own number.
					if (ChackCondition(spAttack[10])) {
						logicFSM.SendEvent("3A1B");
					}
					break;
				}
			case 10: {
					if (ChackCondition(spAttack[9])) {	
						logicFSM.SendEvent("3A2B");
					}
					break;
				}
			case 11: {
					if (ChackCondition(spAttack[28])) {
						logicFSM.SendEvent("5A1B");
					}
					break;
				}
			}
			EndNextAttInput();
		}
		
		// Cases 1 to 6 are gated by the matching attack entry. Case 9 sends "1A" with no cost
		// check. UpdateDir after a send turns the character toward a firmly held stick.
		if (canStartNextAtt && nextAttNum != 0 && nextAttInput) {
			switch(nextAttNum) {
			case 1:
				if (ChackCondition(attack[1])) {
					logicFSM.SendEvent("2A");
					UpdateDir();
				}
				break;
			case 2: {
					if (ChackCondition(attack[2])) {
						logicFSM.SendEvent("3A");
						UpdateDir();
					}
					break;
				}
			case 3: {
					if (ChackCondition(attack[3])) {
						logicFSM.SendEvent("4A");
						UpdateDir();
					}
					break;
				}
			case 4: {
					if (ChackCondition(attack[4])) {
						logicFSM.SendEvent("Air1A");
						UpdateDir();
					}
					break;
				}
			case 5: {
					if (ChackCondition(attack[5])) {
						logicFSM.SendEvent("Air2A");
						UpdateDir();
					}
					break;
				}
			case 6: {
					if (ChackCondition(attack[6])) {
						logicFSM.SendEvent("Air3A");
						UpdateDir();
					}
					break;
				}
			case 9: {
					logicFSM.SendEvent("1A");
					UpdateDir();
					break;
				}
			}
			EndNextAttInput();
		}
	}

	void UpdateSword() {
		
		// Spawns one dragon sword each time more than intervalTime has passed since the last
		// spawn. Because the timestamp only moves when a sword spawns, the first sword of a run
		// appears on the next frame if the gap has already elapsed. After swordsNum spawns, the
		// run stops and the count resets.
		if (startDragonSwords && Time.time - lastDragonSwordCreateTime > intervalTime) {
			lastDragonSwordCreateTime = Time.time;
			swordGroup.CreateDragonLightSword(RandomSelfPosition(), RandomSelfRotation(), 0.1f);
			curSwordsNum++;
			if (curSwordsNum >= swordsNum) {
				startDragonSwords = false;
				curSwordsNum = 0;
			}
		}
		
		
		if (InputManager.Instance.GetSpecialModeButton(controller.thisPlayer)) {
				// Set on the first held frame only, so at release this holds the time the press
				// began.
				if (!swordMode) {
					swordModeStartTime = Time.time;
				}
				swordMode = true;
			// Pushing up past 0.5 in sword mode refreshes the defense timer every frame and turns
			// Normal swords into a defense formation.
			if (InputManager.Instance.GetVertical(controller.thisPlayer) > 0.5f) {
				swordDefenseStartTime = Time.time;
				if (swordGroup.mode == ShangSwordGroup.ShangSwordMode.Normal)
				{
					SwordToDefense();
				}
			}

		} else {
			swordMode = false;
			// Checked every frame after release, so defense swords resume swordDefenseTime after
			// the last up-frame, as long as light swords remain.
			if (swordGroup.mode == ShangSwordGroup.ShangSwordMode.Defense && swordGroup.numberOfLightSword > 0 && Time.time - swordDefenseStartTime > swordDefenseTime) {
				ResumeDefenseSword();
			}
		}
		if (InputManager.Instance.GetSpecialModeButtonUp(controller.thisPlayer)) {
			// A tap shorter than 0.2 s with no swords out and the cooldown ready starts the
			// cooldown and activates a light sword.
			if (Time.time - swordModeStartTime < 0.2f && swordGroup.mode == ShangSwordGroup.ShangSwordMode.Normal && swordGroup.numberOfLightSword == 0 && swordGroup.numberOfHeavySword ==0 && controller.spLightSwordCD.ready()) {
				controller.spLightSwordCD.cast();
				swordGroup.ActiveNextLightSword();
			}
		}
	}

	/// <summary>
	/// Opens the combo input window. The overload below lets sprite animation events call it.
	/// </summary>
	void StartNextAttInput() {
		startNextAttInput = true;

	}
	
	private void StartNextAttInput(SpriteAnimationEvent evt) {
		startNextAttInput = true;
		
	}
	
	/// <summary>
	/// Closes the window, clears both latches and both armed follow-ups, then reapplies the stick
	/// direction through SetDirection. The event overload below does the same.
	/// </summary>
	void EndNextAttInput() {
		canStartNextAtt = false;
		nextAttNum = 0;
		nextSpAttNum = 0;
		startNextAttInput = false;
		nextAttInput = false;
		nextAttInputSp = false;
		SetDirection();
	}
	
	private void EndNextAttInput(SpriteAnimationEvent evt) {
		canStartNextAtt = false;
		nextAttNum = 0;
		nextSpAttNum = 0;
		startNextAttInput = false;
		nextAttInput = false;
		nextAttInputSp = false;
		SetDirection();
	}

	/// <summary>
	/// Arms a follow-up only while the window is open. Otherwise it clears canStartNextAtt, which
	/// also blocks a pending special follow-up.
	/// </summary>
	void StartNextAtt(int attnum) {
		if (startNextAttInput) {
			canStartNextAtt = true;
			nextAttNum = attnum;
		} else {
			canStartNextAtt = false;
			nextAttNum = 0;
		}
	}

	private void StartNextAtt(SpriteAnimationEvent attnum) {
		if (startNextAttInput) {
			canStartNextAtt = true;
			nextAttNum = attnum.intParameter;
		} else {
			canStartNextAtt = false;
			nextAttNum = 0;
		}
	}
	
	/// <summary>
	/// Turns only when the relevant stick's magnitude is at least 0.5. Single mode reads
	/// Horizontal, and other modes read Horizontal for player 1 and Horizontal2 otherwise. The raw
	/// axis becomes the direction, so a value of -0.8 gives (-0.8, 0, 0).
	/// </summary>
	void UpdateDir(){
		if (GameMain.Instance.gameMode == GameMode.Single) {
			if(Mathf.Abs(InputManager.Instance.Horizontal) < 0.5) {
				return;
			}
		}else{
			if(controller.thisPlayer == ThisPlayer.player1) {
				if(Mathf.Abs(InputManager.Instance.Horizontal) < 0.5) {
					return;
				}
			}else {
				if(Mathf.Abs(InputManager.Instance.Horizontal2) < 0.5) {
					return;
				}
			}
		}

		float horizontal;
		if (GameMain.Instance.gameMode == GameMode.Single) {
			horizontal = InputManager.Instance.Horizontal;
		} else {
			if(controller.thisPlayer == ThisPlayer.player1) {
				horizontal = InputManager.Instance.Horizontal;
			}else {
				horizontal = InputManager.Instance.Horizontal2;
			}
		}

		controller.movement.direction = new Vector3(horizontal ,0 ,0);
	}

	/// <summary>
	/// Same arming rule as StartNextAtt, applied to the special follow-up number.
	/// </summary>
	void StartNextSpAtt(int attnum) {
		if (startNextAttInput) {
			canStartNextAtt = true;
			nextSpAttNum = attnum;
		} else {
			canStartNextAtt = false;
			nextSpAttNum = 0;
		}
	}
	
	private void StartNextSpAtt(SpriteAnimationEvent attnum) {
		if (startNextAttInput) {
			canStartNextAtt = true;
			nextSpAttNum = attnum.intParameter;
		} else {
			canStartNextAtt = false;
			nextSpAttNum = 0;
		}
	}
	
	/// <summary>
	/// Uses a 0.1 deadzone. When control is off the axis is forced to 0, which marks the character
	/// as not moving and keeps its current facing.
	/// </summary>
	private void SetDirection() {
		float h = InputManager.Instance.GetHorizontal(controller.thisPlayer);
		if (!controller.canControl) {
			h = 0;
		}
		
		controller.movement.isMoving = Mathf.Abs (h) > 0.1;
		
		// make sure we are not changing idle direction by scaling being zero
		if (controller.movement.isMoving && controller.canSetDirection){
			controller.movement.direction = new Vector3 (h,0,0);
		}
	}
	
	private void SetDirection(SpriteAnimationEvent evt) {
		float h = InputManager.Instance.GetHorizontal(controller.thisPlayer);
		if (!controller.canControl) {
			h = 0;
		}
		

		controller.movement.isMoving = Mathf.Abs (h) > 0.1;
		
		// make sure we are not changing idle direction by scaling being zero
		if (controller.movement.isMoving && controller.canSetDirection){
			controller.movement.direction = new Vector3 (h,0,0);
		}
	}
	
	
	/// <summary>
	/// Negative indices and empty slots are ignored, but an index past the array's end throws.
	/// Activation is followed by the attack's hit effect.
	/// </summary>
	private void AttackStart(int num) {
		if (num >= 0 && attack[num] != null) {
			GlobalSystemData.SetActive(attack[num], true);
			StartAttackEffect(attack[num]);
		}
	}
	
	private void AttackStart(SpriteAnimationEvent num) {
		if (num.intParameter >= 0 && attack[num.intParameter] != null) {
			GlobalSystemData.SetActive (attack [num.intParameter], true);
			StartAttackEffect(attack[num.intParameter]);
		}
	}
	
	/// <summary>
	/// Only deactivates the hitbox. No effect is played.
	/// </summary>
	private void AttackEnd(int num) {
		if (num >= 0 && attack[num] != null) {
			GlobalSystemData.SetActive (attack [num], false);
		}
	}
	
	private void AttackEnd(SpriteAnimationEvent num) {
		if (num.intParameter >= 0 && attack[num.intParameter] != null) {
			GlobalSystemData.SetActive (attack [num.intParameter], false);
		}
	}
	
	/// <summary>
	/// Same as AttackStart, but for the spAttack array.
	/// </summary>
	private void SpAttackStart(int num) {
		if (num >= 0 && spAttack[num] != null) {
			GlobalSystemData.SetActive (spAttack [num], true);
			StartAttackEffect(spAttack[num]);
		}
	}
	
	private void SpAttackStart(SpriteAnimationEvent num) {
		if (num.intParameter >= 0 && spAttack[num.intParameter] != null) {
			GlobalSystemData.SetActive (spAttack [num.intParameter], true);
			StartAttackEffect(spAttack[num.intParameter]);
		}
	}
	
	private void SpAttackEnd(int num) {
		if (num >= 0 && spAttack[num] != null) {
			GlobalSystemData.SetActive (spAttack [num], false);
		}
	}
	
	private void SpAttackEnd(SpriteAnimationEvent num) {
		if (num.intParameter >= 0 && spAttack[num.intParameter] != null) {
			GlobalSystemData.SetActive (spAttack [num.intParameter], false);
		}
	}

	/// <summary>
	/// Arms the hold. The start time is restamped only when this runs on the same frame as the
	/// press; otherwise Update's last reset stands.
	/// </summary>
	public void Attack2StartHold() {
		Attack2Hold = true;
		if (InputManager.Instance.GetAttack2ButtonDown(controller.thisPlayer)) {
			Attack2HoldStartTime = Time.time;
		}
	}	

	/// <summary>
	/// Spawns the prefab 0.1 z-units behind the player when the string parameter is "back", and 0.1
	/// in front otherwise. The rotation's y component is set to 0 or 180 depending on facing. Every
	/// AttackProperty in the copy is tied to the player as its father, and in Fight mode each is
	/// retagged.
	/// </summary>
	private void InitGameObject(SpriteAnimationEvent num) {
		Vector3 ppos = player.transform.position;
		if (num.stringParameter == "back") {
			ppos.z += 0.1f;
		} else {
			ppos.z -= 0.1f;
		}
		Quaternion pquater = player.transform.rotation;
		if (player.GetComponent<PlatformerController>().movement.direction.x > 0) {
			pquater.y = 0;
		} else {
			pquater.y = 180;
		}
		GameObject go = (GameObject)Instantiate(initGameObject[num.intParameter], ppos, pquater);
		AttackProperty[] attributes = go.GetComponentsInChildren<AttackProperty>();
		foreach (AttackProperty attribute in attributes) {
			attribute.father = player;
			if(GameMain.Instance.gameMode == GameMode.Fight) {
				attribute.tag = "playerattack2";
			}
		}
	}

	/// <summary>
	/// Turns off every hitbox in both arrays. The event overload below does the same for animation
	/// events.
	/// </summary>
	public void DisableAllAttackBox() {
		foreach(GameObject att in attack) {
			GlobalSystemData.SetActive(att,false);
		}
		foreach(GameObject att in spAttack) {
			GlobalSystemData.SetActive(att,false);
		}
	}
	
	public void DisableAllAttackBox(SpriteAnimationEvent evt) {
		foreach(GameObject att in attack) {
			GlobalSystemData.SetActive(att,false);
		}
		foreach(GameObject att in spAttack) {
			GlobalSystemData.SetActive(att,false);
		}
	}

	/// <summary>
	/// Values 1 to 3 behave identically: the sprite is re-enabled, reset to the local origin, and
	/// played. Any other value does nothing.
	/// </summary>
	public void PlayDouPeng1(int num) {
		exSpriteAnimation anim = DoupengPs1.GetComponent<exSpriteAnimation>();
		exSprite sprite = DoupengPs1.GetComponent<exSprite>();
		switch (num)
		{
		case 1:
			sprite.enabled = true;
			DoupengPs1.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng1");
			break;
		case 2:
			sprite.enabled = true;
			DoupengPs1.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng1");
			break;
		case 3:
			sprite.enabled = true;
			DoupengPs1.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng1");
			break;
		default:
			break;
		}
	}

	public void PlayDouPeng2(int num) {
		exSpriteAnimation anim = DoupengPs2.GetComponent<exSpriteAnimation>();
		exSprite sprite = DoupengPs2.GetComponent<exSprite>();
		switch (num)
		{
		case 1:
			sprite.enabled = true;
			DoupengPs2.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng2");
			break;
		case 2:
			sprite.enabled = true;
			DoupengPs2.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng2");
			break;
		case 3:
			sprite.enabled = true;
			DoupengPs2.transform.localPosition = new Vector3(0f, 0f, 0f);
			anim.Play("Anim_hun_doupeng2");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// The z offset is -0.1 when facing right and 0.1 otherwise. Each of the seven cases places the
	/// charge effect at its own local offset. Other values do nothing.
	/// </summary>
	public void PlayXuli(int num) {
		exSpriteAnimation anim = Xuli.GetComponent<exSpriteAnimation>();
		exSprite sprite = Xuli.GetComponent<exSprite>();
		float f;
		if (controller.movement.direction.x > 0f) {
			f = -0.1f;
		} else 	{
			f = 0.1f;
		}
		switch (num)
		{
		case 1:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(0f, 0f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 2:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(0f, -0.2581685f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 3:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(-0.2183863f, 0.5939195f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 4:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(-1.294166f, 0.791764f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 5:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(1.931118f, -1.429355f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 6:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(0.3426452f, 0.7077906f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		case 7:
			sprite.enabled = true;
			Xuli.transform.localPosition = new Vector3(1.444633f, -0.2817495f, f);
			anim.Play("Anim_hun_spattack1xuli");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Levels 1 to 3 switch on emitters cumulatively, 4 and 5 spawn one-off prefabs at the player,
	/// and 0 switches off all three emitter groups. Other values are ignored.
	/// </summary>
	public void PlayXuliPs(int num) {
		switch (num)
		{
		case 1:
			XuliPs[0].GetComponent<ParticleEmitter>().emit = true;
			break;
		case 2:
			XuliPs[0].GetComponent<ParticleEmitter>().emit = true;
			XuliPs[1].GetComponent<ParticleEmitter>().emit = true;
			break;
		case 3:
			XuliPs[0].GetComponent<ParticleEmitter>().emit = true;
			XuliPs[1].GetComponent<ParticleEmitter>().emit = true;
			foreach (ParticleEmitter emitter in XuliPs[2].GetComponents<ParticleEmitter>())
			{
				emitter.emit = true;
			}
			break;
		case 4:
			Instantiate(XuliPs[3], player.transform.position, default(Quaternion));
			break;
		case 5:
			Instantiate(XuliPs[4], player.transform.position, default(Quaternion));
			break;
		case 0:
			XuliPs[0].GetComponent<ParticleEmitter>().emit = false;
			XuliPs[1].GetComponent<ParticleEmitter>().emit = false;
			foreach (ParticleEmitter emitter in XuliPs[2].GetComponents<ParticleEmitter>())
			{
				emitter.emit = false;
			}
			break;
		}
	}

	public void AirAttackDown() {
		if (!controller.controller.isGrounded)
		{
			anim.Play("Anim_hun_spairattackdown", 3);
		}
	}

	/// <summary>
	/// Sends the event only while grounded. Otherwise the call is dropped, not queued.
	/// </summary>
	public void IfGroundSendEvent(string stateName) {
		if (controller.controller.isGrounded) {
			logicFSM.SendEvent(stateName);
		}
	}

	/// <summary>
	/// The value is stored in the FSM's "SetGravity" variable for the state machine to read.
	/// </summary>
	public void SetGravity(float gravity) {
		logicFSM.FsmVariables.GetFsmFloat("SetGravity").Value = gravity;
	}

	public void ChangeFsmState(string stateName) {
		logicFSM.SendEvent(stateName);
	}

	/// <summary>
	/// Needs an AudioSource on this object. The index must lie within soundSE.
	/// </summary>
	public void PlaySoundSE(int num) {
		GetComponent<AudioSource>().PlayOneShot(soundSE[num]);
	}

	public void PlaySoundSE(SpriteAnimationEvent num) {
		GetComponent<AudioSource>().PlayOneShot(soundSE[num.intParameter]);
	}

	/// <summary>
	/// Splits the code into hundreds (group) and remainder (clip). For example, 102 gives group 1,
	/// index 2, and plays "hunspecial3b" on psAnimation[1]. Combinations not listed, or a null
	/// entry, do nothing.
	/// </summary>
	public void PlayPsAnimation(int num)	{
		int group = num / 100;
		int index = num - group * 100;
		switch (group)
		{
		case 0:
			switch (index)
			{
			case 0:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial1");
				}
				break;
			case 1:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial2");
				}
				break;
			case 2:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunairspecial1a");
				}
				break;
			case 3:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunairspecial1b");
				}
				break;
			case 4:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunairspecial1c");
				}
				break;
			case 5:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial4a");
				}
				break;
			case 6:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial4b");
				}
				break;
			case 7:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial5");
				}
				break;
			}
			break;
		case 1:
			switch (index)
			{
			case 0:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunairspecial2");
				}
				break;
			case 1:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial3a");
				}
				break;
			case 2:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecial3b");
				}
				break;
			}
			break;
		case 2:
		{
			if (index == 0 && psAnimation[group] != null)
			{
				PlayProAttack(group, "hunspecial4b_mirror");
			}
			break;
		}
		case 3:
			switch (index)
			{
			case 0:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecialbig");
				}
				break;
			case 1:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecialbig_air1");
				}
				break;
			case 2:
				if (psAnimation[group] != null)
				{
					PlayProAttack(group, "hunspecialbig_air2");
				}
				break;
			}
			break;
		}
	}

	private void PlayProAttack(int num, string animName) {
		psAnimation[num].GetComponent<Animation>().Play(animName);
	}

	/// <summary>
	/// Always plays the common effect first. A particle prefab follows only when PsEffect is
	/// non-empty and the skill level does not exceed its length. Skill 0 and demo builds use the
	/// first entry; otherwise entry level-1 is used, so level 2 picks PsEffect[1]. The prefab
	/// spawns 0.1 z-units in front of the parent's position, facing the movement direction.
	/// </summary>
	public void StartAttackEffect(GameObject attackPreperty) {
		AttackProperty attackProperty = attackPreperty.GetComponent<AttackProperty>();	
		PlayMakerFSM mainCameraFsm = Camera.mainCamera.GetComponent<PlayMakerFSM>();
		//read effect from attackPre
		EffectManager.Instance.CommonAttackEffect(attackProperty);		
		if(attackProperty.attackEffect.PsEffect.Length>0 && ( SkillManager.Instance.GetSkillInfo(attackProperty.skillID).skillLevel <= attackProperty.attackEffect.PsEffect.Length)) {
			GameObject effectPs;
			if(attackProperty.skillID == 0) {
				effectPs = attackProperty.attackEffect.PsEffect[0];
			}else {
				if(GlobalSystemData.IsDemo()) {
					effectPs = attackProperty.attackEffect.PsEffect[0];
				}else {
					effectPs = attackProperty.attackEffect.PsEffect[(int)(SkillManager.Instance.GetSkillInfo(attackProperty.skillID).skillLevel-1)];
				}
			}													
			if(effectPs !=null ) {
				Instantiate(effectPs,new Vector3(transform.parent.transform.position.x,transform.parent.transform.position.y,transform.parent.transform.position.z-0.1f), player.GetComponent<PlatformerController>().movement.direction.x > 0 ? new Quaternion(0,0,0,0) : new Quaternion(0,180,0,0));
			}
		}
	}

	//attack with given skillid && level>0  ->checkcondintion
	public bool ChackCondition(GameObject attackPreperty) {

		// Takes AttackProperty from the object or its children and rejects non-whitelisted or
		// disabled skills. If force is below |sp_use| it shows the indicator and fails; otherwise
		// it deducts sp_use and passes. With force 150 and sp_use 100, it passes and leaves 50. A
		// true result means the cost is already paid, so callers must follow through.
		AttackProperty attackProperty = attackPreperty.GetComponent<AttackProperty>();
		if(attackProperty == null)
			attackProperty = attackPreperty.GetComponentInChildren<AttackProperty>();
		if (!GlobalSystemData.IsWhiteListSkill(attackProperty.skillID)) {
			return false;
		}
		if(!SkillManager.Instance.skillData.IsEnable(attackProperty.skillID)) {
			return false;
		}
		if (DataManager.Instance.player.GetCurKillingforce(CurPlayer.Shang) < Mathf.Abs(attackProperty.sp_use)) {
			GameMain.Instance.UI.battleWindow.ShowKf ();
			return false;
		}
		DataManager.Instance.player.ChangeKillingforce(-attackProperty.sp_use , CurPlayer.Shang);
		return true;
	}
	


	public void God(bool isgod) {
		shangstatus.GetComponent<ShangStatus>().isGod = isgod;
	}
	
	/// <summary>
	/// An integer parameter of 0 turns invulnerability off, and any other value turns it on.
	/// </summary>
	public void God(SpriteAnimationEvent evt) {
		if (evt.intParameter == 0) {
			shangstatus.GetComponent<ShangStatus>().isGod = false;;
		} else {
			shangstatus.GetComponent<ShangStatus>().isGod = true;
		}
	}

	/// <summary>
	/// Reports a miss to the FSM, then clears the flag for the next check.
	/// </summary>
	public void IfNotHit() {
		if (!isHit) {
			logicFSM.SendEvent("LianwuMiss");
		} 
		isHit = false;
	}
	
	public void TestIfHit() {
		isHit = false;
	}

	public void FlashChargeStart() {
		flashCharge = true;
	}

	public void FlashChargeEnd() {
		flashCharge = false;
	}
	
	public void IsInSpAttack(bool isInSpAttack) {
		this.isInSpAttack = isInSpAttack;
	}
	
	public void ChargeLevelUp() {
		chargeLv++;
		if (chargeLv > 3) {
			chargeLv = 3;
		}
	}
	
	/// <summary>
	/// Caps at 1 even when coming from a ground charge, so a chargeLv of 3 becomes 1.
	/// </summary>
	public void AirChargeLevelUp() {
		chargeLv++;
		if (chargeLv > 1) {
			chargeLv = 1;
		}
	}

	public void CreatSwordGroup() {
		// The sword group is read from the FSM's "SwordGroup" GameObject variable.
		swordGroup = logicFSM.FsmVariables.GetFsmGameObject("SwordGroup").Value.GetComponent<ShangSwordGroup>();
	}

	/// <summary>
	/// In sword mode, heavy swords are converted to light if any exist; otherwise the next light
	/// sword is activated. Outside sword mode, the attack anchor follows the stick relative to
	/// facing: pushing the way the character faces uses the front anchor, pushing away uses the
	/// back, and neutral uses the front.
	/// </summary>
	public void LightSword() {
		if (swordMode) {
			if (swordGroup.numberOfHeavySword>0) {
				swordGroup.ChangeHeavyToLight();
				return;
			}
			swordGroup.ActiveNextLightSword();
			return;
		}
		if (InputManager.Instance.GetHorizontal(controller.thisPlayer) > 0.5) {
			if (player.GetComponent<PlatformerController>().movement.direction.x > 0) {
				swordGroup.LightSwordAttack(SwordAttPosFront, 0.2f, 0f);
				return;
			}
			swordGroup.LightSwordAttack(SwordAttPosBack, 0.2f, 0f);
			return;
		}
		if (InputManager.Instance.GetHorizontal(controller.thisPlayer) < -0.5) {
			if (player.GetComponent<PlatformerController>().movement.direction.x > 0) {
				swordGroup.LightSwordAttack(SwordAttPosBack, 0.2f, 0f);
				return;
			}
			swordGroup.LightSwordAttack(SwordAttPosFront, 0.2f, 0f);
			return;
		}
		swordGroup.LightSwordAttack(SwordAttPosFront, 0.2f, 0f);
	}

	/// <summary>
	/// Ignored while sword mode is held.
	/// </summary>
	public void SwordAttUp() {
		if (!swordMode) {
			swordGroup.LightSwordToAirAttack(SwordAttPosUp, 0.2f, 0f);
		}
	}

	public void SwordAttDown() {
		if (!swordMode) {
			swordGroup.LightSwordToGroundAttack(SwordAttPosFront, 0.2f, 0f);
		}
	}

	/// <summary>
	/// In sword mode this needs skill 30, then converts light swords to heavy or activates the next
	/// heavy sword. Outside sword mode it throws swords along the stick; if the horizontal axis is
	/// within 0.1, the facing x is used, so up while facing left gives (-1, 1).
	/// </summary>
	public void HaveySword() {
		if (swordMode) {
			if(!SkillManager.Instance.skillData.IsEnable(30))
				return;
			if (swordGroup.numberOfLightSword >0) {
				swordGroup.ChangeLightToHeavy();
				return;
			} else {
				swordGroup.ActiveNextHeavySword();
			}
		} else {
			Vector3 fireDirection = new Vector3(InputManager.Instance.GetHorizontal(controller.thisPlayer),InputManager.Instance.GetVertical(controller.thisPlayer));
			if (Mathf.Abs(fireDirection.x) <= 0.1f) {
				fireDirection.x = controller.movement.direction.x;
			}
			swordGroup.SwordFlyToDirection(fireDirection, 0.2f);
		}
	}

	public void DisableAllSword() {
		swordGroup.DeactiveAllHeavySword();
		swordGroup.DeactiveAllLightSword();
	}

	public void SwordToDefense() {
		swordGroup.SwordToDefense();
	}

	public void ResumeDefenseSword() {
		swordGroup.ResumeDefenseSword();
	}

	public void JumpSword() {

	}

	public void JumpDash() {
		swordGroup.DeactiveLastHeavySword();
	}

	/// <summary>
	/// Deducts 200 without a balance check, relying on Update's guard. The FSM bool is cleared
	/// before the event is sent.
	/// </summary>
	public void SwordRelease() {
		DataManager.Instance.player.ChangeKillingforce(-200 , CurPlayer.Shang);
		logicFSM.FsmVariables.GetFsmBool("SwordRelease").Value = false;
		logicFSM.SendEvent("SwordRelease");
		swordGroup.SwordStorm();
	}
	
	/// <summary>
	/// The count is not reset here, so calling this mid-run continues the existing count.
	/// </summary>
	public void DragonSwords() {
		startDragonSwords = true;
	}
	
	Vector3 RandomSelfPosition() {
		Vector3 pos = player.transform.position;
		// The integer Random.Range excludes 300, so each offset lies between -3.00 and 2.99 in
		// 0.01 steps.
		pos.x += Random.Range(-300, 300)*0.01f;
		pos.y += Random.Range(-300, 300)*0.01f;
		return pos;
	}
	
	Quaternion RandomSelfRotation() {
		Quaternion result = new Quaternion();
		// The z angle lies between 0 and 359.9 degrees in 0.1 steps.
		result.eulerAngles = new Vector3(0,0,Random.Range(0, 3600)*0.1f);
		return result;
	}
	public GameObject changeOutDust;
	/// <summary>
	/// Stops movement through EM2DMoveHandler, then spawns the dust. The y values here are the
	/// reverse of those used by InitGameObject.
	/// </summary>
	public void ChangeOutDust () {
		GetComponent<EM2DMoveHandler>().EnableMove(false);
		Vector3 pos = player.transform.position;
		Quaternion pquater = player.transform.rotation;
		if (player.GetComponent<PlatformerController>().movement.direction.x > 0) {
			pquater.y = 180;
		} else {
			pquater.y = 0;
		}
		Instantiate(changeOutDust, pos, pquater);
	}

	public void ChackTianjian() {		
		// Success spends the spAttack[14] cost and sends "NextLevel"; otherwise "Next" is sent.
		if (ChackCondition(spAttack[14]))
		{
			logicFSM.SendEvent("NextLevel");
		}
		else
		{
			logicFSM.SendEvent("Next");
		}
	}
}
