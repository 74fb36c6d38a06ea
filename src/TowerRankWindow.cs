/*
 * Result window for a tower run. It reads the reached level from the InitGameEvent PlayMaker FSM,
 * shows it next to the stored best, and pays and saves a gold reward. Best levels are stored per
 * game mode and difficulty at index mode*4 + difficulty, so mode 1, difficulty 2 uses slot 6.
 */
using UnityEngine;

public class TowerRankWindow : MonoBehaviour
{
	public PlayMakerFSM TowerFsm;
	public UILabel reachLevelLabel;
	public UILabel bestLevelLabel;
	public UILabel moenyLabel;
	public UILabel dieLabel;
	public UILabel passLabel;
	
	public GameObject levelUp;
	
	private void Start ()
	{
		GameObject fsm = GameObject.Find("InitGameEvent");
		if (fsm)
		{
			TowerFsm = fsm.GetComponent<PlayMakerFSM>();
		}
	}
	
	public void ShowWindow()
	{
		int curLevel = TowerFsm.FsmVariables.GetFsmInt("Level").Value;
		
		if (curLevel == 100)
		{
			dieLabel.enabled = false;
			passLabel.enabled = true;
		}
		else
		{
			dieLabel.enabled = true;
			passLabel.enabled = false;
		}
		
		bestLevelLabel.text = (GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode*4+(int)GameMain.Instance.gameDifficult]).ToString();
		reachLevelLabel.text = curLevel.ToString();
		// The reward is 1000 per full ten levels plus 11(m+1)² - 44(m+1) + 44, where m is the
		// level mod 10. Level 23 gives 2000 + 44 = 2044, and level 100 gives 10000 + 11 = 10011.
		int curModLevel = curLevel % 10;
		float levelPerMoney = 11 * Mathf.Pow((curModLevel+1), 2) - 44 * (curModLevel+1) + 44;
		int money = (curLevel / 10) * 1000 + (int)levelPerMoney;
		moenyLabel.text = money.ToString();
		
		DataManager.Instance.player.AddGold(money);
		
		GameObject.Find("SpawnPoint0_Check").GetComponent<SpawnPoint>().SaveData(true);
		
	}
	
	public void UpdateBestLevelNumber()
	{
		int curLevel = TowerFsm.FsmVariables.GetFsmInt("Level").Value;
		if (curLevel > GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode*4+(int)GameMain.Instance.gameDifficult])
		{
			GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode*4+(int)GameMain.Instance.gameDifficult] = curLevel;
			levelUp.SetActive(true);
			bestLevelLabel.text = curLevel.ToString();			
		}
	}
	
	public void ExitGame()
	{
		GameMain.Instance.gameMode = GameMode.Single;
		GameMain.Instance.gameDifficult = GameMain.Instance.specialGameDifficult;
		
		SpawnPoints.ExitGame();
	}
	
	
	// Update is called once per frame
	void Update ()
	{
	}
}
