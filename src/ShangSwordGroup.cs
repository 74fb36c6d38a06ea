/*
 * Manages a character's set of orbiting light and heavy swords, drives their visuals through
 * PlayMaker FSM events, and spawns separate pooled copies whenever they attack. Idle swords are
 * held in ActivedLightSwordList and ActivedHeavySwordList, with numberOfLightSword and
 * numberOfHeavySword refreshed as their counts after every add or remove. Most actions test the
 * light branch first, so heavy swords act only when no light sword is held. Attack methods request
 * one copy per idle sword, configure its ShangSword component and FSM variables, and then remove
 * the idle swords unless IsConsumeSword says otherwise. SwordToDefense switches to Defense mode,
 * which makes most other sword actions return early until ResumeDefenseSword restores Normal; a
 * hit taken early in defense can open a slowed-time QTE that LateUpdate polls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShangSwordGroup : MonoBehaviour
{
	/// <summary>
	/// Both pools are fetched by name in Start. When a pool is null, RequestLightSword(GameObject)
	/// and RequestHeavySword fall back to plain instantiation of the source sword.
	/// </summary>
	private GameObjectPool lightSwordPool;
	private GameObjectPool heavySwordPool;

	/// <summary>
	/// Only Defense and Normal are assigned in this class: SwordToDefense sets Defense, and
	/// ResumeDefenseSword sets Normal.
	/// </summary>
	public enum ShangSwordMode
	{
		Defense,
		Normal,
		Counter
	}

	/// <summary>
	/// Probability in [0,1] that each extra creation attempt after the first succeeds in
	/// ActiveNextLightSword. It is compared against Random.Range(0f, 1f), so 1 always creates the
	/// extra swords and 0 almost never does.
	/// </summary>
	public float NEXT_SWORD_CHANCE;

	/// <summary>
	/// This flag and NOT_CONSUME_CHANCE are read only by IsConsumeSword, and they take effect only
	/// while the combo EX state is active.
	/// </summary>
	public bool doNotConsumeSword = false;
	public float NOT_CONSUME_CHANCE;
	/// <summary>
	/// When true, DefenseSwordAttacked still runs the counter check and the break roll, but then
	/// returns before removing any defense sword, so hits never wear the defense down.
	/// </summary>
	[System.NonSerialized]
	public bool ultraDefense = false;
	/// <summary>
	/// Cap on ActivedLightSwordList and the modulus for lastCreatedLightSwordIndex. With the value
	/// 4, only the first four of the six lightSwords slots can be reached by CreateLightSword.
	/// </summary>
	public int MAX_LIGHT_SWORDS = 4;
	public int MAX_HEAVY_SWORDS = 1;
	/// <summary>
	/// Number of ActiveNextLightSword calls made by ChangeHeavyToLight. Each call may itself create
	/// up to NUMBER_OF_SWORDS_EVERYTIME swords.
	/// </summary>
	public int HEAVY_TO_LIGHT = 2;
	public int LIGHT_TO_HEAVY = 1;
	/// <summary>
	/// Cached counts that mirror the list counts. Most branches test these fields rather than the
	/// lists, so every change to a list must be followed by a refresh.
	/// </summary>
	public int numberOfLightSword;
	public int numberOfHeavySword;
	public float SWORDS_STORM_RADIUS = 1.5f;
	/// <summary>
	/// Window, in seconds of defenseTimer after entering defense, during which an incoming hit may
	/// start the counter QTE.
	/// </summary>
	public float SWORDS_COUNTER_TIME = 0.5f;
	/// <summary>
	/// A hit breaks a defense sword only when the random roll is at or below this value. Because
	/// the roll never exceeds 1, a value of 1.0 makes every hit break a sword.
	/// </summary>
	public float BREAK_CHANCE = 1.0f;
	/// <summary>
	/// Number of creation attempts per ActiveNextLightSword call. Only the first attempt is
	/// guaranteed to create a sword.
	/// </summary>
	public int NUMBER_OF_SWORDS_EVERYTIME = 1;
	/// <summary>
	/// Light defense ends after MAX_DEFENSE_TIME seconds. Heavy defense lasts
	/// MAX_DEFENSE_TIME_HEAVY multiplied by the heavy count, so 1f with two heavy swords gives 2
	/// seconds.
	/// </summary>
	public float MAX_DEFENSE_TIME = 3.0f;
	public float MAX_DEFENSE_TIME_HEAVY = 1f;
	/// <summary>
	/// Grows only while in Defense mode. UpdateDefense resets it to 0 in every other mode, and
	/// ResumeDefenseSword also resets it.
	/// </summary>
	[System.NonSerialized]
	public float defenseTimer = 0;
	/// <summary>
	/// Set by SwordStorm from the number of swords held. When that count matches no case, the
	/// previous value (initially 9) is reused.
	/// </summary>
	[System.NonSerialized]
	public int numberOfSwordStorm = 9;
	/// <summary>
	/// Slot in lightSwords that the next below-cap CreateLightSword appends. It advances on every
	/// call, including calls that only recycle the oldest sword.
	/// </summary>
	[System.NonSerialized]
	public int lastCreatedLightSwordIndex = 0;//use to create next sword index
	[System.NonSerialized]
	public int lastCreatedHeavySwordIndex = 0;
	/// <summary>
	/// Ordered queue of idle swords. Index 0 is the oldest entry: it is removed by the Deactive
	/// methods, launched by SwordFlyToTarget, and recycled to the end by CreateLightSword when the
	/// queue is full.
	/// </summary>
	[System.NonSerialized]
	public List<GameObject> ActivedLightSwordList = new List<GameObject>();//use to decide which Active sword will be use next
	[System.NonSerialized]
	public List<GameObject> ActivedHeavySwordList = new List<GameObject>();
	/// <summary>
	/// Scene swords whose transforms give pooled copies their start pose. A sword's slot here also
	/// selects its matching entry in normalAttack, toAirAttack and toGroundAttack.
	/// </summary>
	public GameObject[] lightSwords = new GameObject[6];
	public GameObject[] heavySwords = new GameObject[2];
	
	public GameObject defenseEffact; 
	public Vector3 defenseEffactOffset = Vector3.zero;
	public GameObject heavyDefenseEffact;
	public Vector3 heavyDefenseEffactOffset = Vector3.zero;
	public GameObject defenseAttackedEffact; 
	/// <summary>
	/// Incremented on each hit that breaks a defense sword. It is reset on entering defense and in
	/// ResumeDefenseSword.
	/// </summary>
	private int hitsCounter;
	/// <summary>
	/// Objects currently blocking during defense. Light defense adds one pooled copy per idle
	/// sword; heavy defense adds one object taken from the heavyDefenseEffact FSM. Defense ends
	/// when this list empties.
	/// </summary>
	public List<GameObject> defenseList = new List<GameObject>();
	public GameObject heavyNormalAttack;
	public GameObject heavyToAirAttack;
	public GameObject heavyToGroundAttack;
	/// <summary>
	/// Marker objects whose local positions become attack offsets in LightSwordAttack, with x
	/// mirrored by the player's facing direction.
	/// </summary>
	public GameObject[] normalAttack = new GameObject[6];
	public GameObject[] toAirAttack = new GameObject[6];
	public GameObject[] toGroundAttack = new GameObject[6];
	/// <summary>
	/// cInput action checked during the QTE, and the key used to look up the QTE button sprite.
	/// </summary>
	public string buttonName1;
	private float counterTimer;
	public GameObject shangSwordCounter;
	private AttackProperty counterAttackTarget;

	
	public float radius = 1.0f;
	public float swordStormTimeSpan = 0.1f;
	public int swordStormInterval = 10;
	public int swordStormRange = 30;
	public ShangSwordMode mode = ShangSwordMode.Normal;

	/// <summary>
	/// QTEWaitTime is both the QTE window length in seconds and the duration passed to
	/// StartTimeScale. QTETimeScale is the scale applied during that window.
	/// </summary>
	public float QTEWaitTime = 0.2f;
	public float QTETimeScale = 0.3f;
	/// <summary>
	/// effectTimeScale is saved here when the QTE starts and written back in ExitShangSwordCounter.
	/// </summary>
	private float tempScale = 1f;
	GameState tempState = GameState.Play;
	/// <summary>
	/// True while the QTE window is open. It gates UpdateCounter in LateUpdate and stops a second
	/// counter from starting.
	/// </summary>
	bool isCounter = false;

	private GameObject QTEButton;
	private string buttonPic1;
	private bool buttonDown1;



	/// <summary>
	/// Shows radius as a red wire sphere around the object in the editor.
	/// </summary>
	void OnDrawGizmos()
	{
		Color c = new Color(1f,0f,0f,1f);
		Vector3 p = this.transform.position;
		Gizmos.color = c;
		Gizmos.DrawWireSphere(p,this.radius);
	}


	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		lightSwordPool = ResourceManager.Instance.GetPool("ShangLightSword");
		heavySwordPool = ResourceManager.Instance.GetPool("ShangHeavySword");
		if(GameMain.Instance.UI != null)
		{
			// The QTE button is only looked up and styled when the UI exists.
			QTEButton = GameObject.Find("QTEWindow2").GetComponent<QTEButtonWindow>().singleButton;
		}
		// The sprite is looked up even when QTEButton was not found, but it is only applied when
		// the button exists.
		buttonPic1 = GlobalSystemData.GetButtonPic(buttonName1);
		if(QTEButton != null)
		{
			QTEButton.GetComponent<QTEButton>().buttonOnePic.GetComponent<UISprite>().spriteName = buttonPic1;
		}

	}
	
	// Update is called once per frame
	void Update()
	{
		UpdateDefense();
	}
	void LateUpdate()
	{
		if(isCounter)
		{
		UpdateCounter();
		}
	}
	/// <summary>
	/// Light defense is checked before heavy defense. A timeout calls ResumeDefenseSword, which
	/// sets mode to Normal, so on the next frame the else branch keeps the timer at 0. The effect
	/// is still repositioned on the frame the timeout fires.
	/// </summary>
	void UpdateDefense()
	{
		if(mode == ShangSwordMode.Defense)
		{
			defenseTimer += Time.deltaTime;
			if(numberOfLightSword > 0)
			{
				if(defenseTimer >= MAX_DEFENSE_TIME)
				{
					ResumeDefenseSword();
				}
				defenseEffact.transform.position = DataManager.Instance.player.GetShang().transform.position + defenseEffactOffset;
			}
			else if(numberOfHeavySword > 0)
			{
				if(defenseTimer >= MAX_DEFENSE_TIME_HEAVY *numberOfHeavySword)
				{
					ResumeDefenseSword();
				}
				heavyDefenseEffact.transform.position = DataManager.Instance.player.GetShang().transform.position + heavyDefenseEffactOffset;
			}
			else
			{
				Debug.LogError("You don't have any sword");
			}
		}
		else
		{
			defenseTimer = 0;
		}
	}
	#region Counter
	/// <summary>
	/// Saves the current effect scale and game state, slows time for QTEWaitTime, and shows the
	/// button. LateUpdate then polls UpdateCounter until the window closes.
	/// </summary>
	void StartShangSwordCounter(AttackProperty ap)
	{
		counterAttackTarget = ap;

			tempScale = GameMain.Instance.effectTimeScale; 
			tempState = GameMain.Instance.gameState;
			EffectManager.Instance.StartTimeScale(QTEWaitTime,QTETimeScale);

		counterTimer = 0;
		GlobalSystemData.SetActiveRecursively(QTEButton,true);
		isCounter = true;
	}
	
	/// <summary>
	/// Any key press ends the slow motion, but only buttonName1 fires the counter. Any other key
	/// leaves the window open until counterTimer passes QTEWaitTime. A successful press exits first
	/// and zeroes the timer, so the timeout check below does not exit a second time.
	/// </summary>
	void UpdateCounter()
	{
		counterTimer += Time.deltaTime;
		if(Input.anyKeyDown)
		{
			buttonDown1 = cInput.GetKeyDown(buttonName1);	
			EffectManager.Instance.EndTimeScale();
			
			if(buttonDown1)
			{
				ShangSwordCounter();
				ExitShangSwordCounter();
			}
		}
		
		if(counterTimer > QTEWaitTime)
		{
			ExitShangSwordCounter();
		}
	}
	
	/// <summary>
	/// The combo entry depends on which sword type is held. The counter object is instantiated
	/// directly rather than taken from a pool, at the attacker's father position.
	/// </summary>
	private void ShangSwordCounter()
	{ 
		//Combo
		if(numberOfLightSword > 0)
		{ LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyCounter);}
		if(numberOfLightSword <= 0 && numberOfHeavySword > 0)
		{ LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyCounterH);}
		//Combo

		if(counterAttackTarget.father != null)
		{
		GameObject obj = CreateSword(shangSwordCounter, counterAttackTarget.father.transform.position,Quaternion.identity);
		// Every AttackProperty under the spawned counter is reassigned to the player. Its tag is
		// chosen by game mode, with Fight mode using the playerattack2 tag.
		foreach(AttackProperty ap in obj.GetComponentsInChildren<AttackProperty>())
			{
				ap.father = DataManager.Instance.player.GetShang();
				if(GameMain.Instance.gameMode == GameMode.Fight)
				{
					ap.tag = "playerattack2";
				}
				else 
				{
					ap.tag = "playerattack";
				}
			}
		}
	}
	
	/// <summary>
	/// Restores the saved effectTimeScale, hides the QTE button, and clears isCounter so that
	/// LateUpdate stops polling.
	/// </summary>
	private void ExitShangSwordCounter()
	{
		counterAttackTarget = null;
		GameMain.Instance.effectTimeScale = tempScale;
		counterTimer = 0;
		GlobalSystemData.SetActiveRecursively(QTEButton,false);
		isCounter = false;
	}
	#endregion Counter
	#region CreateSword
	/// <summary>
	/// Below the cap, appends the sword at lastCreatedLightSwordIndex and shows it. At the cap, it
	/// moves the oldest sword to the end and sends Reappear, leaving the count unchanged; with a
	/// cap of 4, [s0,s1,s2,s3] becomes [s1,s2,s3,s0].
	/// </summary>
	public void CreateLightSword()
	{
		if(ActivedLightSwordList.Count < MAX_LIGHT_SWORDS)
		{
			ActivedLightSwordList.Add(lightSwords[lastCreatedLightSwordIndex]);
			ActivedLightSwordList[ActivedLightSwordList.Count-1].GetComponent<PlayMakerFSM>().SendEvent("Show");
			numberOfLightSword = ActivedLightSwordList.Count;
		}
		else
		{
			ActivedLightSwordList.Add(ActivedLightSwordList[0]);
			ActivedLightSwordList.RemoveAt(0);
			ActivedLightSwordList[ActivedLightSwordList.Count-1].GetComponent<PlayMakerFSM>().SendEvent("Reappear");
		}
		
		// Wraps by MAX_LIGHT_SWORDS, so with the value 4 the index cycles 0,1,2,3,0.
		lastCreatedLightSwordIndex = (lastCreatedLightSwordIndex + 1)%MAX_LIGHT_SWORDS;
	}
	
	/// <summary>
	/// The combo entry is recorded once per call, even if the queue only rotates. With
	/// NUMBER_OF_SWORDS_EVERYTIME 3 and NEXT_SWORD_CHANCE 0.5, each call makes one guaranteed
	/// CreateLightSword call and two more that each happen about half the time.
	/// </summary>
	public void ActiveNextLightSword()
	{  //Combo
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		   LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergySword);
		for(int i = 0; i < NUMBER_OF_SWORDS_EVERYTIME; i++)
		{
			if(i >= 1) //because at least one sword
			{
				float randomNumber = Random.Range(0f, 1f);//random between [0,1.0]
				if(NEXT_SWORD_CHANCE < randomNumber) //always create first sword
				{
					continue;
				}
			}
			CreateLightSword();
		}
	}

	/// <summary>
	/// Removes the oldest entry, at index 0, hides it, and refreshes the count. With no swords held
	/// it does nothing.
	/// </summary>
	public void DeactiveLastLightSword()
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfLightSword != 0)
		{
			ActivedLightSwordList[0].GetComponent<PlayMakerFSM>().SendEvent("Hide");
			ActivedLightSwordList.RemoveAt(0);
			numberOfLightSword = ActivedLightSwordList.Count;
		}
		else return;
	}

	/// <summary>
	/// Repeats the single removal n times. Iterations past the last held sword do nothing because
	/// each inner call checks the count again.
	/// </summary>
	public void DeactiveLightSword(int n = 1)
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfLightSword != 0)
		{
			for(int i = 0 ; i < n ;i++)
			{
				DeactiveLastLightSword();
			}
		}
		else return;
	}

	//call the DeactiveLastLightSword() numberOfLightSword times.
	//because of if we call the DeactiveLastLightSword() 10 time where the numberOfLightSword== 4 will be a problem.
	public void DeactiveAllLightSword()
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfLightSword != 0)
		{
			// The count is copied because each removal inside DeactiveLightSword lowers
			// numberOfLightSword.
			int tempNumberOfLightSword = numberOfLightSword;
			DeactiveLightSword(tempNumberOfLightSword);
		}
		else return;
	}
	///////heavy sword
	public void ActiveNextHeavySword()
	{
		// The mode check comes before the combo entry, but the light-sword check comes after it.
		// As a result, the combo is recorded even when held light swords block creation.
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		//Combo
		LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergySwordH);

		// Heavy swords are never created while any light sword is held. ChangeLightToHeavy clears
		// the light swords first so that this check passes.
		if(numberOfLightSword > 0)
		{
			return;
		}
		// Uses the same fill-or-rotate scheme as CreateLightSword. With MAX_HEAVY_SWORDS 1, a full
		// list rotates its single sword onto itself and sends Reappear.
		if(ActivedHeavySwordList.Count < MAX_HEAVY_SWORDS)
		{
			ActivedHeavySwordList.Add(heavySwords[lastCreatedHeavySwordIndex]);
			ActivedHeavySwordList[ActivedHeavySwordList.Count-1].GetComponent<PlayMakerFSM>().SendEvent("Show");
			numberOfHeavySword = ActivedHeavySwordList.Count;
		}
		else
		{
			ActivedHeavySwordList.Add(ActivedHeavySwordList[0]);
			ActivedHeavySwordList.RemoveAt(0);
			ActivedHeavySwordList[ActivedHeavySwordList.Count-1].GetComponent<PlayMakerFSM>().SendEvent("Reappear");
		}
		
		lastCreatedHeavySwordIndex = (lastCreatedHeavySwordIndex + 1)%MAX_HEAVY_SWORDS;
	}
	
	public void DeactiveLastHeavySword()
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfHeavySword > 0)
		{
			ActivedHeavySwordList[0].GetComponent<PlayMakerFSM>().SendEvent("Hide");
			ActivedHeavySwordList.RemoveAt(0);
			numberOfHeavySword = ActivedHeavySwordList.Count;
		}
		else return;
	}
	
	public void DeactiveHeavySword(int n = 1)
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfHeavySword != 0)
		{
			for(int i = 0 ; i < n ;i++)
			{
				DeactiveLastHeavySword();
			}
		}
		else return;
	}

	//determine whether an attack should consume the swords
	public bool IsConsumeSword()
	{
		// Returns false only when doNotConsumeSword is set, comboQuality.exStart is true, and the
		// roll is below NOT_CONSUME_CHANCE. With a chance of 0.3, about 30% of attacks during EX
		// keep their swords. The && stops the UI from being read while the flag is off.
		if(doNotConsumeSword && GameMain.Instance.UI.comboQuality.exStart)
		{
			float randomNumber = Random.Range(0f, 1f);

			if(randomNumber < NOT_CONSUME_CHANCE)
			{
				return false;
			}
		}
		return true;
	}

	public void DeactiveAllHeavySword()
	{
		if(mode == ShangSwordMode.Defense)
		{
			Debug.Log("You are in Defense mode now");
			return;
		}
		
		if(numberOfHeavySword != 0)
		{
			int tempNumberOfHeavySword = numberOfHeavySword;
			DeactiveHeavySword(tempNumberOfHeavySword);
		}
		else return;
	}
	
	/// <summary>
	/// Removes every heavy sword, then calls ActiveNextLightSword HEAVY_TO_LIGHT times. Each of
	/// those calls adds its own combo entry.
	/// </summary>
	public void ChangeHeavyToLight()
	{
		if(mode == ShangSwordMode.Defense)
		{return;
		}
		if(numberOfHeavySword > 0)
		{
			int tempNumberOfHeavySword = numberOfHeavySword;
			for(int i = 0 ; i < tempNumberOfHeavySword; i++)
			{
				DeactiveLastHeavySword();
			}
			
			for(int i = 0; i < HEAVY_TO_LIGHT; i++)
			{
				ActiveNextLightSword();
			}
		}
		else return;

	}
	
	/// <summary>
	/// Removes every light sword first, so that ActiveNextHeavySword's light-sword check lets it
	/// create swords, then calls it LIGHT_TO_HEAVY times.
	/// </summary>
	public void ChangeLightToHeavy()
	{
		if(mode == ShangSwordMode.Defense)
		{return;}
		
		if(numberOfLightSword > 0)
		{
			int tempNumberOfLightSword = numberOfLightSword;
			for(int i = 0 ; i < tempNumberOfLightSword ;i++)
			{
				DeactiveLastLightSword();
			}
			
			for(int i = 0; i < LIGHT_TO_HEAVY; i++)
			{
				ActiveNextHeavySword();
			}
		}
		else return;
	}
	#endregion CreateSword
	#region Sword
	//sword related
	//call this when charge over
	public void SwordFlyToTarget(GameObject target)
	{
		// Launches one copy of the oldest held sword at target, passed through the flyToTarget FSM
		// variable, and then removes that sword. This removal does not depend on IsConsumeSword.
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		
		if(numberOfLightSword > 0)
		{
			GameObject flyLightSword = RequestLightSword(ActivedLightSwordList[0]);
			if(flyLightSword == null)
			return;
			flyLightSword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToTarget;
			flyLightSword.GetComponent<ShangSword>().heading = ActivedLightSwordList[0].GetComponent<ShangSword>().heading;
			flyLightSword.GetComponent<ShangSword>().InitAttack();
			flyLightSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("flyToTarget").Value = target;
			flyLightSword.GetComponent<PlayMakerFSM>().SendEvent("FlyToTarget");
			GlobalSystemData.SetActiveRecursively(flyLightSword, true);
			DeactiveLastLightSword();
		}
		else if(numberOfHeavySword > 0)
		{
			
			GameObject flyHeavySword = RequestHeavySword(ActivedHeavySwordList[0]);
			if(flyHeavySword == null)
			return;
			flyHeavySword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToTarget;
			flyHeavySword.GetComponent<ShangSword>().heading = ActivedHeavySwordList[0].GetComponent<ShangSword>().heading;
			flyHeavySword.GetComponent<ShangSword>().InitAttack();
			flyHeavySword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("flyToTarget").Value = target;
			flyHeavySword.GetComponent<PlayMakerFSM>().SendEvent("FlyToTarget");
			GlobalSystemData.SetActiveRecursively(flyHeavySword, true);
			DeactiveLastHeavySword();
		}
		else return;
	}

	public void SwordFlyToDirection(Vector3 direction)
	{
		// Uses zero spacing, so every sword's waitTime is 0.
		SwordFlyToDirection(direction, 0f);
	}	
	//call this when press the button
	//waitTIme = 0 means for it will fly at the same time
	//timeSpan means the delay between the Previous sword and the current sword
	public void SwordFlyToDirection(Vector3 direction, float timeSpan)
	{
		// Launches a copy of every held sword. waitTime is timeSpan*(i+1), so a span of 0.1
		// staggers the swords at 0.1, 0.2, 0.3. Consumption is decided once for the whole volley.
		// If a request yields null, the method returns at once and no held sword is removed.
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		
		if(numberOfLightSword > 0)
		{
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyShot);

			// Copied before the loop because DeactiveLightSword, called after it, changes
			// numberOfLightSword.
			int tempNumberOfLight = numberOfLightSword;
			
			for(int i = 0; i < tempNumberOfLight; i++)
			{
				GameObject flyLightSword = RequestLightSword(ActivedLightSwordList[i]);
				if(flyLightSword == null)
				return;
				flyLightSword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToDirection;
				flyLightSword.GetComponent<ShangSword>().heading = ActivedLightSwordList[i].GetComponent<ShangSword>().heading;
				flyLightSword.GetComponent<ShangSword>().InitAttack();
				flyLightSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("flyToDirection").Value = direction;
				flyLightSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = timeSpan * (i+1);
				flyLightSword.GetComponent<PlayMakerFSM>().SendEvent("FlyToDirection");
				GlobalSystemData.SetActiveRecursively(flyLightSword, true);
			}
			if(IsConsumeSword())
			{
				DeactiveLightSword(tempNumberOfLight);
			}
		}
		else if(numberOfHeavySword > 0)
		{
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyShotH);

			int tempNumberOfHeavy = numberOfHeavySword;
			for(int i = 0; i < tempNumberOfHeavy; i++)
			{
				GameObject flyHeavySword = RequestHeavySword(ActivedHeavySwordList[i]);
				if(flyHeavySword == null)
				return;
				flyHeavySword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToDirection;
				flyHeavySword.GetComponent<ShangSword>().heading = ActivedHeavySwordList[i].GetComponent<ShangSword>().heading;
				flyHeavySword.GetComponent<ShangSword>().InitAttack();
				flyHeavySword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("flyToDirection").Value = direction;
				flyHeavySword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = timeSpan * (i+1);
				flyHeavySword.GetComponent<PlayMakerFSM>().SendEvent("FlyToDirection");
				GlobalSystemData.SetActiveRecursively(flyHeavySword, true);
			}
			if(IsConsumeSword())
			{
				DeactiveHeavySword(tempNumberOfHeavy);
			}
		}
		else return;	
	}
	
	public void SwordFlyToDirection(Vector3 direction, int number)
	{
		// Uses zero spacing, so the selected swords all get a waitTime of 0.
		SwordFlyToDirection(direction, number, 0f);
	}	
	//call this when press the button
	//this function will case sword fly from 1 to n
	public void SwordFlyToDirection(Vector3 direction, int number, float timeSpan)
	{
		// Launches only the first number swords, oldest first. If number exceeds the held count,
		// nothing happens and no combo is recorded. A number of 0 still records the combo but
		// launches and removes nothing.
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		
		if(numberOfLightSword > 0)
		{
			if(number > numberOfLightSword)
			{
				return;
			}
			
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyShot);

			for(int i = 0; i < number; i++)
			{
				GameObject flyLightSword = RequestLightSword(ActivedLightSwordList[i]);
				if(flyLightSword == null)
				return;
				flyLightSword.GetComponent<ShangSword>().heading = ActivedLightSwordList[i].GetComponent<ShangSword>().heading;
				flyLightSword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToDirection;
				flyLightSword.GetComponent<ShangSword>().InitAttack();
				flyLightSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("flyToDirection").Value = direction;
				flyLightSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = timeSpan * (i+1) ;
				flyLightSword.GetComponent<PlayMakerFSM>().SendEvent("FlyToDirection");
				GlobalSystemData.SetActiveRecursively(flyLightSword, true);
				
			}
			if(IsConsumeSword())
			{
				DeactiveLightSword(number);
			}
		}
		else if(numberOfHeavySword > 0)
		{
			if(number > numberOfHeavySword)
			{
				return;
			}
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyShotH);

			for(int i = 0; i < number; i++)
			{
				GameObject flyHeavySword = RequestHeavySword(ActivedHeavySwordList[i]);
				if(flyHeavySword == null)
				return;
				flyHeavySword.GetComponent<ShangSword>().heading = ActivedHeavySwordList[i].GetComponent<ShangSword>().heading;
				flyHeavySword.GetComponent<ShangSword>().type = ShangSword.SwordType.FlyToDirection;
				flyHeavySword.GetComponent<ShangSword>().InitAttack();
				flyHeavySword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmVector3("flyToDirection").Value = direction;
				flyHeavySword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = timeSpan * (i+1) ;
				flyHeavySword.GetComponent<PlayMakerFSM>().SendEvent("FlyToDirection");
				GlobalSystemData.SetActiveRecursively(flyHeavySword, true);
				
			}
			if(IsConsumeSword())
			{
				DeactiveHeavySword(number);
			}
		}
		else return;
	}
	
	/// <summary>
	/// Calling this while already in Defense ends the defense. Light defense spawns a copy of each
	/// idle sword at its defense offset plus defenseEffactOffset and hides the idle sword, which
	/// stays in ActivedLightSwordList so the count is unchanged. Heavy defense hides the heavy
	/// swords and delegates the visuals to heavyDefenseEffact.
	/// </summary>
	public void SwordToDefense() //first release
	{
		if(mode == ShangSwordMode.Defense)
		{
			ResumeDefenseSword();
			return;
		}
		// or else will count 3 hits in a time.
		hitsCounter = 0;
		
		if(numberOfLightSword > 0)
		{
			// The mode is set before the loop, so the early null return inside the loop still
			// leaves the component in Defense mode.
			mode = ShangSwordMode.Defense;
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_Defence);
			int tempNumberOfLight = numberOfLightSword;
			for(int i = 0 ; i < tempNumberOfLight ; i++)
			{
				GameObject defenseSword = RequestLightSword(ActivedLightSwordList[i]);
				if(defenseSword == null)
				return;
				defenseSword.GetComponent<ShangSword>().type = ShangSword.SwordType.Defense;
				defenseSword.GetComponent<ShangSword>().defenseLocalPos = ActivedLightSwordList[i].GetComponent<ShangSword>().defenseLocalPos;
				defenseSword.GetComponent<ShangSword>().localPos = ActivedLightSwordList[i].GetComponent<ShangSword>().localPos;
				//allow the user to control the effect offset in the editor
				defenseSword.GetComponent<ShangSword>().defenseLocalPos += defenseEffactOffset;
				defenseSword.GetComponent<PlayMakerFSM>().SendEvent("Defense");
				defenseList.Add(defenseSword);
				
				GlobalSystemData.SetActiveRecursively(defenseSword, true);
				ActivedLightSwordList[i].GetComponent<PlayMakerFSM>().SendEvent("Hide");
				numberOfLightSword = ActivedLightSwordList.Count;
			}
			//ensure the effect follows the player
			defenseEffact.transform.position = DataManager.Instance.player.GetShang().transform.position + defenseEffactOffset;
			defenseEffact.GetComponent<PlayMakerFSM>().SendEvent("Show");
		}
		else if(numberOfHeavySword > 0)
		{
			mode = ShangSwordMode.Defense;
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_DefenceH);
			int tempNumberOfHeavy = numberOfHeavySword;
			for(int i = 0 ; i < tempNumberOfHeavy ; i++)
			{
				ActivedHeavySwordList[i].GetComponent<PlayMakerFSM>().SendEvent("Hide");
				numberOfHeavySword = ActivedHeavySwordList.Count;
				
			}
			
			heavyDefenseEffact.transform.position = DataManager.Instance.player.GetShang().transform.position + heavyDefenseEffactOffset;
			// The FSM receives the heavy count. For one or two swords, the matching SwordOne or
			// SwordTwo object it exposes becomes the single entry in defenseList.
			heavyDefenseEffact.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("SwordNumber").Value = tempNumberOfHeavy;
			heavyDefenseEffact.GetComponent<PlayMakerFSM>().SendEvent("Show");
			
			if(tempNumberOfHeavy == 1)
			{
			defenseList.Add(heavyDefenseEffact.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("SwordOne").Value);
			}
			if(tempNumberOfHeavy == 2)
			{
				defenseList.Add(heavyDefenseEffact.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmGameObject("SwordTwo").Value);
			}
		}
		else return;
	}
	
	/// <summary>
	/// The counter check runs before the break roll, so a qualifying hit can open the QTE even when
	/// it breaks nothing. Each light break disappears the oldest defense copy and also disables and
	/// removes the oldest held sword. For example, with three light swords and BREAK_CHANCE 1, the
	/// third hit plays Break and then ResumeDefenseSword ends defense.
	/// </summary>
	public void DefenseSwordAttacked(AttackProperty ap = null)
	{ 
		if(mode != ShangSwordMode.Defense)
		{
			return;
		}
		if(defenseList.Count <= 0)
		{
			return;
		}

		// A counter starts only within SWORDS_COUNTER_TIME of entering defense, when no QTE is
		// open, and when the attack is given and marked canBeQTE.
		if(defenseTimer < SWORDS_COUNTER_TIME && isCounter == false && ap != null)
		{
			if(ap.canBeQTE)
			{
			StartShangSwordCounter(ap);
			}
		}
		
		
		float randomnumber = Random.Range(0f, 1f);
		if(randomnumber > BREAK_CHANCE)
		{
			return;
		}

		if(ultraDefense)
		{
		return;
		}

		
		hitsCounter = hitsCounter + 1; // hits plus one every time
		
		if(numberOfLightSword > 0)
		{
			defenseList[0].GetComponent<PlayMakerFSM>().SendEvent("Disappear");//first Disappear then remove
			defenseList.RemoveAt(0);
			if(defenseList.Count <= 0) //Break Animation
			{
				defenseEffact.GetComponent<PlayMakerFSM>().SendEvent("Break"); // break Animation
			}	//means we don't have enough sword for defense
			
			ActivedLightSwordList[0].GetComponent<PlayMakerFSM>().SendEvent("Disable");
			ActivedLightSwordList.RemoveAt(0);
			numberOfLightSword = ActivedLightSwordList.Count;
		}
		else if(numberOfHeavySword > 0)
		{
			
		}
		else return;
		
		// An empty defenseList means nothing is left to block with, so defense ends here rather
		// than waiting for the timeout.
		if(defenseList.Count <= 0)
		{
			ResumeDefenseSword();
		}
	}
	
	/// <summary>
	/// For light defense, the remaining copies disappear and the surviving held swords are shown
	/// again. For heavy defense, one heavy sword is disabled and removed per defenseList entry, so
	/// heavy swords are spent when defense ends. Both paths then reset the timer, the hit count and
	/// the mode.
	/// </summary>
	public void ResumeDefenseSword() //no sword can block
	{
		if(mode != ShangSwordMode.Defense)
		{
			return;
		}
		int doneDefenseSword = defenseList.Count; // restore all defence sword
		if(numberOfLightSword > 0)
		{
			for(int i = 0 ; i < doneDefenseSword; i++)
			{
				defenseList[i].GetComponent<PlayMakerFSM>().SendEvent("Disappear");
			}
			defenseList.Clear(); // initial the defase again
			
			defenseEffact.GetComponent<PlayMakerFSM>().SendEvent("Hide");
			foreach(GameObject s in ActivedLightSwordList)
			{
				s.GetComponent<PlayMakerFSM>().SendEvent("Show");
			}
		}
		else if(numberOfHeavySword > 0)
		{
			for(int i = 0 ; i < doneDefenseSword; i++)
			{
				ActivedHeavySwordList[0].GetComponent<PlayMakerFSM>().SendEvent("Disable");
				ActivedHeavySwordList.RemoveAt(0);
				numberOfHeavySword = ActivedHeavySwordList.Count;
			}
			defenseList.Clear(); // initial the defase again
			heavyDefenseEffact.GetComponent<PlayMakerFSM>().SendEvent("Hide");
		}
		defenseTimer = 0;
		hitsCounter = 0;
		mode = ShangSwordMode.Normal;
	}

	//add parmenter to play the Air attack, ground attack anim
	public void LightSwordToAirAttack(GameObject target, float timeSpan, float delay = 0f)
	{ 
		// Attack type 1 selects the toAirAttack markers, 2 selects toGroundAttack, and 0 selects
		// normalAttack.
		LightSwordAttack(target.transform.position, timeSpan, delay, 1);
	}
	public void LightSwordToGroundAttack(GameObject target, float timeSpan, float delay = 0f)
	{
		LightSwordAttack(target.transform.position, timeSpan, delay, 2);
	}
	public void LightSwordAttack(GameObject target, float timeSpan, float delay = 0f)
	{
		LightSwordAttack(target.transform.position, timeSpan, delay, 0);
	}

	/// <summary>
	/// Spawns a standalone pooled sword at the given pose. It ignores mode and held swords and
	/// leaves both sword counts unchanged.
	/// </summary>
	public void CreateDragonLightSword(Vector3 pos, Quaternion rot, float delay)
	{
		GameObject stabSword = RequestLightSword(pos, rot);
		if(stabSword == null)
		return;
		stabSword.GetComponent<ShangSword>().type = ShangSword.SwordType.SwordRandom;
		stabSword.GetComponent<ShangSword>().InitAttack();
		stabSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = delay;
		stabSword.GetComponent<PlayMakerFSM>().SendEvent("SwordAttack");
		GlobalSystemData.SetActiveRecursively(stabSword, true);
	}

	/// <summary>
	/// Each held sword yields a copy whose localPos comes from a marker chosen by attackType, with
	/// x multiplied by the player's facing; marker x 0.5 with facing -1 gives -0.5. waitTime is
	/// delay + timeSpan*(i+1), so a delay of 0.2 and a span of 0.1 give 0.3, 0.4 and so on.
	/// </summary>
	public void LightSwordAttack(Vector3 target, float timeSpan, float delay, int attackType) 
	{
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		
		if(numberOfLightSword > 0)
		{
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyStab);
			int tempNumberOfLightSword = numberOfLightSword;//do not use numberOfLightSword, use tempNumberOfLightSword to avoid conflict.
			for(int i = 0; i < tempNumberOfLightSword; i++)
			{
				GameObject stabSword = RequestLightSword(ActivedLightSwordList[i]);
				if(stabSword == null)
				return;
				stabSword.GetComponent<ShangSword>().type = ShangSword.SwordType.SwordAttack;
				stabSword.GetComponent<ShangSword>().heading = ActivedLightSwordList[i].GetComponent<ShangSword>().heading;
				stabSword.GetComponent<ShangSword>().attackTarget = target;
				// The sword's slot in lightSwords picks the marker in the shared per-slot arrays.
				int index = GetLightSwordIndex(ActivedLightSwordList[i]);
				if(index == -1)
				{Debug.LogError ("error index -1");}
				float flip = (DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().movement.direction.x);
				if(attackType == 1) //air
				{
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(toAirAttack[index].transform.localPosition.x * flip, toAirAttack[index].transform.localPosition.y, toAirAttack[index].transform.localPosition.z);
				}
				else if(attackType == 2) //ground
				{
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(toGroundAttack[index].transform.localPosition.x * flip, toGroundAttack[index].transform.localPosition.y, toGroundAttack[index].transform.localPosition.z);
				}
				else
				{
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(normalAttack[index].transform.localPosition.x * flip, normalAttack[index].transform.localPosition.y, normalAttack[index].transform.localPosition.z);
				}
				stabSword.GetComponent<ShangSword>().InitAttack();
				stabSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = delay + timeSpan * (i+1) ;
				stabSword.GetComponent<PlayMakerFSM>().SendEvent("SwordAttack");
				GlobalSystemData.SetActiveRecursively(stabSword, true);
			}
			if(IsConsumeSword())
			{
				DeactiveLightSword(tempNumberOfLightSword);
			}
		}
		else if(numberOfHeavySword > 0)
		{
			//Combo
			LevelManager.Instance.ComboQualityAddAttack_Shang(AttackQualityID.Shang_EnergyStabH);
			int tempNumberOfHeavySword = numberOfHeavySword;//do not use numberOfHeavySword, use tempNumberOfHeavySword to avoid conflict.
			for(int i = 0; i < tempNumberOfHeavySword; i++)
			{
				GameObject stabSword = RequestHeavySword(ActivedHeavySwordList[i]);
				if(stabSword == null)
				return;
				stabSword.GetComponent<ShangSword>().type = ShangSword.SwordType.SwordAttack;
				stabSword.GetComponent<ShangSword>().heading = ActivedHeavySwordList[i].GetComponent<ShangSword>().heading;
				stabSword.GetComponent<ShangSword>().attackTarget = target;
				int index = GetHeavySwordIndex(ActivedHeavySwordList[i]);
				if(index == -1)
				{Debug.LogError ("error index -1");}
				float flip = (DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().movement.direction.x);
				if(attackType == 1)//air
				{
					// Heavy swords all use the single heavy marker for the chosen attack type, so
					// the index lookup above does not select a marker.
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(heavyToAirAttack.transform.localPosition.x * flip, heavyToAirAttack.transform.localPosition.y, heavyToAirAttack.transform.localPosition.z);
				}
				else if(attackType == 2) //ground
				{
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(heavyToGroundAttack.transform.localPosition.x * flip, heavyToGroundAttack.transform.localPosition.y, heavyToGroundAttack.transform.localPosition.z);
				}
				else
				{
					stabSword.GetComponent<ShangSword>().localPos = new Vector3(heavyNormalAttack.transform.localPosition.x * flip, heavyNormalAttack.transform.localPosition.y, heavyNormalAttack.transform.localPosition.z);
				}
				stabSword.GetComponent<ShangSword>().InitAttack();
				stabSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = delay + timeSpan * (i+1) ;
				stabSword.GetComponent<PlayMakerFSM>().SendEvent("SwordAttack");
				GlobalSystemData.SetActiveRecursively(stabSword, true);
			}
			if(IsConsumeSword())
			{
				DeactiveHeavySword(tempNumberOfHeavySword);
			}
		}
		else return;
	}

	/// <summary>
	/// Needs more than three light swords or at least one heavy sword, and consumes all of them.
	/// Light counts 4, 5 and 6 give 9, 12 and 18 storm swords; heavy counts 1 and 2 give 9 and 18.
	/// With one to three light swords, only the heavy branch can apply.
	/// </summary>
	public void SwordStorm() //make the sword storm
	{
		if(mode == ShangSwordMode.Defense)
		{
			return;
		}
		if(numberOfLightSword > 3)// >3 means 4, 5, 6
		{
			int tempTotalNumberOfSword = numberOfLightSword;
			DeactiveAllLightSword();
			if(tempTotalNumberOfSword == 4) //according to how many Active sword to create "How many storm sword
			{
				numberOfSwordStorm = 9;
			}
			else if(tempTotalNumberOfSword == 5)
			{
				numberOfSwordStorm = 12;
			}
			else if(tempTotalNumberOfSword == 6)
			{
				numberOfSwordStorm = 18;
			}
		}
		else if(numberOfHeavySword > 0)
		{
			int tempNumberOfHeavySword = numberOfHeavySword;
			DeactiveAllHeavySword();
			if(tempNumberOfHeavySword == 1)
			{
				numberOfSwordStorm = 9;
			}
			else if(tempNumberOfHeavySword == 2)
			{
				numberOfSwordStorm = 18;
			}
		}
		else
		{
			return;
		}
		
		// heading walks one step at a time and reverses whenever heading*swordStormInterval
		// reaches ±swordStormRange. With interval 10 and range 30, nine swords get the headings
		// 0,1,2,3,2,1,0,-1,-2.
		int step = 1;//sword create position from center to two Layer
		int heading = 0;
		// Set to 180 only when the player faces exactly -1 on x; otherwise it stays 0.
		int flip = 0;
		if(DataManager.Instance.player.GetShang().GetComponent<PlatformerController>().movement.direction.x == -1)
		{
			flip = 180;
		}

		
		for(int i = 0; i < numberOfSwordStorm; i++)//Sword Storm
		{//only create the storm
			// Every storm sword starts from lightSwords[0]'s pose. Swords launch in sequence at
			// swordStormTimeSpan*(i+1), so a span of 0.1 gives 0.1, 0.2 and so on.
			GameObject stormSword = RequestLightSword(lightSwords[0]);
			if(stormSword == null)
			return;
			
			stormSword.GetComponent<ShangSword>().heading = lightSwords[0].GetComponent<ShangSword>().heading;
			stormSword.GetComponent<ShangSword>().type = ShangSword.SwordType.SwordStorm;
			stormSword.GetComponent<ShangSword>().InitAttack();
			stormSword.GetComponent<ShangSword>().SetSwordStormPosition(heading, swordStormInterval, flip, SWORDS_STORM_RADIUS);
			stormSword.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value = swordStormTimeSpan * (i+1);
			stormSword.GetComponent<PlayMakerFSM>().SendEvent("SwordStorm");
			GlobalSystemData.SetActiveRecursively(stormSword, true);
			
			if(heading*swordStormInterval >= swordStormRange || heading*swordStormInterval <= -swordStormRange) 
			{
				step = -step;
			}
			heading += step;
		}
	}
	#endregion Sword
	#region CreateSword
	/// <summary>
	/// Plain instantiation at the source's own pose, used as the fallback when a pool is missing.
	/// </summary>
	GameObject CreateSword(GameObject sword)
	{
		
		GameObject newSword;
		newSword = (GameObject)Object.Instantiate(sword,sword.transform.position,sword.transform.rotation);
		return newSword;
	}
	
	GameObject CreateSword(GameObject sword, Vector3 position, Quaternion rotation)
	{
		
		GameObject newSword;
		newSword = (GameObject)Object.Instantiate(sword, position, rotation);
		return newSword;
	}
	
	/// <summary>
	/// Requests a pooled copy at the given sword's pose and calls EnableFSM on it. The
	/// instantiation fallback returns its copy without calling EnableFSM.
	/// </summary>
	GameObject RequestLightSword(GameObject sword)
	{
		if(lightSwordPool == null)
		{
			return CreateSword(sword);
		}
		GameObject gg = lightSwordPool.Request(sword.transform.position,sword.transform.rotation);
		gg.GetComponent<ShangSword>().EnableFSM();
		return gg;
	}
	
	/// <summary>
	/// Takes its pose directly from the arguments and uses lightSwordPool without the null-pool
	/// fallback.
	/// </summary>
	GameObject RequestLightSword(Vector3 pos, Quaternion rot)
	{
		GameObject gg = lightSwordPool.Request(pos, rot);
		gg.GetComponent<ShangSword>().EnableFSM();
		return gg;
	}
	
	/// <summary>
	/// Requests a pooled copy at the given sword's pose, with the same null-pool fallback as the
	/// light version, but calls no EnableFSM on the result.
	/// </summary>
	GameObject RequestHeavySword(GameObject sword)
	{
		if(heavySwordPool == null)
		{
			return CreateSword(sword);
		}
		return heavySwordPool.Request(sword.transform.position,sword.transform.rotation);
	}
	#endregion CreateSword
	//new gadgets in sword defense
	#region SwordNewGadget
	public void SetNumberOfSwordsPerTime(int _time)
	{
		// Sets how many creation attempts each ActiveNextLightSword call makes.
		NUMBER_OF_SWORDS_EVERYTIME = _time;
	}
	public void SetBreakChance(float _chance)
	{
		// Sets the break threshold. At 1 or above every hit breaks a sword; at 0 almost no hit
		// does.
		BREAK_CHANCE = _chance;
	}
	#endregion SwordNewGadget
	#region SwordIndex
	/// <summary>
	/// Linear search in lightSwords by reference. Returns the matching slot, or -1 when the object
	/// is not one of the scene swords.
	/// </summary>
	int GetLightSwordIndex(GameObject _sword)
	{
		for(int i = 0; i < lightSwords.Length; i++)
		{
			if(lightSwords[i] == _sword)
			{
				return i;
			}
		}
		return -1;
	}
	int GetHeavySwordIndex(GameObject _sword)
	{
		for(int i = 0; i < lightSwords.Length; i++)
		{
			if(heavySwords[i] == _sword)
			{
				return i;
			}
		}
		return -1;
	}
	#endregion SwordIndex
}
