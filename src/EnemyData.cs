/*
 * Stores the enemy roster as a Unity asset. Each EnemyStat carries an enemyID, which the getters
 * use directly as a list index, and an enemyRefID, which UnlockEnemy and the kill counters match
 * against and turn into an enemyID through GetEnemyIDByRef. Demo mode disables enemies that are
 * off the whitelist, and unlocking posts a notification for each newly enabled entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EnemyData : ScriptableObject
{
    public List<EnemyStat> enemys;

    public EnemyData()
    {

    }
    
    /// <summary>
    /// Acts only in demo mode, and only ever disables entries.
    /// </summary>
    public void CheckIntegrity()
    {
        if (GlobalSystemData.IsDemo())
        {
            foreach (EnemyStat stat in enemys)
            {
                bool isWhiteList = GlobalSystemData.IsWhiteListEnemy(stat.enemyID);
                if (!isWhiteList)
                {
                    stat.isEnable = false;
                }
            }
        }
    }

    /// <summary>
    /// Enables every disabled entry whose enemyRefID matches, not only the first, and posts one
    /// notification for each entry it enables. Entries that are already enabled are skipped
    /// silently.
    /// </summary>
    public void UnlockEnemy(int _enemyRefID)
    {
        foreach (EnemyStat stat in enemys)
        {
            if (stat.enemyRefID == _enemyRefID && !stat.isEnable)
            {
                stat.isEnable = true;
                GameMain.Instance.UI.notificationWindow.AddEnemyNote(stat.enemyID);
            }
        }
    }

    /// <summary>
    /// Returns the first match's enemyID, or -1 when no entry has that reference.
    /// </summary>
    public int GetEnemyIDByRef(int _enemyRefID)
    {
        foreach (EnemyStat stat in enemys)
        {
            if (stat.enemyRefID == _enemyRefID)
            {
                return stat.enemyID;
            }
        }
        return -1;
    }

    public string GetName(int id)
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return enemys[id].name;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return enemys[id].name_en;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            return enemys[id].name_jp;
        }
        return null;
    }

    public string GetDescription(int id)
    {
        if (GameMain.Instance.gameLanguage == GameLanguage.Chinese)
        {
            return enemys[id].desc;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.English)
        {
            return enemys[id].desc_en;
        }
        else if (GameMain.Instance.gameLanguage == GameLanguage.Japan)
        {
            return enemys[id].desc_jp;
        }
        return null;
    }
    public string GetAnimation(int id)
    {
        return enemys[id].animation;
    }
    public float GetOffSetX(int id)
    {
        return enemys[id].offsetX;
    }
    public float GetOffSetY(int id)
    {
        return enemys[id].offsetY;
    }
    public float GetScaleX(int id)
    {
        return enemys[id].scaleX;
    }
    /// <summary>
    /// The parameter is a reference ID. It is mapped to an enemyID, and that ID is used as the list
    /// index, so the roster must be ordered with enemyID equal to position. An unmatched reference
    /// gives -1, and indexing with -1 throws.
    /// </summary>
    public void AddTotalKillTimes(int enemyID)
    {
        int index = GetEnemyIDByRef(enemyID);
        enemys[index].totalKillTimes++;
    }
    /// <summary>
    /// Uses the same reference-to-index mapping as AddTotalKillTimes.
    /// </summary>
    public int GetEnemyTotalKillTimes(int enemyID)
    {
        int index = GetEnemyIDByRef(enemyID);
        return enemys[index].totalKillTimes;
    }
    public float GetScaleY(int id)
    {
        return enemys[id].scaleY;
    }
}
[System.Serializable]
public class EnemyStat
{
    public int enemyID;
    public int enemyRefID;
    public string name = String.Empty;
    public string name_en = String.Empty;
    public string name_jp = String.Empty;
    public string animation = String.Empty;
    public bool isEnable;
    public int attackLevel;
    public int defenseLevel;
    public int skillLevel;
    public int hpLevel;
    public int totalLevel;
    public string desc = String.Empty;
    public string desc_en = String.Empty;
    public string desc_jp = String.Empty;
    public float offsetX = 0f;
    public float offsetY = 0f;
    public float scaleX = 1;
    public float scaleY = 1;
    public int totalKillTimes;
    public EnemyStat()
    {

    }
}
