using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievement table. Achievements are looked up by ID. Awarding one enables it once, notifies,
/// pays its rewards and saves the achievement progress.
/// </summary>
public class AchievementData : ScriptableObject
{
    public List<Achievement> achievement;

    /// <summary>
    /// Awarded when every story level's achievement is held.
    /// </summary>
    const int ALL_LEVELS_DEFEATED = 200019;

    public AchievementData()
    {

    }

    /// <summary>
    /// In the demo build, every achievement off the white list is disabled.
    /// </summary>
    public void CheckIntegrity()
    {
        if (GlobalSystemData.IsDemo())
        {
            foreach (Achievement a in achievement)
            {
                if (!GlobalSystemData.IsWhiteListAchievement(a.ID))
                {
                    a.enable = false;
                }
            }
        }
    }

    /// <summary>
    /// Null when no achievement has the ID.
    /// </summary>
    public Achievement GetAchievementInfo(int id)
    {
        foreach (Achievement a in achievement)
        {
            if (a.ID == id)
                return a;
        }
        return null;
    }

    /// <summary>
    /// Only the first award notifies and pays: an achievement already held gets nothing, nor does
    /// one the demo disables (CheckIntegrity would take it back at the next save).
    /// </summary>
    public void GetAchievement(int id)
    {
        Achievement a = GetAchievementInfo(id);
        if (a == null || a.enable || (GlobalSystemData.IsDemo() && !GlobalSystemData.IsWhiteListAchievement(id)))
        {
            return;
        }
        a.enable = true;
        GameMain.Instance.UI.notificationWindow.AddAchievementNote(id);

        if (a.rewardItemId != -1)
        {
            ItemManager.Instance.itemData.AcquireItem(a.rewardItemId);
        }
        if (a.rewardCoin != 0)
        {
            DataManager.Instance.player.AddMoney(a.rewardCoin);
        }
        if (a.rewardHunPoint != 0)
        {
            DataManager.Instance.player.AddPoint(a.rewardHunPoint, CurPlayer.Hun);
        }
        if (a.rewardShangPoint != 0)
        {
            DataManager.Instance.player.AddPoint(a.rewardShangPoint, CurPlayer.Shang);
        }

        AchievementManager.Instance.Achievement_UnlockAchievement(id);
        AchievementManager.Instance.Save();
    }

    public int AquiredAchievement()
    {
        int count = 0;
        foreach (Achievement a in achievement)
        {
            if (a.enable)
                count++;
        }
        return count;
    }

    public bool isAllLevelDefeated()
    {
        Achievement a = GetAchievementInfo(ALL_LEVELS_DEFEATED);
        return a != null && a.enable;
    }
}
