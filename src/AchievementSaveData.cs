/*
 * Holds one save record per achievement, built in list order, and passes Save, Load and Copy to
 * each record in turn.
 */
using UnityEngine;

public class AchievementSaveData
{
    public AchievementSave[] achievementSave;

    public AchievementSaveData()
    {

        // Sized once from the achievement list's count at construction.
        achievementSave = new AchievementSave[AchievementManager.Instance.achievementData.achievement.Count];

        for (int i = 0; i < achievementSave.Length; i++)
        {
            achievementSave[i] = new AchievementSave();
            achievementSave[i].Init(i);
        }
    }
    public void Save()
    {
        for (int i = 0; i < achievementSave.Length; i++)
        {
            achievementSave[i].Save();
        }
    }
    public void Load()
    {
        for (int i = 0; i < achievementSave.Length; i++)
        {
            achievementSave[i].Load();
        }
    }
    /// <summary>
    /// Walks this array's length, so _Data must hold at least as many records.
    /// </summary>
    public void Copy(AchievementSaveData _Data)
    {
        for (int i = 0; i < achievementSave.Length; i++)
        {
            achievementSave[i].Copy(_Data.achievementSave[i]);
        }
    }
}
