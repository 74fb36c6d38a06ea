using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	static Achievement Info(int id) { return AchievementManager.Instance.achievementData.GetAchievementInfo(id); }

	static int Notes(NotificationWindow.NotifcationType type, int id)
	{
		return GameMain.Instance.UI.notificationWindow.notificationQueue.Count(n => n.type == type && n.id == id);
	}

	/// <summary>A reward coin of the given value flying to the money counter and arriving.</summary>
	static void PickUpCoins(int money)
	{
		if (GameObject.Find("Sprite (money2)") == null) new GameObject("Sprite (money2)");
		GameObject coin = new GameObject("Coin");
		coin.SetActive(false);
		coin.AddComponent<Animation>();
		UICoinAnim anim = coin.AddComponent<UICoinAnim>();
		anim.coinType = UICoinAnim.type.Coin;
		anim.money = money;
		coin.SetActive(true);
		Engine.Frame();
	}

	[Fact]
	public void CoinsPastTheFirstTierEarnTheAchievementWithItsRewardAndItIsSaved()
	{
		int money = DataManager.Instance.player.GetMoney();
		PickUpCoins(1000);

		Assert.True(Info(1).enable);
		Assert.False(Info(2).enable);
		Assert.Equal(money + 1100, DataManager.Instance.player.GetMoney());
		Assert.Equal(1100, GameDataManager.Instance.gameData.totalCoins);
		Assert.Equal(1, Notes(NotificationWindow.NotifcationType.ObtainAchievement, 1));
		Assert.True(File.Exists(Path.Combine(SaveDir, "GlobalSave", "AchievementData.xml")));

		Reboot();
		Assert.True(Info(1).enable);
		Assert.Equal(1, AchievementManager.Instance.achievementData.AquiredAchievement());
		Assert.Empty(Debug.Errors);
	}
}
