/*
 * Scores a finished boss rush. It records a new best time per mode and difficulty, shows the time
 * and a rank picked by time thresholds, grants gold from rank and difficulty, and saves through
 * the SpawnPoint0_Check spawn point.
 */
using UnityEngine;

public class BossRushRewardWindow : MonoBehaviour 
{
	public UILabel rewardGold;

	public UILabel totalTime; 

	public UISprite rankPic;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void ShowBossRushRewardWindow()
	{
		float curbossRushTime = GameMain.Instance.bossRushTime;
		
		// Best times sit four slots per mode, at index mode * 4 + difficulty, so mode 1 with
		// difficulty 2 uses slot 6. Only a shorter time replaces the stored one.
		if(curbossRushTime <
			GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode*4+(int)GameMain.Instance.gameDifficult])
		{
			GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode*4+(int)GameMain.Instance.gameDifficult] 
				= curbossRushTime;
		}
		
		UpdateBossRushTime(curbossRushTime);
		
		LevelRank rank = GetLevelRank(curbossRushTime);
		if(rank == LevelRank.S)
		{
			AchievementManager.Instance.achievementData.GetAchievement(400016);
		}
		ShowRankPic(rank);
		
		
		int rankInt = (int)rank;

		// The difficulty weight is 3 to the difficulty's power, and Double mode adds 20%. For rank
		// value 2 and difficulty 1: 300 * 3 + 10 * 2 * 3 = 960, or 1152 in Double.
		int difficultInt = (int)Mathf.Pow(3,(int)GameMain.Instance.gameDifficult);
		int rewardNum = 300 * (rankInt + 1) + 10 * rankInt * difficultInt;

		if(GameMain.Instance.gameMode == GameMode.Double)
			rewardNum = (int)(rewardNum * 1.2f);

		rewardGold.text = rewardNum.ToString();
		
		DataManager.Instance.player.AddGold(rewardNum);

		GameObject.Find("SpawnPoint0_Check").GetComponent<SpawnPoint>().SaveData(true);
	}
	
	public void OnButtonExit()
	{
		GameMain.Instance.gameDifficult = GameMain.Instance.specialGameDifficult;

		GameMain.Instance.gameMode = GameMode.Single;
		
		SpawnPoints.ExitGame();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private LevelRank GetLevelRank(float time)
	{
		// Times are in seconds with exclusive upper bounds: 299.9 is S, 300 is A, and 30 minutes
		// or more is E.
		if(time < 5 * 60 )//5分钟 
			return LevelRank.S;
		
		if(time < 10 * 60)
			return LevelRank.A;
		
		if(time < 15 * 60)
			return LevelRank.B;
		
		if(time < 20 * 60)
			return LevelRank.C;
		
		if(time < 30 * 60)
			return LevelRank.D;
		
		return LevelRank.E;
	}
	
	private void UpdateBossRushTime(float time)
	{
		// Formats hours:minutes:seconds:hundredths, two digits each. 3725.37 gives about
		// 01:02:05:37, with the last pair truncated, not rounded.
		string showString = string.Format("{0:00}", (int)(time/3600)); 
		showString += ":";
		time %= 3600;
		
		showString += string.Format("{0:00}",(int)(time / 60));
		showString += ":";
		time %= 60;
		
		showString += string.Format("{0:00}", (int)time);
		showString += ":";
		showString += string.Format("{0:00}", (int)((time - (int)time) * 100));
		totalTime.text = showString;
	}

	private void ShowRankPic(LevelRank rank)
	{
		switch(rank)
		{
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
}
