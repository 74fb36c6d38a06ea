/*
 * Drives the difficulty window, the save and load menu, the save point and the title's Continue
 * button through the handlers their UI calls, on objects built and wired here. It checks both the
 * game's data and the XML slot files under SaveDir. Each window's FSM gets one state per event it
 * may send, so its active state name shows the window's last decision: NextStep or HideMenu when
 * it goes ahead, ShowConfirm when it asks, and ItemShowOver or Title when it refuses. Slot 0 is
 * the autosave. Reboot between writing and reading makes the second half run as a new start of the
 * game on the same files.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// New game, save, load, autosave, continue and the slot display, each from the handler the game's UI
/// calls, on windows built as their scenes hold them; what one boot saves, the next reads back.
/// </summary>
public class SaveTests : GameTest
{
	/// <summary>
	/// Slot files sit under SaveDir/Save, so slot 2 is SaveDir/Save/SaveData2.xml; id 0 is the file
	/// the autosave checks read.
	/// </summary>
	string SlotFile(int id) { return Path.Combine(SaveDir, "Save", "SaveData" + id + ".xml"); }

	/// <summary>
	/// The first state added is where the FSM rests until an event arrives. Each event then gets a
	/// state of the same name, reached from anywhere by a global transition, so ActiveStateName
	/// always names the last event the window sent.
	/// </summary>
	static PlayMakerFSM States(PlayMakerFSM fsm, string first, params string[] events)
	{
		fsm.Fsm.AddState(first);
		foreach (string e in events)
		{
			fsm.Fsm.AddState(e);
			fsm.Fsm.AddGlobalTransition(e, e);
		}
		return fsm;
	}

	/// <summary>Makes the object a save slot button: labels, pictures, the spinning ring, the localized
	/// difficulty.</summary>
	static UISave Slot(GameObject go, int id)
	{
		// The object is made inactive while the UISave is added and filled, so its own start-up
		// runs only after saveId and its children are set. Its earlier active state is put back at
		// the end, so an inactive prefab stays inactive.
		bool active = go.activeSelf;
		go.SetActive(false);
		UISave slot = go.AddComponent<UISave>();
		slot.saveId = id;
		Wire.Fill(slot, 1);
		slot.back_Ring.gameObject.AddComponent<AutoRotation>();
		slot.diff.gameObject.AddComponent<UILocalize>();
		go.SetActive(active);
		return slot;
	}

	/// <summary>The save or load window with its list filled as its FSM asks when shown; a click on a
	/// slot calls function on the window.</summary>
	static SaveMenuWindow SaveMenu(string function)
	{
		SaveMenuWindow menu = Wire.Window<SaveMenuWindow>("SaveMenu");
		States(menu.fsm, "ItemShowOver", "ShowConfirm", "NextStep", "HideMenu");
		menu.saveFunction = function;
		// This prefab is the template the list copies for each slot; Click later reaches the
		// copies through saveList.item, so UpdateList must have made them first.
		GameObject item = Engine.NewPrefab("GameItem/SaveItem");
		item.AddComponent<BoxCollider>();
		item.AddComponent<UIButtonKeys>();
		item.AddComponent<UIButtonMessage>();
		Slot(item, 0);
		menu.saveList.newItem = item;
		menu.UpdateList();
		// One frame lets the new list items start before any of them is clicked.
		Engine.Frame();
		return menu;
	}

	static UISave Click(SaveMenuWindow menu, int slot)
	{
		// The frame after the click lets the window's reply reach the FSM; the UISave is returned
		// so callers can read the slot's ring sprite.
		UICamera.Click(menu.saveList.item[slot]);
		Engine.Frame();
		return menu.saveList.item[slot].GetComponent<UISave>();
	}

	static WindowDifficult DifficultyWindow(out PlayMakerFSM startMenu)
	{
		GameObject go = new GameObject("WindowDifficult");
		go.SetActive(false);
		States(go.AddComponent<PlayMakerFSM>(), "MenuShowOver", "HideMenu");
		WindowDifficult window = go.AddComponent<WindowDifficult>();
		Wire.Fill(window, 1);
		// The start menu's FSM records the window's answer: Title when a difficulty is refused,
		// NextStep when a new game begins.
		startMenu = States(window.menu.AddComponent<PlayMakerFSM>(), "Title", "NextStep", "Restart");
		go.SetActive(true);
		Engine.Frame();
		return window;
	}

	/// <summary>In the level, the player walks into a save point: its lock-screen event saves through
	/// the spawn point. Answers the saving window's FSM.</summary>
	PlayMakerFSM AutosaveIn(string level, out GameObject player)
	{
		// The level is loaded first, so the autosave records it as the place to continue from.
		Application.LoadLevel(level);
		Engine.Frame();
		new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
		PlayMakerFSM saving = States(new GameObject("SavingWindow").AddComponent<PlayMakerFSM>(), "Hidden", "Show");
		saving.gameObject.AddComponent<SavingWindow>();
		// The save point saves through this spawn point, and
		// ASavePointAutosavesOnceAndShowsTheSavingIcon expects its id, 3, in the player's
		// spawnpointid.
		SpawnPoint spawn = new GameObject("SpawnPoint3").AddComponent<SpawnPoint>();
		spawn.spawnPointID = 3;
		GameObject savePoint = new GameObject("LockScreenEvent", typeof(BoxCollider));
		savePoint.GetComponent<BoxCollider>().isTrigger = true;
		LockScreenEvent lockScreen = savePoint.AddComponent<LockScreenEvent>();
		lockScreen.spawnPoint = spawn.gameObject;
		lockScreen.isSavePoint = true;
		lockScreen.saveToDisk = true;
		// Both colliders sit at the origin, so the frame that follows brings the player into the
		// save point's trigger.
		player = Game.player = new GameObject("Player", typeof(BoxCollider));
		player.tag = "Player";
		Engine.Frame();
		return saving;
	}

	PlayMakerFSM AutosaveIn(string level)
	{
		GameObject player;
		return AutosaveIn(level, out player);
	}

	[Fact]
	public void ADifficultyButtonStartsANewGameInTheAutosave()
	{
		// The money is set low beforehand, so the 15000 checked afterwards shows that the new game
		// replaced it.
		DataManager.Instance.player.money = 5;
		PlayMakerFSM startMenu;
		WindowDifficult window = DifficultyWindow(out startMenu);

		window.OnHardButton();

		Assert.Equal("NextStep", startMenu.ActiveStateName);
		Assert.Equal("Level_90100", Game.nextSceneName);
		Assert.Equal(15000, DataManager.Instance.player.money);
		// The hard button is expected to leave an autosave at difficulty Level3, and that autosave
		// must still be there after a new boot.
		Reboot();
		Assert.True(SaveDataManager.Instance.HasAutoSave());
		Assert.Equal(GameDifficult.Level3, SaveDataManager.Instance.GetSaveDifficulty(0));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ExtremeIsRefusedUntilEveryLevelIsDefeated()
	{
		PlayMakerFSM startMenu;
		WindowDifficult window = DifficultyWindow(out startMenu);
		// Before achievement 200019 is gained, the Extreme label is grey and a press leaves the
		// start menu on Title with no slot 0 file.
		Assert.Equal(GlobalSystemData.GRAY_COLOR, window.level4Label.color);

		window.OnExtremeButton();
		Assert.Equal("Title", startMenu.ActiveStateName);
		Assert.False(File.Exists(SlotFile(0)));

		AchievementManager.Instance.achievementData.GetAchievement(200019);
		window.OnExtremeButton();
		Assert.Equal("NextStep", startMenu.ActiveStateName);
		Assert.Equal(GameDifficult.Level4, SaveDataManager.Instance.GetSaveDifficulty(0));
		Assert.True(File.Exists(SlotFile(0)));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void SavingToASlotWritesItAndAsksBeforeOverwriting()
	{
		DataManager.Instance.player.money = 4321;
		SaveMenuWindow menu = SaveMenu("SelectSave");

		UISave slot = Click(menu, 2);
		// The first click on an empty slot writes the file at once, with no confirmation, and
		// turns the slot's ring red.
		Assert.Contains("<money>4321</money>", File.ReadAllText(SlotFile(2)));
		Assert.Equal("ring_red", slot.back_Ring.spriteName);

		DataManager.Instance.player.money = 99;
		// A second click on the same slot, now full, only asks (ShowConfirm); the file keeps 4321
		// until SaveConfirm writes 99.
		Click(menu, 2);
		Assert.Equal("ShowConfirm", menu.fsm.ActiveStateName);
		Assert.Contains("<money>4321</money>", File.ReadAllText(SlotFile(2)));
		menu.SaveConfirm();
		Assert.Equal("HideMenu", menu.fsm.ActiveStateName);
		Assert.Contains("<money>99</money>", File.ReadAllText(SlotFile(2)));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheSaveWindowRefusesTheAutosaveSlot()
	{
		SaveMenuWindow menu = SaveMenu("SelectSave");
		// Slot 0 belongs to the autosave, so the save window writes nothing and stays on
		// ItemShowOver.
		Click(menu, 0);
		Assert.False(SaveDataManager.Instance.HasAutoSave());
		Assert.False(File.Exists(SlotFile(0)));
		Assert.Equal("ItemShowOver", menu.fsm.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void LoadingASlotAsksOverAnAutosaveThenPutsItsGameBack()
	{
		// The level, difficulty, money and item count set here are what slot 3 must bring back
		// after the reboot.
		Application.LoadLevel("Level_90104");
		Engine.Frame();
		Game.gameDifficult = GameDifficult.Level3;
		DataManager.Instance.player.money = 777;
		ItemManager.Instance.itemData.PurchaseItem(27, 3);
		Click(SaveMenu("SelectSave"), 3);
		Reboot();
		// An autosave in another level makes the later load ask before replacing it.
		AutosaveIn("Level_90100");

		SaveMenuWindow menu = SaveMenu("SelectLoad");
		Click(menu, 3);
		Assert.Equal("ShowConfirm", menu.fsm.ActiveStateName);
		// Until LoadConfirm, the booted game's 15000 stays in place; only the confirm puts 777,
		// the items, the difficulty and the level back.
		Assert.Equal(15000, DataManager.Instance.player.money);
		menu.LoadConfirm();

		Assert.Equal("NextStep", menu.fsm.ActiveStateName);
		Assert.Equal(777, DataManager.Instance.player.money);
		Assert.Equal(3, ItemManager.Instance.GetItemInfo(27).count);
		Assert.Equal(GameDifficult.Level3, Game.gameDifficult);
		Assert.Equal("Level_90104", Game.nextSceneName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AMissingSlotFileLeavesTheSlotEmptyAndRefusesToLoad()
	{
		DataManager.Instance.player.money = 777;
		Click(SaveMenu("SelectSave"), 1);
		// Deleting the file between the save and the reboot leaves slot 1 listed but with no data
		// behind it.
		File.Delete(SlotFile(1));
		Reboot();

		SaveMenuWindow menu = SaveMenu("SelectLoad");
		UISave slot = Click(menu, 1);
		Assert.Equal("ring_grey_big", slot.back_Ring.spriteName);
		Assert.Equal("ItemShowOver", menu.fsm.ActiveStateName);
		// The slot shows the grey empty ring, the menu stays on ItemShowOver and the money is
		// untouched: nothing was loaded.
		Assert.Equal(15000, DataManager.Instance.player.money);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ASaveFromTheBetaBuildBringsFiftyRevivePills()
	{
		// The save records this game version; on load, the 3 items 27 bought here come back as 53,
		// that is 50 more.
		Game.gameVer = "0.99.8888";
		ItemManager.Instance.itemData.PurchaseItem(27, 3);
		Click(SaveMenu("SelectSave"), 1);
		Reboot();

		Click(SaveMenu("SelectLoad"), 1);
		Assert.Equal(53, ItemManager.Instance.GetItemInfo(27).count);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ASavePointAutosavesOnceAndShowsTheSavingIcon()
	{
		DataManager.Instance.player.money = 600;
		GameObject player;
		PlayMakerFSM saving = AutosaveIn("Level_90105", out player);

		Assert.Equal("Show", saving.ActiveStateName);
		Assert.Equal(3, DataManager.Instance.player.spawnpointid);
		Assert.Contains("<startTowerTop>1</startTowerTop>", File.ReadAllText(SlotFile(0)));
		// Money is lowered and the player walks out (x = 10) and back in. The file still holding
		// 600 shows that re-entering the save point does not save again.
		DataManager.Instance.player.money = 1;
		player.transform.position = new Vector3(10, 0, 0);
		Engine.Frame();
		player.transform.position = Vector3.zero;
		Engine.Frame();
		Assert.Contains("<money>600</money>", File.ReadAllText(SlotFile(0)));
		Reboot();
		Assert.True(SaveDataManager.Instance.HasAutoSave());
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ContinueOnTheTitleLoadsTheAutosave()
	{
		Game.gameDifficult = GameDifficult.Level2;
		DataManager.Instance.player.money = 321;
		AutosaveIn("Level_90105");
		Reboot();

		// The title's Continue button is the autosave's slot, its click the load window's.
		StartMenu title = UnityEngine.Object.FindObjectOfType<StartMenu>();
		SaveMenuWindow load = SaveMenu("SelectLoad");
		// Making the title's button slot 0 gives it the autosave's data, and its UIButtonMessage
		// sends SelectLoad to the load window as a slot click would.
		Slot(title.continueButton, 0);
		UIButtonMessage message = title.continueButton.AddComponent<UIButtonMessage>();
		message.target = load.gameObject;
		message.functionName = "SelectLoad";
		// One frame lets the button's new components start before the click.
		Engine.Frame();
		UICamera.Click(title.continueButton);

		Assert.Equal("NextStep", load.fsm.ActiveStateName);
		Assert.Equal(321, DataManager.Instance.player.money);
		Assert.Equal(GameDifficult.Level2, Game.gameDifficult);
		Assert.Equal("Level_90105", Game.nextSceneName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ASlotShowsItsLevelTimeDifficultyPlayTimeAndScore()
	{
		Game.gameDifficult = GameDifficult.Level3;
		// These 150 frames are the play time the slot later shows as 00:00:03.
		Engine.Frames(150);
		// Enabling one enemy stat is expected to give an acquired score of 1. The completion label
		// is 100 / total score as a percentage with two decimals, so a total of 400 would show
		// "0.25%".
		EyeDataManager.Instance.GetEnemyStat(1).isEnable = true;
		AutosaveIn("Level_10805");
		Reboot();

		SaveMenuWindow menu = SaveMenu("SelectLoad");
		UISave slot = menu.saveList.item[0].GetComponent<UISave>();
		Assert.True(slot.auto.enabled && !slot.name.enabled);
		Assert.Equal("08", slot.level_pic.spriteName);
		Assert.Equal("levelname08_en", slot.level_name_pic.spriteName);
		// The save time is parsed in the label's "yyyy/MM/dd HH:mm" form and must be at most two
		// minutes old.
		DateTime saved = DateTime.ParseExact(slot.timeData.text, "yyyy/MM/dd HH:mm", CultureInfo.CurrentCulture);
		Assert.InRange((DateTime.Now - saved).TotalMinutes, 0, 2);
		Assert.Equal("UI_Label_HARD", slot.diff.GetComponent<UILocalize>().key);
		Assert.Equal("00:00:03", slot.time.text);
		Assert.Equal(1, SaveDataManager.Instance.GetAcquiredScore(0));
		Assert.Equal((100f / SaveDataManager.Instance.GetTotalScore(0)).ToString("0.00") + "%", slot.completion.text);
		// Slot 1 was never written, so it keeps the grey empty ring.
		Assert.Equal("ring_grey_big", menu.saveList.item[1].GetComponent<UISave>().back_Ring.spriteName);
		Assert.Empty(Debug.Errors);
	}
}
