/*
 * Fills four UI labels for one selected achievement: its name and description, looked up by
 * itemID, the number of acquired achievements, and that number as a percentage of all
 * achievements.
 */
using UnityEngine;
/// <summary>
/// 成就信息显示。
/// </summary>


[System.Serializable]
public class AchievementInfo
{
	public UILabel achievementTitle;
	public UILabel achievementDesc;
	public UILabel total;
	public UILabel precentage;

	public void UpdateInfo(UIAchievement achievement)
	{
		achievementTitle.text = AchievementManager.Instance.achievementData.GetAchievementInfo(achievement.itemID).GetName();
		achievementDesc.text = AchievementManager.Instance.achievementData.GetAchievementInfo(achievement.itemID).GetDescirption();
		total.text = AchievementManager.Instance.achievementData.AquiredAchievement().ToString() ;
		// E.g. 3 acquired out of 12 gives 3/12*100 = 25, shown as "25.00%".
		precentage.text = ((float)AchievementManager.Instance.achievementData.AquiredAchievement()/(float)AchievementManager.Instance.achievementData.achievement.Count*100).ToString("0.00")+"%";
	}
}
