/*
 * Tests of achievements driven through the game's own paths. PickUpCoins builds a reward coin that
 * arrives at the money counter. The tests then check achievement flags, money, the notification
 * queue and saved files, and they also exercise the achievement window, a PlayMaker
 * CheckAchievement action, the gallery's locks and a console command. Info and Notes are the two
 * read helpers: one looks up an achievement's record, the other counts queued notifications. Most
 * tests call PickUpCoins first, so that achievement 1 is already held when they check.
 */
using System.IO;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	static Achievement Info(int id) { return AchievementManager.Instance.achievementData.GetAchievementInfo(id); }

	/// <summary>
	/// Counts queued notifications matching both type and id, so 1 means the award was announced
	/// exactly once and 0 means not at all.
	/// </summary>
	static int Notes(NotificationWindow.NotifcationType type, int id)
	{
		return GameMain.Instance.UI.notificationWindow.notificationQueue.Count(n => n.type == type && n.id == id);
	}

	/// <summary>A reward coin of the given value flying to the money counter and arriving.</summary>
	static void PickUpCoins(int money)
	{
		// The money counter is found by this name; it is created only when absent, so repeated
		// pickups in one test reuse the same object.
		if (GameObject.Find("Sprite (money2)") == null) new GameObject("Sprite (money2)");
		GameObject coin = new GameObject("Coin");
		// The coin is kept inactive while its components and fields are set, so its enable-time
		// code already sees coinType and money when SetActive(true) runs.
		coin.SetActive(false);
		coin.AddComponent<Animation>();
		UICoinAnim anim = coin.AddComponent<UICoinAnim>();
		anim.coinType = UICoinAnim.type.Coin;
		anim.money = money;
		coin.SetActive(true);
		// Callers rely on this single frame for the coin to arrive and be counted before they
		// assert.
		Engine.Frame();
	}

	[Fact]
	public void CoinsPastTheFirstTierEarnTheAchievementWithItsRewardAndTheyAreSaved()
	{
		int money = DataManager.Instance.player.GetMoney();
		PickUpCoins(1000);

		// 1000 coins pass only the first tier: achievement 1 is earned and 2 is not. Money rises
		// by 1100, the 1000 picked up plus achievement 1's reward of 100, and totalCoins also
		// reads 1100.
		Assert.True(Info(1).enable);
		Assert.False(Info(2).enable);
		Assert.Equal(money + 1100, DataManager.Instance.player.GetMoney());
		Assert.Equal(1100, GameDataManager.Instance.gameData.totalCoins);
		Assert.Equal(1, Notes(NotificationWindow.NotifcationType.ObtainAchievement, 1));
		// The achievement file already exists on award, before the explicit AutoSave below.
		Assert.True(File.Exists(Path.Combine(SaveDir, "GlobalSave", "AchievementData.xml")));
		SaveDataManager.Instance.AutoSave();

		// After Reboot, achievement 1 is still held and AquiredAchievement counts exactly one.
		Reboot();
		Assert.True(Info(1).enable);
		Assert.Equal(1, AchievementManager.Instance.achievementData.AquiredAchievement());
		// Load throws if GameData.xml is missing or not well-formed XML, so this line is itself
		// the check.
		new System.Xml.XmlDocument().Load(Path.Combine(SaveDir, "GlobalSave", "GameData.xml"));
		AchievementWindow window = Wire.Window<AchievementWindow>("AchievementWindow");
		window.fsm.Fsm.AddState("ItemShowOver");
		Engine.Frame();
		// The total label shows totalCoins as text, the 1100 from the pickup before the reboot.
		Assert.Equal("1100", window.labelTotalMoney.text);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AnAchievementAlreadyHeldIsNotAwardedAgain()
	{
		// The first pickup earns achievement 1 before money is read, so the second pickup's gain
		// is measured alone.
		PickUpCoins(1000);
		int money = DataManager.Instance.player.GetMoney();

		ConsoleWindow.Open().Submit("unlockachiv-1");
		PickUpCoins(1000);

		// The second 1000-coin pickup adds only its 1000, with no second reward of 100, and the
		// notification count stays at one.
		Assert.Equal(money + 1000, DataManager.Instance.player.GetMoney());
		Assert.Equal(1, Notes(NotificationWindow.NotifcationType.ObtainAchievement, 1));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheWindowListsTheAchievementsByGroupAndShowsTheFirst()
	{
		PickUpCoins(1000);
		AchievementWindow window = Wire.Window<AchievementWindow>("AchievementWindow");
		// Builds the cell the list clones: a collider, key navigation and a UIAchievement whose
		// ring rotates. The info panel then gets its four labels.
		GameObject cell = Engine.NewPrefab("UI/AchievementItem");
		cell.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		cell.AddComponent<UIButtonKeys>();
		Wire.Fill(cell.AddComponent<UIAchievement>(), 1);
		cell.GetComponent<UIAchievement>().ring.gameObject.AddComponent<AutoRotation>();
		window.achievementList.newItem = cell;
		AchievementInfo info = window.achievementInfo;
		info.achievementTitle = Wire.Child(window.gameObject, "Title").AddComponent<UILabel>();
		info.achievementDesc = Wire.Child(window.gameObject, "Desc").AddComponent<UILabel>();
		info.total = Wire.Child(window.gameObject, "Total").AddComponent<UILabel>();
		info.precentage = Wire.Child(window.gameObject, "Share").AddComponent<UILabel>();
		Engine.Frame();

		window.UpdateAchievementList();

		// Item order: ids 1 to 40, then a group starting 200003, 200004, 200008, and 400016 last,
		// for 66 items in all.
		int[] ids = window.achievementList.item.Select(i => i.GetComponent<UIAchievement>().itemID).ToArray();
		Assert.Equal(Enumerable.Range(1, 40), ids.Take(40));
		Assert.Equal(new[] { 200003, 200004, 200008 }, ids.Skip(40).Take(3));
		Assert.Equal(400016, ids.Last());
		Assert.Equal(66, ids.Length);
		Assert.Equal("trophy_1", window.achievementList.item[0].GetComponent<UIAchievement>().icon.spriteName);
		Assert.Equal("askx", window.achievementList.item[1].GetComponent<UIAchievement>().icon.spriteName);
		Assert.Same(window.achievementList.item[0], UICamera.selectedObject);
		Assert.Equal("Achievement 1", info.achievementTitle.text);
		Assert.Equal("1", info.total.text);
		// The share is held over listed: 1 of 66 is 0.01515, shown as 1.52%.
		Assert.Equal("1.52%", info.precentage.text);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void CheckAchievementSendsTheEventOfTheAchievementsState()
	{
		// Check runs CheckAchievement on achievement 1: Held leads to Open and Missing leads to
		// Closed. The global Check transition lets the same event re-run it from any state.
		GameObject gate = new GameObject("Gate");
		PlayMakerFSM fsm = gate.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Idle");
		fsm.Fsm.AddState("Check", new CheckAchievement { achievementID = new FsmInt(1), trueEvent = new FsmEvent("Held"), falseEvent = new FsmEvent("Missing") });
		fsm.Fsm.AddState("Open");
		fsm.Fsm.AddState("Closed");
		fsm.Fsm.AddTransition("Check", "Held", "Open");
		fsm.Fsm.AddTransition("Check", "Missing", "Closed");
		fsm.Fsm.AddGlobalTransition("Check", "Check");
		Engine.Frame();

		fsm.SendEvent("Check");
		Engine.Frame();
		Assert.Equal("Closed", fsm.ActiveStateName);

		// Once the pickup earns achievement 1, the same event leads to Open instead of Closed.
		PickUpCoins(1000);
		fsm.SendEvent("Check");
		Engine.Frame();
		Assert.Equal("Open", fsm.ActiveStateName);
	}

	[Fact]
	public void TheGalleryLocksAnimationsWhoseAchievementIsNotHeld()
	{
		PickUpCoins(1000);
		AudioClip reject = new AudioClip();
		PlayMakerFSM gallery = new GameObject("Gallery").AddComponent<PlayMakerFSM>();
		gallery.Fsm.AddState("Idle");
		gallery.Fsm.AddState("Play");
		gallery.Fsm.AddGlobalTransition("Play", "Play");
		// Each entry is built inactive and activated after its fields are set. Its button sends
		// Play to the gallery FSM and carries a UIButtonSound.
		UIAnimation Entry(int animation, int achievement)
		{
			GameObject go = Wire.Child(gallery.gameObject, "Animation" + animation);
			go.SetActive(false);
			UIAnimation entry = go.AddComponent<UIAnimation>();
			entry.animationId = animation;
			entry.achievementID = achievement;
			entry.audioClipReject = reject;
			entry.aniamtionLock = Wire.Child(go, "Lock").AddComponent<UISprite>();
			UIButtonSendFsmEvent send = go.AddComponent<UIButtonSendFsmEvent>();
			send.fsm = gallery;
			send.eventName = "Play";
			go.AddComponent<UIButtonSound>();
			go.SetActive(true);
			return entry;
		}
		// Entry 1 needs held achievement 1, while entry 2 needs unheld achievement 2. Both -1
		// entries name no achievement, yet the assertions show animation 9 locked and 3 open.
		UIAnimation earned = Entry(1, 1), locked = Entry(2, 2), ending = Entry(9, -1), free = Entry(3, -1);
		Engine.Frame();

		Assert.False(earned.aniamtionLock.enabled);
		Assert.False(free.aniamtionLock.enabled);
		Assert.True(locked.aniamtionLock.enabled);
		Assert.True(ending.aniamtionLock.enabled);
		// A locked entry's button sound becomes the reject clip, and clicking it sends no Play, so
		// the gallery stays Idle.
		Assert.Same(reject, locked.GetComponent<UIButtonSound>().audioClip);
		UICamera.Click(locked.gameObject);
		Assert.Equal("Idle", gallery.ActiveStateName);
		UICamera.Click(earned.gameObject);
		Assert.Equal("Play", gallery.ActiveStateName);
	}

	[Fact]
	public void AnItemAchievementOffTheDemosWhiteListIsNotAwarded()
	{
		// Per the test's name, achievement 300013 is off the demo's white list. Getting item 28
		// therefore queues no notification, leaves Hun's points alone and keeps the achievement
		// disabled.
		int points = DataManager.Instance.player.GetPoint(CurPlayer.Hun);

		ConsoleWindow.Open().Submit("getitem-28-1");

		Assert.Equal(0, Notes(NotificationWindow.NotifcationType.ObtainAchievement, 300013));
		Assert.Equal(points, DataManager.Instance.player.GetPoint(CurPlayer.Hun));
		Assert.False(Info(300013).enable);
		Assert.Empty(Debug.Errors);
	}
}
