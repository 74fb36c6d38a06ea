/*
 * Mirrors one achievement's enable flag for saving: Init takes the ID from list position index,
 * Save copies the live flag in, and Load writes it back.
 */
using UnityEngine;

[System.Serializable]
public class AchievementSave :Save
{
    public int ID;
    public int index;
    public AchievementSave()
    {

    }
    public void Init(int _index)
    {
        index = _index;
        ID = AchievementManager.Instance.achievementData.achievement[index].ID;
    }

    public void Save()
    {
        enable = AchievementManager.Instance.achievementData.GetAchievementInfo(ID).enable;
    }

    public void Load()
    {
        AchievementManager.Instance.achievementData.GetAchievementInfo(ID).enable = enable;
    }
    /// <summary>
    /// Copies ID and enable only; index keeps its value.
    /// </summary>
    public void Copy(AchievementSave _achievement)
    {
        ID = _achievement.ID;
        enable = _achievement.enable;
    }
}
