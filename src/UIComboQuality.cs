/*
 * Keeps a combo meter (comboQuality) for the attacking players. UpdateComboQuality adds a score
 * for each attack, counting each attack only once, and caps the meter at maxQuality. Filling the
 * meter starts EX mode, which shows rank S. Each frame, Update drains the meter. Outside EX the
 * drain rate depends on the current rank and switches to exDropSpeed after lastsTime seconds
 * without a hit; during EX it drains at exDropSpeed until empty. Update also maps the filled
 * fraction to ranks E to A with matching dots and sizes the bar clip. The window shows above
 * minShowQuality and hides when the meter reaches zero.
 */
using UnityEngine;

public class UIComboQuality : MonoBehaviour {

    public PlayMakerFSM windowFsm;

    public GameObject rankA;
    public GameObject rankB;
    public GameObject rankC;
    public GameObject rankD;
    public GameObject rankE;
    public GameObject rankS;
	
	public GameObject dotE;
	public GameObject dotD;
	public GameObject dotC;
	public GameObject dotB;
	public GameObject dotA;

    public GameObject combo_back;
    public GameObject combo_back_burst;

    public GameObject comboAddEffect;

    public UIPanel bar;
	
    /// <summary>
    /// Drain per second for each rank outside EX, before the player modifier; higher ranks drain
    /// faster.
    /// </summary>
    public int dropSpeedE=10;
    public int dropSpeedD=15;
    public int dropSpeedC=20;
    public int dropSpeedB=25;
    public int dropSpeedA=30;


    public float hunDropSpeedModifier = 1.0f;
    public float shangDropSpeedModifier=1.0f;

    /// <summary>
    /// Shang uses shangDropSpeedModifier; every other player value falls back to the Hun modifier.
    /// </summary>
    public float dropSpeedModifier{
        get{
            if(DataManager.Instance.player.curPlayer==CurPlayer.Shang){
                return shangDropSpeedModifier;
            }else{
                return hunDropSpeedModifier;
            }
        }
    }

    /// <summary>
    /// Multipliers applied to the attack score depending on which player made the attack.
    /// </summary>
    public float additionalHunQuality = 1f; 
    public float additionalShangQulity = 1f; 
    /// <summary>
    /// Used both as the EX drain rate and as the drain rate once hits stop for longer than
    /// lastsTime.
    /// </summary>
    public float exDropSpeed =60f;

    public float maxQuality = 1000f;

    /// <summary>
    /// The window appears only once the meter exceeds this, e.g. 50 of 1000.
    /// </summary>
    public float minShowQuality = 50.0f;

    public ComboRank curRank;

    public float comboQuality=0;

    /// <summary>
    /// Time.time of the last scored hit, used for the idle timeout.
    /// </summary>
    private float lastAttTime=0;

    public float lastsTime = 6.0f;

    /// <summary>
    /// Level time at which EX started, used to report how long S rank has lasted.
    /// </summary>
    public float inSRankTimeStart = 0;

    private float lastDropTime = 0;

    public bool exStart=false;

    /// <summary>
    /// The window state as this script tracks it, kept separately from the FSM's state.
    /// </summary>
    private bool isShow = false;

    void Awake()
    {
        // Everything starts hidden; ShowWindow later turns on only rank E.
        GlobalSystemData.SetActiveRecursively(rankA, false);
        GlobalSystemData.SetActiveRecursively(rankB, false);
        GlobalSystemData.SetActiveRecursively(rankC, false);
        GlobalSystemData.SetActiveRecursively(rankD, false);
        GlobalSystemData.SetActiveRecursively(rankE, false);
        GlobalSystemData.SetActiveRecursively(rankS, false);

        GlobalSystemData.SetActiveRecursively(combo_back_burst, false);

		GlobalSystemData.SetActive(dotE, false);
		GlobalSystemData.SetActive(dotD, false);
		GlobalSystemData.SetActive(dotC, false);
		GlobalSystemData.SetActive(dotB, false);
		GlobalSystemData.SetActive(dotA, false);
    }

    public void ShowWindow()
    {
        windowFsm.SendEvent("Show");
        // Only rank E is shown on opening; curRank is left as it is until UpdateComboRank changes
        // it.
        GlobalSystemData.SetActiveRecursively(rankE, true);
        isShow = true;
    }


    public void HideWindow()
    {
        windowFsm.SendEvent("Hide");
        isShow = false;
        // Hiding turns off every rank icon and the burst backdrop; the dots are left as they are.
        GlobalSystemData.SetActiveRecursively(rankA, false);
        GlobalSystemData.SetActiveRecursively(rankB, false);
        GlobalSystemData.SetActiveRecursively(rankC, false);
        GlobalSystemData.SetActiveRecursively(rankD, false);
        GlobalSystemData.SetActiveRecursively(rankE, false);
        GlobalSystemData.SetActiveRecursively(rankS, false);

        GlobalSystemData.SetActiveRecursively(combo_back_burst, false);
    }

	void Update () {
        if(comboQuality>minShowQuality && !isShow){
            ShowWindow();
        }

        // While the FSM reports "Hide", nothing below runs, so the meter neither drains nor
        // updates the bar.
        if(windowFsm.ActiveStateName =="Hide" ){
            return;
        }

        // A game event empties the meter and asks the window to hide.
        if(windowFsm.ActiveStateName !="Hide" && GameMain.Instance.gameState==GameState.GameEvent){
            windowFsm.SendEvent("Hide");
            comboQuality = 0;
        }

        if(exStart){

            //record in S rank escap time
            AchievementManager.Instance.Achievement_EXEnd((int)(Time.timeSinceLevelLoad - inSRankTimeStart));

            lastDropTime = Time.time;
            // EX drain; e.g. exDropSpeed 60 with modifier 1 empties a 1000 meter in about 16.7
            // seconds.
            comboQuality -= Time.deltaTime * exDropSpeed*dropSpeedModifier;
            // Running out ends EX and restores the normal backdrop and rank E.
            if(comboQuality<0){
                comboQuality = 0;
                exStart = false;
                EffectManager.Instance.StopPlayerRadialBlurEx();
                GlobalSystemData.SetActiveRecursively(rankS, false);
                GlobalSystemData.SetActiveRecursively(combo_back, true);
                GlobalSystemData.SetActiveRecursively(combo_back_burst, false);
                curRank = ComboRank.RankE;
            }
            
        }else{
            float dropSpeed = dropSpeedE;
            // More than lastsTime seconds since the last hit (6 by default) switches to the fast
            // exDropSpeed; otherwise the current rank picks the rate.
            if(Time.time - lastAttTime>lastsTime){
                dropSpeed = exDropSpeed;
            }else{
                switch(curRank){
                    case ComboRank.RankE:
                        dropSpeed = dropSpeedE;
                        break;
                    case ComboRank.RankD:
                        dropSpeed = dropSpeedD;
                        break;
                    case ComboRank.RankC:
                        dropSpeed = dropSpeedC;
                        break;
                    case ComboRank.RankB:
                        dropSpeed = dropSpeedB;
                        break;
                    case ComboRank.RankA:
                        dropSpeed = dropSpeedA;
                        break;
                }
            }

            // E.g. at rank C with modifier 1, the meter loses 20 per second.
            comboQuality -= Time.deltaTime*dropSpeed *dropSpeedModifier;
            // Clamped so the meter never goes below zero outside EX.
            if(comboQuality<0)comboQuality = 0;

        }

        // Fraction of the full meter, from 0 to 1, used for both bar width and rank.
        float quality = comboQuality/(float)maxQuality;
        if(comboQuality>0 && isShow){
            // Clip width grows from 20 to 840; e.g. 500 of 1000 gives 20 + 0.5 * 820 = 430.
            bar.clipRange = new Vector4(0,0,20+quality * 820.0f,100);
        }
		// Rank is not recomputed during EX, so S stays shown until EX ends.
		if(!exStart && comboQuality > 0 && isShow){
			UpdateComboRank(quality);
        }

        // An empty meter hides the window and resets the bar clip; a meter that has refilled past
        // minShowQuality shows the window again.
        if(comboQuality<=0 && isShow && !exStart){
            HideWindow();
            bar.clipRange = new Vector4(-20,0,20,100);
        }else if(comboQuality>minShowQuality && !isShow){
            ShowWindow();
        }
	}
    void PlayComboHitEffect(){
    }

	/// <summary>
	/// Score is base × position multiplier × skill type multiplier × the LevelManager factor × the
	/// player bonus, truncated to int. E.g. minPower 20 on a Special skill with position 1.5 and
	/// factor 1 gives 20 × 1.5 × 1.5 = 45. QTE attacks force a base of 50.
	/// </summary>
	int CalculateScore(AttackProperty _attPropety){
		//   伤害值*位置系数*类型系数


		float baseValue = 0;
		if(_attPropety.specialCal){
			baseValue = _attPropety.calValue;
		}else{
			baseValue = _attPropety.minPower;
		}


		if(_attPropety.QTEAttack){
			baseValue = 50;
		}

		// Returns 1 when the attacker's moveHelper.isGround is true and 1.5 otherwise. With no
		// father it logs an error and returns 1.
		float pos = GetPositionMulti(_attPropety);

		float type = GetTypeMulti((SkillType) _attPropety.skillType);

		float diffco =  LevelManager.Instance.GetComboQuality(_attPropety);

		float result = baseValue * pos * type * diffco;

		if (_attPropety.father.GetComponent<PlatformerController> ().curPlayer == CurPlayer.Hun) {
            result*=additionalHunQuality;
		} else if (_attPropety.father.GetComponent<PlatformerController> ().curPlayer == CurPlayer.Shang) {
            result*=additionalShangQulity;
		}

		return (int)result;
	}

	float GetPositionMulti(AttackProperty _attPropety){
		bool 	isJumping =false;
		if (_attPropety.father != null) {
			isJumping = _attPropety.father.GetComponent<PlatformerController> ().moveHelper.isGround;
		} else {
			Debug.LogError("null father:"+_attPropety.gameObject.name+","+_attPropety.skillID);
			return 1;
		}
		if (isJumping) {
				return 1;
		} else {
				return 1.5f;
		}
	}

	/// <summary>
	/// Skill types not listed keep the multiplier of 1.
	/// </summary>
	float GetTypeMulti(SkillType skillType){
		float multi = 1;
		switch(skillType){
			case SkillType.Normal:
				multi = 1f;
				break;
			case SkillType.Special:
				multi = 1.5f;
				break;
			case SkillType.Unique:
				multi = 2;
				break;
			case SkillType.Ultimate:
				multi = 3;
				break;
		}
		return multi;
	}

	public void UpdateComboQuality(AttackProperty _attPropety) {
		// isCal makes each AttackProperty add to the meter only once, however many times it is
		// reported.
		if (_attPropety.isCal) {
			return;
		}

        comboQuality += CalculateScore(_attPropety);

        // The cap keeps the meter at maxQuality so the bar and rank fraction never exceed 1.
        if(comboQuality>maxQuality){
            comboQuality = maxQuality;
        }


        lastAttTime = Time.time;

        _attPropety.isCal = true;

        // After the cap, reaching exactly maxQuality starts EX; the exStart check stops a second
        // entry while EX is running.
        if(comboQuality>=maxQuality && !exStart){
            comboQuality =(int)maxQuality;
            exStart = true;
            inSRankTimeStart = Time.timeSinceLevelLoad;
            curRank = ComboRank.RankS;
            EffectManager.Instance.StartPlayerRadialBlurEx();
            GlobalSystemData.SetActiveRecursively(rankS, true);
            GlobalSystemData.SetActiveRecursively(rankA, false);
            GlobalSystemData.SetActiveRecursively(rankB, false);
            GlobalSystemData.SetActiveRecursively(rankC, false);
            GlobalSystemData.SetActiveRecursively(rankD, false);
            GlobalSystemData.SetActiveRecursively(rankE, false);
            GlobalSystemData.SetActiveRecursively(combo_back, false);
            GlobalSystemData.SetActiveRecursively(combo_back_burst, true);
            // The EX count grows once per entry into EX.
            GameDataManager.Instance.AddEXCount();
            Debug.Log("AddExCount");
        }
            
        // The hit effect spawns at the current rank's icon, which is the S icon on the hit that
        // starts EX.
        if(isShow){
		switch(curRank){
			case ComboRank.RankA:
				Instantiate(comboAddEffect,rankA.transform.position,new Quaternion());
				break;
			case ComboRank.RankB:
				Instantiate(comboAddEffect,rankB.transform.position,new Quaternion());
				break;
			case ComboRank.RankC:
				Instantiate(comboAddEffect,rankC.transform.position,new Quaternion());
				break;
			case ComboRank.RankD:
				Instantiate(comboAddEffect,rankD.transform.position,new Quaternion());
				break;
			case ComboRank.RankE:
			        Instantiate(comboAddEffect,rankE.transform.position,new Quaternion());
			break;
            case ComboRank.RankS:
                    Instantiate(comboAddEffect,rankS.transform.position,new Quaternion());
            break;
            }
        }
	}

	/// <summary>
	/// Thresholds are strict, so exactly 0.8 gives B; e.g. 0.45 gives C and 0.1 gives E.
	/// </summary>
	public void UpdateComboRank(float quality) {
        ComboRank newRank;
		if (quality > 0.8f) {
            newRank = ComboRank.RankA;
		} else if (quality > 0.6f) {
            newRank = ComboRank.RankB;
		} else if (quality > 0.4f) {
            newRank = ComboRank.RankC;
		} else if (quality > 0.2f) {
            newRank = ComboRank.RankD;
		} else {
            newRank = ComboRank.RankE;
		}

        // Visuals change only when the rank changes, so the appear animation plays once per
        // change. The dots fill from E upward, with all five showing at A and only dotE at E.
        if(newRank!=curRank){
            curRank = newRank;
			switch(curRank){
				case ComboRank.RankA:
                    GlobalSystemData.SetActiveRecursively(rankA, true);
                    GlobalSystemData.SetActiveRecursively(rankB, false);
                    GlobalSystemData.SetActiveRecursively(rankC, false);
                    GlobalSystemData.SetActiveRecursively(rankD, false);
                    GlobalSystemData.SetActiveRecursively(rankE, false);

                    GlobalSystemData.SetActive(dotE, true);
					GlobalSystemData.SetActive(dotD, true);
					GlobalSystemData.SetActive(dotC, true);
					GlobalSystemData.SetActive(dotB, true);
					GlobalSystemData.SetActive(dotA, true);
					rankA.GetComponent<Animation>().Play("ComboLevelAppear");
					break;
				case ComboRank.RankB:
                    GlobalSystemData.SetActiveRecursively(rankA, false);
                    GlobalSystemData.SetActiveRecursively(rankB, true);
                    GlobalSystemData.SetActiveRecursively(rankC, false);
                    GlobalSystemData.SetActiveRecursively(rankD, false);
                    GlobalSystemData.SetActiveRecursively(rankE, false);

					GlobalSystemData.SetActive(dotE, true);
					GlobalSystemData.SetActive(dotD, true);
					GlobalSystemData.SetActive(dotC, true);
					GlobalSystemData.SetActive(dotB, true);
					GlobalSystemData.SetActive(dotA, false);
					rankB.GetComponent<Animation>().Play("ComboLevelAppear");
					break;
				case ComboRank.RankC:
                    GlobalSystemData.SetActiveRecursively(rankA, false);
                    GlobalSystemData.SetActiveRecursively(rankB, false);
                    GlobalSystemData.SetActiveRecursively(rankC, true);
                    GlobalSystemData.SetActiveRecursively(rankD, false);
                    GlobalSystemData.SetActiveRecursively(rankE, false);
					GlobalSystemData.SetActive(dotE, true);
					GlobalSystemData.SetActive(dotD, true);
					GlobalSystemData.SetActive(dotC, true);
					GlobalSystemData.SetActive(dotB, false);
					GlobalSystemData.SetActive(dotA, false);
					rankC.GetComponent<Animation>().Play("ComboLevelAppear");
					break;
				case ComboRank.RankD:
                    GlobalSystemData.SetActiveRecursively(rankA, false);
                    GlobalSystemData.SetActiveRecursively(rankB, false);
                    GlobalSystemData.SetActiveRecursively(rankC, false);
                    GlobalSystemData.SetActiveRecursively(rankD, true);
                    GlobalSystemData.SetActiveRecursively(rankE, false);
					GlobalSystemData.SetActive(dotE, true);
					GlobalSystemData.SetActive(dotD, true);
					GlobalSystemData.SetActive(dotC, false);
					GlobalSystemData.SetActive(dotB, false);
					GlobalSystemData.SetActive(dotA, false);
					rankD.GetComponent<Animation>().Play("ComboLevelAppear");
					break;
				case ComboRank.RankE:
                    GlobalSystemData.SetActiveRecursively(rankA, false);
                    GlobalSystemData.SetActiveRecursively(rankB, false);
                    GlobalSystemData.SetActiveRecursively(rankC, false);
                    GlobalSystemData.SetActiveRecursively(rankD, false);
                    GlobalSystemData.SetActiveRecursively(rankE, true);
					GlobalSystemData.SetActive(dotE, true);
					GlobalSystemData.SetActive(dotD, false);
					GlobalSystemData.SetActive(dotC, false);
					GlobalSystemData.SetActive(dotB, false);
					GlobalSystemData.SetActive(dotA, false);
					rankE.GetComponent<Animation>().Play("ComboLevelAppear");
					break;

			}
		}
	}
}
