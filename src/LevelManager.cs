using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Owns the level table, the current level and the running grade of the level being played
/// (tempGrade: time, damage taken, score, combos). Each scene load whose name is a level of the
/// table starts a new grade.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public LevelData levelData;
	public int curLevelID;
	public LevelGrade tempGrade;

	/// <summary>
	/// The kinds of the last attacks that fed the combo meter, newest last.
	/// </summary>
	List<int> recentAttacks = new List<int>();
	const int RECENT_ATTACKS = 5;

	static LevelManager s_Instance = null;
	public LevelManager()
	{
		s_Instance = this;
	}

	static string dir = "GameData/LevelData";

	public static LevelManager Instance
	{
		get{ return s_Instance; }
	}

	void Awake()
	{
		Init();
		ResetGrade();
	}

	public void Init()
	{
		LevelData loadLevelData = (LevelData)Resources.Load(dir, typeof(LevelData));
		levelData = (LevelData)Instantiate(loadLevelData);
		Debug.Log("Level table loaded: " + levelData.level.Count + " levels");
	}

	void OnLevelWasLoaded(int level)
	{
		foreach (Level _level in levelData.level)
		{
			if (_level.levelName == Application.loadedLevelName)
			{
				curLevelID = _level.levelID;
				ResetGrade();
				return;
			}
		}
	}

	/// <summary>
	/// A fresh grade for the level starting now: no time, damage or score yet.
	/// </summary>
	void ResetGrade()
	{
		tempGrade = new LevelGrade();
		tempGrade.difficulty = GameMain.Instance.gameDifficult;
		tempGrade.startTime = Time.time;
		tempGrade.bestTime = 0;
		tempGrade.damage = 0;
		recentAttacks.Clear();
	}

	void Update()
	{
		// The time spent in the level so far; the result screen reads it as the finish time.
		tempGrade.bestTime = Time.time - tempGrade.startTime;
	}

	/// <summary>
	/// How far the story has come: the current level's base ID (10805 gives 10800).
	/// </summary>
	public int GetCurProgress()
	{
		return curLevelID / 100 * 100;
	}

	/// <summary>
	/// The chapter number of the current level (10805 gives 8, 90106 gives 1, 0 gives 0).
	/// </summary>
	public int GetCurrentLevel()
	{
		return curLevelID / 100 % 100;
	}

	/// <summary>
	/// The level's score is the damage dealt.
	/// </summary>
	public void CalculateAttScores(int damage, AttackProperty attackProperty)
	{
		tempGrade.skillCombo += damage;
	}

	/// <summary>
	/// The variety factor of a hit on the combo meter: 1 for an attack kind not among the last
	/// five, 0.2 less for each time it is, down to 0.2. The hit then joins the last five.
	/// </summary>
	public float GetComboQuality(AttackProperty attackProperty)
	{
		return AddAttack(attackProperty.skillID);
	}

	/// <summary>
	/// Shang's sword attacks join the last five by their quality ID, as they carry no skill of
	/// their own.
	/// </summary>
	public void ComboQualityAddAttack_Shang(AttackQualityID attack)
	{
		AddAttack(1000 + (int)attack);
	}

	float AddAttack(int kind)
	{
		int repeats = 0;
		foreach (int recent in recentAttacks)
		{
			if (recent == kind)
				repeats++;
		}
		recentAttacks.Add(kind);
		if (recentAttacks.Count > RECENT_ATTACKS)
			recentAttacks.RemoveAt(0);
		return Mathf.Max(0.2f, 1f - 0.2f * repeats);
	}
}
