/*
 * Stores the level list as a Unity asset and finds levels by ID or by the loaded scene's name.
 * Each Level owns four grade records, one per difficulty, plus two 16-entry event switch arrays,
 * and sorts by levelID through IComparable. LevelGrade holds one difficulty's score thresholds and
 * results, and its Copy moves one record's values into another.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LevelData:ScriptableObject
{
    public List<Level> level;

    public LevelData()
    {
        
    }

    /// <summary>
    /// Linear search that returns the first level with that ID, or null when none matches.
    /// </summary>
    public Level GetLevel(int id)
    {
        foreach (Level _level in level)
        {
            if (_level.levelID == id)
                return _level;
        }
        return null;
    }

    /// <summary>
    /// Matches Application.loadedLevelName, the name of the most recently loaded scene, against
    /// levelName; with no match it logs an error and returns -1.
    /// </summary>
    public int GetCurLevelId()
    {
        foreach (Level _level in level)
        {
            if (_level.levelName == Application.loadedLevelName)
                return _level.levelID;
        }

        Debug.LogError("Dont have level " + Application.loadedLevelName);
        return -1;
    }

    /// <summary>
    /// When the scene is not listed, this asks GetLevel for ID -1, which gives null unless some
    /// level has that ID.
    /// </summary>
    public Level GetCurLevel()
    {
        return GetLevel(GetCurLevelId());
    }
}

[System.Serializable]
public class Level : IComparable
{
    public int levelID;
    public string levelName;
    public LevelGrade[] levelGrade;
    public bool levelGradeFoldout;
    public bool enable = false;
    public bool enableAnim = false;
    public bool[] eventSwitch;
    public bool eventSwitchFoldout;
    public bool[] eventSwitchTemp;
    public bool eventSwitchTempFoldout;
    public ActPlayer actPlayer;
    public float cameraSize;
    public LevelType levelType;

    public Level()
    {
        levelName = "null";
        // Four grades, with entries 0 to 3 set to Level1 through Level4, so the index follows
        // difficulty order.
        levelGrade = new LevelGrade[4];
        for (int i = 0; i < 4; i++)
        {
            levelGrade[i] = new LevelGrade();
        }

        levelGrade[0].difficulty = GameDifficult.Level1;
        levelGrade[1].difficulty = GameDifficult.Level2;
        levelGrade[2].difficulty = GameDifficult.Level3;
        levelGrade[3].difficulty = GameDifficult.Level4;

        levelGradeFoldout = false;       
        enable = false;
        enableAnim = false;

        eventSwitch = new bool[16];
        for (int i = 0; i < 16; i++)
        {
            eventSwitch[i] = false;
        }
        eventSwitchFoldout = false;
        eventSwitchTemp = new bool[16];
        for (int i = 0; i < 16; i++)
        {
            eventSwitchTemp[i] = false;
        }
        eventSwitchTempFoldout = false;
        actPlayer = ActPlayer.Both;
        cameraSize = 8f;
    }

    /// <summary>
    /// Orders by levelID ascending, so sorting a list of levels puts lower IDs first, and equal IDs
    /// compare as 0. A null or non-Level argument makes the cast give null, and the resulting
    /// exception is rethrown as a plain Exception with the same message.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            int flag;
            Level _obj = obj as Level;
            if (this.levelID < _obj.levelID)
            {
                flag = -1;
            }
            else if (this.levelID == _obj.levelID)
            {
                flag = 0;
            }
            else
            {
                flag = 1;
            }

            return flag;
        }
        catch (Exception e)
        {

            throw new Exception(e.Message);
        }
      
    }


    
}
/// <summary>
/// Level grade.
/// </summary>
[System.Serializable]
public class LevelGrade
{
    public bool levelGradeFoldout;
    public GameDifficult difficulty;
    public int[] rankScores;
    public float standardTime;
    public LevelRank rank;
    public int scores;
    public float startTime;
    public float endTime;
    public float bestTime;
    public float damage;
    public int deathTimes;
    public int maxCombo;
    public int skillCombo;
    public int clearanceTimes;
    public LevelGrade()
    {
        levelGradeFoldout = false;
        difficulty = GameDifficult.Level1;
        // Six ascending score thresholds, from 1000 up to 100000.
        rankScores = new int[6];
        rankScores[0] = 1000;
        rankScores[1] = 5000;
        rankScores[2] = 10000;
        rankScores[3] = 30000;
        rankScores[4] = 50000;
        rankScores[5] = 100000;
        rank = LevelRank.Null;
        scores = 0;
        startTime = 0f;
        endTime = 0f;
        standardTime = 600f;
        bestTime = 9999f;
        damage = 9999f;
        deathTimes = 0;
        maxCombo = 0;
        skillCombo = 0;
        clearanceTimes = 0;
    }
    /// <summary>
    /// Copies every field, but copies rankScores entry by entry only up to the shorter array. With
    /// 6 entries here and 4 in the source, entries 0 to 3 are overwritten and entries 4 and 5 keep
    /// their values. This object keeps its own array.
    /// </summary>
    public void Copy(LevelGrade _levelGrade)
    {
        levelGradeFoldout = _levelGrade.levelGradeFoldout;
        difficulty = _levelGrade.difficulty;
        for (int i = 0, length = Mathf.Min(rankScores.Length, _levelGrade.rankScores.Length); i < length; i++)
        {
            rankScores[i] = _levelGrade.rankScores[i];
        }
        standardTime = _levelGrade.standardTime;
        rank = _levelGrade.rank;
        scores = _levelGrade.scores;
        startTime = _levelGrade.startTime;
        endTime = _levelGrade.endTime;
        bestTime = _levelGrade.bestTime;
        damage = _levelGrade.damage;
        deathTimes = _levelGrade.deathTimes;
        maxCombo = _levelGrade.maxCombo;
        skillCombo = _levelGrade.skillCombo;
        clearanceTimes = _levelGrade.clearanceTimes;
    }
}
