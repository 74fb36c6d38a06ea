/*
 * Keeps lifetime totals in a GameData object that is saved through a SaveLoadManager bound to
 * GlobalSave/GameData. Awake builds the manager and loads at once, creating a new GameData when no
 * file exists. Save serializes before writing, and Load reads the file before deserializing, so
 * each pair must stay in that order. Most Add methods update a total first and then ask
 * AchievementManager to check it.
 */
using UnityEngine;

public class GameDataManager : MonoBehaviour {

	public  GameData 		gameData;
	private SaveLoadManager	saveLoadManager;
	
	static GameDataManager s_Instance = null;
	public GameDataManager()
	{
		s_Instance = this;
	}
	
	static string xmlDIR = "GlobalSave";
	static string xmlFile = "GameData";
	
	void Awake()
	{
		Init();
	}
	
	public void Init()
	{
		saveLoadManager = new SaveLoadManager(xmlDIR, xmlFile, true);
		
		Load ();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	public void Save()
	{
		Debug.Log("Save Game Data");
		saveLoadManager.SerializeObject(gameData, typeof(GameData));
		saveLoadManager.CreateXML();
	}
	
	public void Load()
	{
		if( saveLoadManager.isXMLExit() )
		{
			Debug.Log("Game Data Load from XML");
			saveLoadManager.LoadXML();
			gameData = (GameData)saveLoadManager.DeserializeObject(typeof(GameData));
		}
		else
		{
			Debug.Log("New GameData");
			gameData = new GameData();
		}
	}

	public void AddPlayTime(float time)
	{
		// Negative amounts are ignored; the coin, gold and point adders have no such guard.
		if( time < 0 ) return;
		gameData.totalTime += time;
	}

	public void AddTotalCoins(int num)
	{
		gameData.totalCoins += num;
		AchievementManager.Instance.Achievement_Coins ();
	}
	public void AddTotalGold(int num)
	{
		gameData.totalGold += num;
		AchievementManager.Instance.Achievement_Gold ();
	}
	public void AddHunPoint(int num)
	{
		gameData.totalHunPoint += num;
		AchievementManager.Instance.Achievement_HunPoints ();
	}
	public void AddShangPoint(int num)
	{
		gameData.totalShangPoint += num;
		AchievementManager.Instance.Achievement_ShangPoints ();
	}
	public void AddTotalDeath()
	{
		gameData.totalDeath ++;
		AchievementManager.Instance.Achievement_PlayerDead ();
	}
	public void AddEXCount()
	{
		gameData.EXCount ++;
		AchievementManager.Instance.Achievement_EXStart ();
	}
	/// <summary>
	/// Unlike its neighbours, this adder triggers no achievement check.
	/// </summary>
	public void AddTotalKill(int num)
	{
		gameData.totalKill += num;
	}
	public void AddEnemyKill(int enemyID)
	{
		gameData.enemyKill[ enemyID ] ++;
		AchievementManager.Instance.Achievement_KillEnemy (enemyID);
	}
	
	public static GameDataManager Instance
	{
		get{return s_Instance;}
	}
}
