/*
 * Fills the level results screen and then pays out rewards. UpdateData formats the finish time and
 * compares this run's grade with the stored grade for the level and difficulty. It overwrites each
 * stored value it beats, shows a record sprite for it, and works out score, rank and reward
 * targets. After StartShowReward, Update counts the reward labels up, waits for a confirm, then
 * pays out in chunks with coin and gold animations; a confirm during payout adds whatever is left
 * straight to the player.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class RankWindow : MonoBehaviour {
	
	public UILabel finishTime;
	public UISprite finishTimeRecord;
	public UILabel demage;
	public UISprite demageRecord;
	public UILabel comboSkill;
	public UISprite comboSkillRecord;
	public UILabel score;
	public UISprite totalPointRecord;
	public UISprite rankPic;
	
	public UILabel rewardGold;
	public UISprite rewardGoldPic;
	public UILabel rewardMoney;
	public UISprite rewardMoneyPic;
	
	public PlayMakerFSM fsm;
	
	private bool startShowReward;
	private bool startGiveReward;
	private bool isRewardShowOver;
	private int targetrewardMoney;
	private int targetRewardGold;
	private int showMoney;
	private int showGold;
	/// <summary>
	/// Time of the last payout step, compared with rewardTime to space out the coin animations.
	/// </summary>
	private float startRewardTime;
	
	public float rewardTime = 0.5f;
	
	// Use this for initialization
	void Awake () {
	}
	
	/// <summary>
	/// The time is in seconds and is shown as hours:minutes:seconds, e.g. 3725 becomes 01:02:05.
	/// </summary>
	public void UpdateData() {
		float finalfinishTime = LevelManager.Instance.tempGrade.bestTime;
		finishTime.text = string.Format("{0:00}", (int)(finalfinishTime/3600));
			finishTime.text += ":";
			finalfinishTime = finalfinishTime % 3600;
		finishTime.text += string.Format("{0:00}", (int)(finalfinishTime/60));
			finishTime.text += ":";
			finalfinishTime = finalfinishTime % 60;
		finishTime.text += string.Format("{0:00}", (int)(finalfinishTime));
		// Records are kept under the level id rounded down to hundreds, e.g. level 10203 reads the
		// grade stored for 10200.
		int levelNum = LevelManager.Instance.curLevelID/100 * 100;
		if (LevelManager.Instance.tempGrade.bestTime < LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].bestTime) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].bestTime = LevelManager.Instance.tempGrade.bestTime;
			GlobalSystemData.SetActive(finishTimeRecord.gameObject, true);
		}
		else {
			GlobalSystemData.SetActive(finishTimeRecord.gameObject, false);
		}

		// For damage a lower value is the record; for combo and score a higher value wins.
		if (LevelManager.Instance.tempGrade.damage < LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].damage) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].damage = LevelManager.Instance.tempGrade.damage;
			GlobalSystemData.SetActive(demageRecord.gameObject, true);
		}
		else {
			GlobalSystemData.SetActive(demageRecord.gameObject, false);
		}
		// This label and the record check above run before TotalScore caps damage at 400, so they
		// use the uncapped value; the label shows it times ten.
		demage.text = (LevelManager.Instance.tempGrade.damage * 10).ToString();
			
		if (LevelManager.Instance.tempGrade.skillCombo > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].skillCombo) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].skillCombo = LevelManager.Instance.tempGrade.skillCombo;
			GlobalSystemData.SetActive(comboSkillRecord.gameObject, true);
		}
		else {
			GlobalSystemData.SetActive(comboSkillRecord.gameObject, false);
		}
		comboSkill.text = LevelManager.Instance.tempGrade.skillCombo.ToString();
		
		int totalScore = TotalScore();
		score.text = totalScore.ToString();
		if (totalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].scores) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].scores = totalScore;
			GlobalSystemData.SetActive(totalPointRecord.gameObject, true);
		}
		else {
			GlobalSystemData.SetActive(totalPointRecord.gameObject, false);
		}
		
		LevelRank bestRank = LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank;
		LevelRank levelRank = GetLevelRank(totalScore);
		// The stored rank stays the best one, like the other records.
		if (bestRank > levelRank)
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = bestRank;
		ShowRankPic(levelRank);
		
		// Money is 1000 per whole 10000 points, e.g. 25000 gives 2000.
		targetrewardMoney = totalScore/10000*1000;
		
		// Gold is 25 times the rank's enum value times 2 to the power of the difficulty index,
		// e.g. value 3 at index 1 gives 150.
		int rankGain = (int)levelRank;
		int difficultGain = (int)Mathf.Pow(2, (int)GameMain.Instance.gameDifficult);
		targetRewardGold = 25 * rankGain * difficultGain;
	}
	
	/// <summary>
	/// The score is skill combo times a time factor times a damage factor, truncated to int. The
	/// 400 damage cap is written back into tempGrade.damage.
	/// </summary>
	int TotalScore() {
		int levelNum = LevelManager.Instance.curLevelID/100 * 100;
		
		if (LevelManager.Instance.tempGrade.damage > 400) {
			LevelManager.Instance.tempGrade.damage = 400;
		}
		// Damage is divided by 1000, so with the 400 cap the factor runs from 1.2 down to 0.8.
		float damageCorrection = 1.0f + (0.2f - LevelManager.Instance.tempGrade.damage/1000);
		float tempBestTime = LevelManager.Instance.tempGrade.bestTime;
		
		float timeCorrection = 1.0f;
		
		
		// Below 15 minutes the time factor falls linearly, e.g. 600 s gives 3.065 - 0.36 = 2.705.
		// From 900 s a power curve takes over, and both pieces give about 2.52 at 900 s.
		if (tempBestTime < 15*60) {
			timeCorrection = -0.0006f * tempBestTime + 3.065f;
		}
		else {
			timeCorrection = 469.04f * Mathf.Pow(tempBestTime, -0.768f);
		}
		
		float finalScore = LevelManager.Instance.tempGrade.skillCombo * timeCorrection * damageCorrection;
		return (int)finalScore;
	}
	
	/// <summary>
	/// Checks thresholds from rankScores[5] down to [1] and needs a strictly higher score, so a
	/// score equal to a threshold drops to the next rank down; anything at or below [1] is E. It
	/// also writes the rank into the stored grade, which UpdateData sets back to the older rank
	/// when that one was greater.
	/// </summary>
	LevelRank GetLevelRank(int finalScore) {
		int levelNum = LevelManager.Instance.curLevelID/100 * 100;
		if (finalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rankScores[5]) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.S;
			return LevelRank.S;
		}
		else if (finalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rankScores[4]) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.A;
			return LevelRank.A;
		}
		else if (finalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rankScores[3]) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.B;
			return LevelRank.B;
		}
		else if (finalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rankScores[2]) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.C;
			return LevelRank.C;
		}
		else if (finalScore > LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rankScores[1]) {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.D;
			return LevelRank.D;
		}
		else {
			LevelManager.Instance.levelData.GetLevel(levelNum).levelGrade[(int)GameMain.Instance.gameDifficult].rank = LevelRank.E;
			return LevelRank.E;
		}
	}
	
	void ShowRankPic(LevelRank rank) {
		switch(rank) {
			case LevelRank.S:
				rankPic.spriteName = "rankS";
				break;
			case LevelRank.A:
				rankPic.spriteName = "rankA";
				break;
			case LevelRank.B:
				rankPic.spriteName = "rankB";
				break;
			case LevelRank.C:
				rankPic.spriteName = "rankC";
				break;
			case LevelRank.D:
				rankPic.spriteName = "rankD";
				break;
			case LevelRank.E:
				rankPic.spriteName = "rankE";
				break;
		}
	}
	
	/// <summary>
	/// Three phases run on the flags: counting up, waiting for a confirm, then payout. A confirm
	/// while counting jumps the labels straight to the targets.
	/// </summary>
	void Update() {
		if (startShowReward) {	
			if (InputManager.Instance.confirmButton || Input.GetMouseButtonDown(0)) {
				rewardMoney.text = targetrewardMoney.ToString();
				rewardGold.text = targetRewardGold.ToString();
				showMoney = targetrewardMoney;
				showGold = targetRewardGold;
				
				isRewardShowOver = true;
				startShowReward = false;
				
				return;
			}
			
			// The labels count up by 30 money and 3 gold per frame, clamped at the targets.
			if ((showMoney += 30) > targetrewardMoney) {
				showMoney = targetrewardMoney;
			}
			rewardMoney.text = showMoney.ToString();
			if ((showGold += 3) > targetRewardGold) {
				showGold = targetRewardGold;
			}
			rewardGold.text = showGold.ToString();
			// Check whether show is over
			if (showMoney == targetrewardMoney && showGold == targetRewardGold) {
				isRewardShowOver = true;
				startShowReward = false;
			}
		}
		
		// Once counting ends, the next confirm starts payout; the return stops that same press
		// from also reaching the payout branch.
		if (!startShowReward && isRewardShowOver && !startGiveReward) {
			if (InputManager.Instance.confirmButton || Input.GetMouseButtonDown(0)) {
				startGiveReward = true;	
				return;
			}
		}
		
		if (startGiveReward) {
			
			// Every rewardTime seconds, one coin animation takes up to 1000 money and one gold
			// animation up to 10 gold, e.g. 2500 money is paid as 1000, 1000, then 500.
			if (Time.time - startRewardTime > rewardTime) {
				startRewardTime = Time.time;
				
				if (showMoney > 0) {
					GameObject newCoinAnim = (GameObject)Instantiate(Resources.Load("GameItem/UICoinAnim"), new Vector3(rewardMoneyPic.transform.position.x, rewardMoneyPic.transform.position.y, rewardMoneyPic.transform.position.z - 1), new Quaternion());
					newCoinAnim.GetComponent<UICoinAnim>().coinType = UICoinAnim.type.Coin;
					newCoinAnim.GetComponent<UICoinAnim>().animationSpeed = 24;
					if (showMoney >= 1000) {
						newCoinAnim.GetComponent<UICoinAnim>().money = 1000;
						showMoney -= 1000;
					}
					else {
						newCoinAnim.GetComponent<UICoinAnim>().money = showMoney;
						showMoney = 0;
					}
					rewardMoney.text = showMoney.ToString();
				}
				
				if (showGold > 0) {
					GameObject newCoinAnim = (GameObject)Instantiate(Resources.Load("GameItem/UIGoldAnim"), new Vector3(rewardGoldPic.transform.position.x, rewardGoldPic.transform.position.y, rewardGoldPic.transform.position.z - 1), new Quaternion());
					newCoinAnim.GetComponent<UICoinAnim>().coinType = UICoinAnim.type.Gold;
					newCoinAnim.GetComponent<UICoinAnim>().animationSpeed = 24;
					if (showGold >= 10) {
						showGold -= 10;
						newCoinAnim.GetComponent<UICoinAnim>().money = 10;
					}
					else {
						newCoinAnim.GetComponent<UICoinAnim>().money = showGold;
						showGold = 0;
					}
					rewardGold.text = showGold.ToString();
				}
			}
			// A confirm hides the menu only once both counts are empty.
			if (showMoney == 0 && showGold == 0) {
				if (InputManager.Instance.confirmButton || Input.GetMouseButtonDown(0)) {
					fsm.SendEvent("HideMenu");
				}
			}
			
			// A confirm during payout adds the remaining amounts to the player at once and zeroes
			// the labels.
			if (InputManager.Instance.confirmButton || Input.GetMouseButtonDown(0)) {
				rewardMoney.text = "0";
				rewardGold.text = "0";
				DataManager.Instance.player.AddMoney(showMoney);
				DataManager.Instance.player.AddGold(showGold);
				showMoney = 0;
				showGold = 0;
				
				return;
			}
		}
	}
	
	public void StartShowReward() {
		startShowReward = true;
	}
}
