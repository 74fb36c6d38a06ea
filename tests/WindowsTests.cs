/*
 * Builds minimal scenes around the game's UI windows and uses xUnit facts to check what each
 * window's actions do to shared game state, player data and PlayMaker FSMs. Scene makes the
 * objects. A window is created inactive with its FSM, Wire.Fill gives its unset fields child
 * objects, and then it is activated. Graph gives an FSM global events, and the tests read the
 * resulting target state back as ActiveStateName. Every test class derives from WindowsTest, whose
 * Play loads a level, sets the next scene and game state, and builds the main camera; that
 * camera's FSM records ChangeScene or ExitGame. Tests call window methods or simulate keys and
 * clicks, advance frames through Engine, and finish by asserting that Debug logged no errors.
 */
using UnityEngine;
using Xunit;

/// <summary>Scene pieces the window jobs need: windows with their FSM, the main camera, list prefabs.</summary>
static class Scene
{
	/// <summary>The window script on an object that carries its own FSM (the script's Awake takes it).</summary>
	public static T Window<T>(string name) where T : Component
	{
		// The FSM and the script are added while the object is inactive, so the script's Awake
		// waits until SetActive(true). By then the FSM is present, and Wire.Fill has given each
		// unset public GameObject or concrete non-Transform component field a child object, three
		// levels deep.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<PlayMakerFSM>();
		T window = go.AddComponent<T>();
		Wire.Fill(window, 3);
		go.SetActive(true);
		return window;
	}

	/// <summary>An FSM idle at start whose events lead from any state: "Event" to the state of that
	/// name, "Event>State" to State.</summary>
	public static PlayMakerFSM Graph(PlayMakerFSM fsm, params string[] links)
	{
		// Idle is added before any link, so a link such as HideMenu>Idle finds it through GetState
		// and does not add a second state of that name.
		fsm.Fsm.AddState("Idle");
		foreach (string link in links)
		{
			string[] parts = link.Split('>');
			// The last part names the state. "ShowMenu>MenuShowOver" maps the event ShowMenu to
			// the state MenuShowOver, while a plain "ShowSave" gives the event and the state the
			// same name.
			string state = parts[parts.Length - 1];
			// Several events may lead to one state, as NextStep>ShowDiffcult and ShowDiffcult do
			// in HubTests; this check keeps that state single.
			if (fsm.Fsm.GetState(state) == null) fsm.Fsm.AddState(state);
			// Global transitions fire from whichever state is active, so tests can send events in
			// any order and read where the FSM landed.
			fsm.Fsm.AddGlobalTransition(parts[0], state);
		}
		return fsm;
	}

	/// <summary>The level's camera: its FSM changes scene or exits, the front camera carries the blur.</summary>
	public static PlayMakerFSM MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		// The MainCamera tag together with an enabled Camera makes this the object Unity returns
		// as Camera.main.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraFocus focus = cam.AddComponent<CameraFocus>();
		// The blur sits on the child Front camera. The pause-menu test reaches it through
		// CameraFocus.cameraFront to see the menu switch it on and off.
		focus.cameraFront = Wire.Child(cam, "Front").AddComponent<Camera>();
		focus.cameraFront.gameObject.AddComponent<BlurEffect>();
		// Window actions that leave the level are observed as this FSM moving to its ChangeScene
		// or ExitGame state.
		return Graph(cam.AddComponent<PlayMakerFSM>(), "ChangeScene", "ExitGame");
	}

	/// <summary>A button that sends function to target when clicked.</summary>
	public static GameObject Button(string name, Component target, string function)
	{
		GameObject button = new GameObject(name);
		// HubTests reuses this BoxCollider as ModeButton.collider, so a mode's lock is seen on the
		// collider of the very button that gets clicked.
		button.AddComponent<BoxCollider>();
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = function;
		return button;
	}

	/// <summary>A prefab part outside the scene.</summary>
	public static GameObject Asset(GameObject parent, string name)
	{
		// The path places the part under its parent's name, and setting transform.parent keeps it
		// inside the parent's hierarchy.
		GameObject go = Engine.NewPrefab("Test/" + parent.name + "/" + name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Gives a plain part (an info panel's set of labels) its widgets, children of the window.</summary>
	public static void Parts(object holder, GameObject parent)
	{
		// Unlike Wire.Fill, this reads every public field, static ones included, and overwrites
		// fields that are already set. Fields that are neither GameObject nor Component types stay
		// as they are.
		foreach (var f in holder.GetType().GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(holder, Wire.Child(parent, f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(holder, Wire.Child(parent, f.Name).AddComponent(f.FieldType));
	}

	/// <summary>The list's row prefab: a button with a collider and key links, and the row script T.</summary>
	public static void Row<T>(ItemList list) where T : Component
	{
		// The prefab becomes ItemList.newItem. The tests read the resulting entries back from
		// list.item and look up the row script on each one, as AllOf does with UISkill.
		GameObject row = Engine.NewPrefab("Test/" + list.name + "Row");
		row.AddComponent<BoxCollider>();
		row.AddComponent<UIButtonKeys>();
		row.AddComponent<UIImageButton>();
		T script = row.AddComponent<T>();
		// Only the exact types UISprite and UILabel match here. A GameObject field gets a part
		// carrying a UILabel and stores that part's GameObject; fields of any other type stay
		// unset.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(UISprite) || f.FieldType == typeof(UILabel))
				f.SetValue(script, Asset(row, f.Name).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Asset(row, f.Name).AddComponent<UILabel>().gameObject);
		list.newItem = row;
	}
}

/// <summary>Tests that start in a level: its scene loaded, the game in Play.</summary>
public abstract class WindowsTest : GameTest
{
	/// <summary>
	/// The main camera's FSM from the latest Play. Tests read its ActiveStateName to see whether a
	/// window asked to change scene or to exit.
	/// </summary>
	protected PlayMakerFSM Camera;

	/// <summary>
	/// Loads the level's scene by name and lets one frame pass. It then makes the same level the
	/// next scene, refreshes the load info from it, sets the requested state, and builds the camera
	/// last.
	/// </summary>
	protected void Play(int levelID, GameState state = GameState.Play)
	{
		Application.LoadLevel(LevelManager.Instance.levelData.GetLevel(levelID).levelName);
		Engine.Frame();
		// Because Play sets this to levelID, the restart test resets it to 0 to prove that
		// RestartButton writes it itself.
		Game.nextSceneID = levelID;
		Game.UpdateLoadLevelInfo();
		Game.gameState = state;
		Camera = Scene.MainCamera();
	}

	/// <summary>
	/// Tests grant achievements through this: 200019 to unlock boss rush, and 1 so that the rank
	/// window's coins earn none.
	/// </summary>
	protected static AchievementData Achievements { get { return AchievementManager.Instance.achievementData; } }
}

public class PauseMenuTests : WindowsTest
{
	/// <summary>
	/// The FSM maps each page event to the state the tests expect, the skill and item info panels
	/// get their widgets, and both lists get a row prefab. The final frame runs the scene once
	/// before any key is tapped.
	/// </summary>
	WindowEscBattle Menu()
	{
		WindowEscBattle esc = Scene.Window<WindowEscBattle>("EscWindow");
		Scene.Graph(esc.fsm, "ShowMenu>MenuShowOver", "ShowSkill>SkillShowOver", "ShowState>StateShowOver", "HideMenu>Idle",
			"ShowSave", "ShowSetting", "ShowMall", "ShowAchievement");
		Scene.Parts(esc.skillInfo = new SkillInfo(), esc.gameObject);
		Scene.Parts(esc.itemInfo2 = new ItemInfo(), esc.gameObject);
		// skillList and equipmentList are GameObject fields that Wire.Fill gave child objects, so
		// an ItemList can be added to them here.
		Scene.Row<UISkill>(esc.skillList.AddComponent<ItemList>());
		Scene.Row<UIItem>(esc.equipmentList.AddComponent<ItemList>());
		Engine.Frame();
		return esc;
	}

	/// <summary>
	/// Fails on an empty list, so an empty skill page cannot pass for the hero's. Otherwise each
	/// row's UISkill.skillID must resolve through SkillManager to that hero.
	/// </summary>
	static void AllOf(CurPlayer hero, ItemList skills)
	{
		Assert.NotEmpty(skills.item);
		Assert.All(skills.item, s => Assert.Equal(hero, SkillManager.Instance.GetSkillInfo(s.GetComponent<UISkill>().skillID).charactor));
	}

	[Fact]
	public void EscOpensTheMenuAndQListsTheOtherHerosSkillsAndEquipment()
	{
		Play(90103);
		WindowEscBattle esc = Menu();
		BlurEffect blur = Camera.GetComponent<CameraFocus>().cameraFront.GetComponent<BlurEffect>();

		// In Play, Escape opens the menu at MenuShowOver, and the front camera's blur must come on
		// with it.
		Input.Tap(KeyCode.Escape);
		Engine.Frame();
		Assert.True(esc.isWindowEnable);
		Assert.Equal("MenuShowOver", esc.fsm.ActiveStateName);
		Assert.True(blur.enabled);

		esc.SkillListButton();
		Engine.Frame();
		Assert.Equal("SkillShowOver", esc.fsm.ActiveStateName);
		AllOf(CurPlayer.Hun, esc.skillList.GetComponent<ItemList>());
		Assert.Equal("head_hun", esc.icon.spriteName);

		// On the skill page, Q swaps to the other hero: skills, portrait and equipment count all
		// switch to Shang.
		Input.Tap(KeyCode.Q);
		Engine.Frame();
		Assert.True(esc.anotherPlayer);
		AllOf(CurPlayer.Shang, esc.skillList.GetComponent<ItemList>());
		Assert.Equal("head_shang", esc.icon.spriteName);
		ItemList equipment = esc.equipmentList.GetComponent<ItemList>();
		Assert.Equal(DataManager.Instance.player.shangData.GetEquiptmentNum(), equipment.item.Count);

		// Hiding turns the blur off and sets the portrait back to head_hun, so the swap does not
		// outlast the menu.
		esc.HideWindow();
		Engine.Frame();
		Assert.False(esc.isWindowEnable);
		Assert.Equal("head_hun", esc.icon.spriteName);
		Assert.False(blur.enabled);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void EscOpensOnlyInPlayOrTheSnakeHouse()
	{
		// GameEvent state blocks the menu. SnakeHouse allows it, and JoystickButton7 opens it just
		// as Escape does.
		Play(90103, GameState.GameEvent);
		WindowEscBattle esc = Menu();
		Input.Tap(KeyCode.Escape);
		Engine.Frame();
		Assert.False(esc.isWindowEnable);

		Game.gameState = GameState.SnakeHouse;
		Input.Tap(KeyCode.JoystickButton7);
		Engine.Frame();
		Assert.True(esc.isWindowEnable);
		Assert.Equal("MenuShowOver", esc.fsm.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void PagesOpenAndExitChoosesTheSceneFromTheLevel()
	{
		Play(10805);
		// The achievement page is also checked through this FSM on Game.UI, which must reach
		// ShowMenu when ShowAchievement is called.
		Game.UI.AchievementWindow = Scene.Graph(new GameObject("AchievementWindow").AddComponent<PlayMakerFSM>(), "ShowMenu");
		WindowEscBattle esc = Menu();
		esc.ShowWindow();

		esc.MenuStatusButton();
		Assert.Equal("StateShowOver", esc.fsm.ActiveStateName);
		esc.SaveGame();
		Assert.Equal("ShowSave", esc.fsm.ActiveStateName);
		esc.SettingButton();
		Assert.Equal("ShowSetting", esc.fsm.ActiveStateName);
		esc.MallButton();
		Assert.Equal("ShowMall", esc.fsm.ActiveStateName);
		esc.ShowAchievement();
		Assert.Equal("ShowAchievement", esc.fsm.ActiveStateName);
		Assert.Equal("ShowMenu", Game.UI.AchievementWindow.ActiveStateName);

		// From level 10805 the exit targets scene 90104, and the scene name is Level_ followed by
		// that ID.
		esc.ExitGame();
		Assert.Equal(90104, Game.nextSceneID);
		Assert.Equal("Level_90104", Game.nextSceneName);

		// Confirming moves the camera FSM to ExitGame, closes the window and sets the mode back to
		// Single.
		esc.ConfirmExit();
		Assert.Equal("ExitGame", Camera.ActiveStateName);
		Assert.False(esc.isWindowEnable);
		Assert.Equal(GameMode.Single, Game.gameMode);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void RestartReloadsTheCurrentLevelFromItsFirstSpawnPoint()
	{
		Play(10805);
		// A SpawnPoints list with a single point, together with spawnpointid 0, gives the restart
		// a first spawn point.
		SpawnPoints points = new GameObject("SpawnPoints").AddComponent<SpawnPoints>();
		points.spawnpoints = new[] { Wire.Child(points.gameObject, "SpawnPoint0").AddComponent<SpawnPoint>().gameObject };
		WindowEscBattle esc = Menu();
		DataManager.Instance.player.spawnpointid = 0;
		// Play already set nextSceneID to 10805. Zeroing it here means the assertion below shows
		// RestartButton setting it again.
		Game.nextSceneID = 0;

		esc.RestartButton();
		Assert.Equal("ChangeScene", Camera.ActiveStateName);
		Assert.Equal(10805, Game.nextSceneID);
		Assert.Equal(-1, Game.nextTipsIndex);
		Assert.Empty(Debug.Errors);
	}
}

public class HubTests : WindowsTest
{
	/// <summary>
	/// The button objects behind the tower and boss-rush ModeButtons, kept so tests can click them
	/// with UICamera.Click.
	/// </summary>
	GameObject towerButton, bossButton;

	/// <summary>
	/// levelID decides where Continue leads. Level 0 targets scene 90103 through the difficulty
	/// page; 90105 goes through a confirm page and then to scene 0.
	/// </summary>
	ExitWindow Hub(int levelID = 0)
	{
		Play(levelID, GameState.SnakeHouse);
		ExitWindow hub = Scene.Window<ExitWindow>("ExitWindow");
		Scene.Graph(hub.GetComponent<PlayMakerFSM>(), "ShowMenu>ExitMenuShowOver", "ShowOptionMenu", "NextStep>ShowDiffcult", "ShowDiffcult",
			"ShowConfirm", "LoadLevel", "ShowBook", "ShowTutor", "ShowCreature");
		// Parts places each ModeButton's widgets under its button. Each button's UIButtonMessage
		// calls InfinitiBattle or BossRush on the hub.
		Scene.Parts(hub.tower = new ModeButton(), towerButton = Scene.Button("tower", hub, "InfinitiBattle"));
		Scene.Parts(hub.bossRush = new ModeButton(), bossButton = Scene.Button("bossRush", hub, "BossRush"));
		// The colliders are replaced with the buttons' own BoxColliders, so a locked mode shows as
		// a disabled collider on the button that is clicked.
		hub.tower.collider = towerButton.GetComponent<BoxCollider>();
		hub.bossRush.collider = bossButton.GetComponent<BoxCollider>();
		hub.doubleOption.AddComponent<BoxCollider>();
		Engine.Frame();
		// ShowMenu puts the FSM in ExitMenuShowOver, which is the state a refused click must leave
		// it in.
		hub.GetComponent<PlayMakerFSM>().SendEvent("ShowMenu");
		return hub;
	}

	/// <summary>
	/// HideMenu goes on the window's own FSM, and NextStep and Restart on its menu's FSM. A refused
	/// choice leaves the window's FSM at Idle.
	/// </summary>
	WindowDifficult Difficulty()
	{
		WindowDifficult window = Scene.Window<WindowDifficult>("DifficultWindow");
		Scene.Graph(window.GetComponent<PlayMakerFSM>(), "HideMenu");
		Scene.Graph(window.menu.AddComponent<PlayMakerFSM>(), "NextStep", "Restart");
		Engine.Frame();
		return window;
	}

	[Fact]
	public void TowerAndBossRushStayLockedUntilEveryLevelIsBeaten()
	{
		ExitWindow hub = Hub();
		// Without achievement 200019 the tower shows the askx picture and its info, and boss
		// rush's collider is off.
		Assert.Equal("askx", hub.tower.pic.spriteName);
		Assert.False(hub.bossRush.collider.enabled);
		Assert.True(hub.tower.info.enabled);

		// Clicking the locked tower only switches the hub's info key to the lock message.
		// nextSceneID stays at the 0 that Play set.
		UICamera.Click(towerButton);
		Engine.Frame();
		Assert.Equal(0, Game.nextSceneID);
		Assert.Equal("ExitMenuShowOver", hub.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Equal("UI_Snakehouse_modelocked", hub.info.key);

		WindowDifficult difficulty = Difficulty();
		// The extreme special difficulty is refused while locked: no Level4, no HideMenu, and its
		// label is drawn in GRAY_COLOR.
		difficulty.OnExtremeButtonSP();
		Assert.NotEqual(GameDifficult.Level4, Game.specialGameDifficult);
		Assert.Equal("Idle", difficulty.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Equal(GlobalSystemData.GRAY_COLOR, difficulty.level4Label.color);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void BossRushOpensOnceEveryLevelIsBeatenWithItsRecordAndSpecialDifficulty()
	{
		Achievements.GetAchievement(200019);
		ExitWindow hub = Hub();
		PlayMakerFSM fsm = hub.GetComponent<PlayMakerFSM>();
		Assert.True(hub.bossRush.collider.enabled);
		// Best-time slots are the mode row times 4 plus the difficulty. With Double mode and the
		// Level3 hover the window reads 1*4+2, and 3725 s is 1 h 2 min 5 s, hence 01:02:05.
		GameDataManager.Instance.gameData.bossRushBestTime[1 * 4 + 2] = 3725f;

		// The unlocked click sets scene 90106, opens the option menu and makes singleOption
		// UICamera's selected object.
		UICamera.Click(bossButton);
		Assert.Equal(90106, Game.nextSceneID);
		Assert.Equal("ShowOptionMenu", fsm.ActiveStateName);
		Assert.Same(hub.singleOption, UICamera.selectedObject);
		hub.DoubleMode();
		Engine.Frame();
		Assert.Equal(GameMode.Double, Game.gameMode);
		Assert.True(hub.bossLabel.enabled);
		hub.OnLevel3ButtonHover();
		Assert.Equal("01:02:05", hub.bossNumber.text);
		hub.OnLevel4ButtonHover();
		// No time is set in the Level4 slot in this test, and the window shows that as --:--:--.
		Assert.Equal("--:--:--", hub.bossNumber.text);

		WindowDifficult difficulty = Difficulty();
		// Novice is hovered first and Hard is then clicked; after the scene loads, gameDifficult
		// is Level3 while s_gameDifficult is Level1.
		difficulty.HoverNoviceButtonSP();
		difficulty.OnHardButtonSP();
		Assert.Equal("ChangeScene", Camera.ActiveStateName);
		// The camera FSM only records ChangeScene, so the next scene is loaded by hand and given a
		// frame.
		Application.LoadLevel(Game.nextSceneName);
		Engine.Frame();
		Assert.Equal(GameDifficult.Level3, Game.gameDifficult);
		Assert.Equal(GameDifficult.Level1, Game.s_gameDifficult);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ContinueInTownOpensTheDifficultyPage()
	{
		ExitWindow hub = Hub();
		// In the town (level 0), Continue targets 90103 and goes through the difficulty page.
		hub.Continue();
		Assert.Equal(90103, Game.nextSceneID);
		Assert.Equal("ShowDiffcult", hub.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void OtherModesSetTheNextSceneAndMode()
	{
		ExitWindow hub = Hub(90105);
		PlayMakerFSM fsm = hub.GetComponent<PlayMakerFSM>();
		hub.Continue();
		Assert.Equal("ShowConfirm", fsm.ActiveStateName);
		hub.Confirm();
		Assert.Equal(0, Game.nextSceneID);
		Assert.Equal("ChangeScene", Camera.ActiveStateName);

		// Dual is started as Shang to show that it sets the current hero back to Hun, switches to
		// Fight mode and targets scene 90114.
		DataManager.Instance.player.curPlayer = CurPlayer.Shang;
		hub.Dual();
		Assert.Equal(90114, Game.nextSceneID);
		Assert.Equal(GameMode.Fight, Game.gameMode);
		Assert.Equal(CurPlayer.Hun, DataManager.Instance.player.curPlayer);
		hub.Free();
		Assert.Equal(90101, Game.nextSceneID);
		hub.ShowCreature();
		Assert.Equal("ShowCreature", fsm.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}
}

public class ResultsTests : WindowsTest
{
	static Player Hero { get { return DataManager.Instance.player; } }

	/// <summary>What saving at the level's first check point needs: the player and the check point.</summary>
	void CheckPoint()
	{
		Game.player = new GameObject("Player");
		new GameObject("SpawnPoint0_Check").AddComponent<SpawnPoint>();
	}

	[Fact]
	public void RankWindowWritesTheGradeAndPaysTheRewardsAsCoins()
	{
		// Played at Level2 difficulty, the grade lands in levelGrade[1], the slot that
		// LevelRecordWindow shows as normal.
		Play(10300);
		Game.gameDifficult = GameDifficult.Level2;
		// Coin and gold animation prefabs at GameItem/ paths, each with a UICoinAnim and an
		// Animation, for the reward display.
		foreach (string anim in new[] { "UICoinAnim", "UIGoldAnim" })
		{
			GameObject coin = Engine.NewPrefab("GameItem/" + anim);
			coin.AddComponent<UICoinAnim>();
			coin.AddComponent<Animation>();
		}
		new GameObject("Sprite (money2)");
		new GameObject("Sprite (gold)");
		RankWindow rank = Scene.Window<RankWindow>("RankWindow");
		Scene.Graph(rank.fsm, "HideMenu");
		// A combo of 10000 with damage 3 scores between 30001 and 50000, rank B. A combo of 10
		// later drops the shown rank to E.
		LevelManager.Instance.tempGrade.skillCombo = 10000;
		LevelManager.Instance.tempGrade.damage = 3;
		Engine.Frames(10);
		Achievements.GetAchievement(1); // held: the coins below earn no achievement
		int money = Hero.GetMoney(), gold = Hero.GetGold();

		rank.UpdateData();
		// grade is the stored LevelGrade object itself, so after the worse replay below it still
		// holds the kept rank B.
		LevelGrade grade = LevelManager.Instance.levelData.GetLevel(10300).levelGrade[1];
		Assert.Equal(LevelRank.B, grade.rank);
		Assert.Equal("rankB", rank.rankPic.spriteName);
		Assert.InRange(grade.scores, 30001, 50000);
		Assert.Equal(grade.scores.ToString(), rank.score.text);
		Assert.Equal(3, grade.damage);
		Assert.Equal(LevelManager.Instance.tempGrade.bestTime, grade.bestTime);
		Assert.True(rank.totalPointRecord.gameObject.activeSelf);

		// A held click skips the counting straight to the 3000 and 200 totals without paying
		// anything. Waiting 100 more frames leaves the shown totals unchanged.
		rank.StartShowReward();
		Input.Press(KeyCode.Mouse0); // one held click only jumps to the totals
		Engine.Frames(5);
		Input.Release(KeyCode.Mouse0);
		Assert.Equal("3000", rank.rewardMoney.text);
		Assert.Equal(money, Hero.GetMoney());
		Engine.Frames(100);
		Assert.Equal("3000", rank.rewardMoney.text);
		Assert.Equal("200", rank.rewardGold.text);
		// Money and gold are paid only on J, in two steps: +1000 and +10 after the first tap,
		// +3000 and +200 in total after the second. A third tap hides the window.
		Input.Tap(KeyCode.J);
		Engine.Frames(3);
		Assert.Equal(money + 1000, Hero.GetMoney());
		Assert.Equal(gold + 10, Hero.GetGold());
		Input.Tap(KeyCode.J);
		Engine.Frames(2);
		Assert.Equal(money + 3000, Hero.GetMoney());
		Assert.Equal(gold + 200, Hero.GetGold());
		Input.Tap(KeyCode.J);
		Engine.Frame();
		Assert.Equal("HideMenu", rank.fsm.ActiveStateName);

		// A worse replay shows its own rank and keeps the best one.
		LevelManager.Instance.tempGrade.skillCombo = 10;
		rank.UpdateData();
		Assert.Equal("rankE", rank.rankPic.spriteName);
		Assert.Equal(LevelRank.B, grade.rank);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void BossRushUnderFiveMinutesRanksSAndPaysGold()
	{
		Play(90106);
		CheckPoint();
		Game.gameMode = GameMode.Double;
		Game.specialGameDifficult = GameDifficult.Level2;
		// 250 s is 4 min 10 s, shown as 00:04:10:00, and ranks S with Double mode at special
		// Level2.
		Game.bossRushTime = 250f;
		int gold = Hero.GetGold(), pills = ItemManager.Instance.GetItemInfo(27).count;
		BossRushRewardWindow window = Scene.Window<BossRushRewardWindow>("BossRushRewardWindow");

		window.ShowBossRushRewardWindow();
		Assert.Equal("rankS", window.rankPic.spriteName);
		Assert.Equal("00:04:10:00", window.totalTime.text);
		// The best time goes to slot 1*4+1, the Double row at Level2, which is the same layout the
		// hub reads.
		Assert.Equal(250f, GameDataManager.Instance.gameData.bossRushBestTime[1 * 4 + 1]);
		Assert.True(Achievements.GetAchievementInfo(400016).enable);
		Assert.Equal(pills + 1, ItemManager.Instance.GetItemInfo(27).count);
		// The gold paid is (int)((300*7 + 10*6*3) * 1.2f) = (2100 + 180) * 1.2 = 2736.
		Assert.Equal((int)((300 * 7 + 10 * 6 * 3) * 1.2f), Hero.GetGold() - gold);
		Assert.True(SaveDataManager.Instance.HasAutoSave());

		// Exit goes back to Single, leaves s_gameDifficult at Level2 and changes scene through the
		// camera.
		window.OnButtonExit();
		Assert.Equal(GameMode.Single, Game.gameMode);
		Assert.Equal(GameDifficult.Level2, Game.s_gameDifficult);
		Assert.Equal("ChangeScene", Camera.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TowerPaysForTheFloorsReachedAndKeepsTheBest()
	{
		Play(90117);
		CheckPoint();
		// The floor reached, 23, comes from the Level int of an FSM on the object named
		// InitGameEvent.
		new GameObject("InitGameEvent").AddComponent<PlayMakerFSM>().FsmVariables.GetFsmInt("Level").Value = 23;
		TowerRankWindow window = Scene.Window<TowerRankWindow>("TowerRankWindow");
		Engine.Frame();
		int gold = Hero.GetGold();

		// After UpdateBestLevelNumber and ShowWindow, 23 is stored in towerBestLevel for the
		// current difficulty, levelUp is active, and 2044 gold is both shown and added.
		window.UpdateBestLevelNumber();
		window.ShowWindow();
		Assert.Equal(23, GameDataManager.Instance.gameData.towerBestLevel[(int)Game.gameDifficult]);
		Assert.True(window.levelUp.activeSelf);
		Assert.Equal("2044", window.moenyLabel.text);
		Assert.Equal(gold + 2044, Hero.GetGold());
		Assert.True(window.dieLabel.enabled);
		Assert.Empty(Debug.Errors);
	}

	/// <summary>
	/// Shows the death window at level 10300 with that many of item 27. The window pauses the game
	/// and shows the count it read.
	/// </summary>
	DieWindow Die(int pills)
	{
		Play(10300);
		DieWindow die = Scene.Window<DieWindow>("DieWindow");
		Scene.Graph(die.GetComponent<PlayMakerFSM>(), "ShowMenu", "HideMenu>Idle");
		// For 0 nothing is acquired, so the "0" asserted below rests on the count starting at 0.
		if (pills > 0) ItemManager.Instance.itemData.AcquireItem(27, pills);
		die.ShowWindow();
		Assert.Equal(pills.ToString(), die.itemLeft.text);
		Assert.Equal(GameState.Pause, Game.gameState);
		return die;
	}

	[Fact]
	public void ReviveSpendsARevivePill()
	{
		DieWindow die = Die(2);
		int revived = 0;
		// Counts UseNirvana events, so each test sees whether a revive was fired.
		EventManager.Instance.RegisterEvent(EventDefine.UseNirvana, (id, sender, e) => revived++);

		// With two held, a revive fires one event, spends one, resumes Play and hides the window
		// through HideMenu>Idle.
		die.Nirvana();
		Assert.Equal(1, revived);
		Assert.Equal(1, ItemManager.Instance.GetItemInfo(27).count);
		Assert.Equal(GameState.Play, Game.gameState);
		Assert.Equal("Idle", die.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void NoReviveWithoutARevivePill()
	{
		DieWindow die = Die(0);
		int revived = 0;
		EventManager.Instance.RegisterEvent(EventDefine.UseNirvana, (id, sender, e) => revived++);

		// With none held, nothing is fired or spent, and the window stays open with the game
		// paused.
		die.Nirvana();
		Assert.Equal(0, revived);
		Assert.Equal(0, ItemManager.Instance.GetItemInfo(27).count);
		Assert.True(die.isWindowEnable);
		Assert.Equal(GameState.Pause, Game.gameState);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void LeavingADuelRestoresTheDifficultyItStartedWith()
	{
		Play(90114);
		Game.gameMode = GameMode.Fight;
		Game.gameDifficult = GameDifficult.Level3;
		FightDieWindow window = Scene.Window<FightDieWindow>("FightDieWindow");
		Engine.Frame();
		// This is changed after the window's frame, so the Level3 restored on exit must be a value
		// the window kept from before the change.
		Game.gameDifficult = GameDifficult.Level1;

		window.OnButtonExit();
		Assert.Equal(GameDifficult.Level3, Game.gameDifficult);
		Assert.Equal(GameMode.Single, Game.gameMode);
		Assert.Equal(0, Game.nextSceneID);
		Assert.Equal("ChangeScene", Camera.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	/// <summary>A duel player: its scripts stay still (the object is inactive), its behaviour FSM runs apart.</summary>
	static GameObject Fighter(string name)
	{
		GameObject body = new GameObject(name);
		// The body is inactive so its scripts do not run. The disabled collider lets the reset
		// test show that both colliders are turned back on.
		body.SetActive(false);
		body.AddComponent<BoxCollider>().enabled = false;
		PlatformerController controller = body.AddComponent<PlatformerController>();
		controller.hunStatus = body.AddComponent<HunStatus>();
		controller.shangStatus = body.AddComponent<ShangStatus>();
		// The behaviour FSM lives on a separate active object, so it can reach Respawn while the
		// body stays inactive.
		controller.behaviorLogic = Scene.Graph(new GameObject(name + "Logic").AddComponent<PlayMakerFSM>(), "Respawn");
		return body;
	}

	[Fact]
	public void ANewDuelRoundRespawnsBothPlayersWithFullHealth()
	{
		Play(90114);
		Game.gameMode = GameMode.Fight;
		// OnButtonReset is checked through this FSM reaching its Reset state.
		PlayMakerFSM reset = Scene.Graph(new GameObject("ResetPlayer").AddComponent<PlayMakerFSM>(), "Reset");
		GameObject one = Hero.playerObject = Fighter("Player1"), two = Hero.player2Object = Fighter("Player2");
		FightDieWindow window = Scene.Window<FightDieWindow>("FightDieWindow");
		Scene.Graph(window.GetComponent<PlayMakerFSM>(), "Hide");
		// Shang is left dead at 0 HP, so the reset must restore GetMAXHP's value and Normal
		// status.
		Hero.shangData.playerdata.cur_hp = 0;
		Hero.shangData.playerdata.status = PlayerStatus.Die;

		window.OnButtonReset();
		Assert.Equal("Reset", reset.ActiveStateName);
		Assert.Equal(Hero.GetMAXHP(CurPlayer.Shang), Hero.shangData.playerdata.cur_hp);
		Assert.Equal(PlayerStatus.Normal, Hero.shangData.playerdata.status);
		Assert.True(one.GetComponent<BoxCollider>().enabled && two.GetComponent<BoxCollider>().enabled);
		Assert.Equal("Respawn", one.GetComponent<PlatformerController>().behaviorLogic.ActiveStateName);
		Assert.Equal("Respawn", two.GetComponent<PlatformerController>().behaviorLogic.ActiveStateName);
		Assert.Equal("Hide", window.GetComponent<PlayMakerFSM>().ActiveStateName);
		Assert.Empty(Debug.Errors);
	}
}

public class MapTests : WindowsTest
{
	WindowMainMap map;

	GameObject MapButton(int levelID)
	{
		// Map buttons send SelectLevel to the map. The sprite base map<id> gets _unlocked or
		// _locked appended after the first frame.
		GameObject button = Scene.Button("Level" + levelID, map, "SelectLevel");
		Wire.Child(button, "Sprite").AddComponent<UISprite>();
		button.AddComponent<UIImageButton>();
		MapLevelButton level = button.AddComponent<MapLevelButton>();
		level.levelID = levelID;
		level.spriteName = "map" + levelID;
		return button;
	}

	LevelButton Node(int levelID)
	{
		// Target is the child the camera should scroll to when the node is newly unlocked. The
		// background's TweenColor starts disabled, so only that node's tween turns on.
		LevelButton node = Scene.Button("Node" + levelID, map, "SelectLevel").AddComponent<LevelButton>();
		node.levelID = levelID;
		node.targetPos = Wire.Child(node.gameObject, "Target");
		node.buttonBackGround = Wire.Child(node.gameObject, "Back").AddComponent<UISprite>();
		node.buttonBackGround.gameObject.AddComponent<TweenColor>().enabled = false;
		return node;
	}

	[Fact]
	public void OnlyUnlockedLevelsArePickedAndEscQuitsWhileNoneIs()
	{
		Play(0);
		map = new GameObject("MainMap").AddComponent<WindowMainMap>();
		GameObject open = MapButton(90100), locked = MapButton(90101);
		QuiteMap quit = Scene.Window<QuiteMap>("QuiteMap");
		Scene.Graph(quit.fsm, "ShowMenu", "Quite", "HideMenu>Idle");
		LevelInfoWindow info = Scene.Window<LevelInfoWindow>("LevelInfoWindow");
		quit.mainMap = info.mainMap = map;
		Engine.Frame();
		Assert.Equal("map90100_unlocked", open.GetComponent<UIImageButton>().target.spriteName);
		Assert.Equal("map90101_locked", locked.GetComponent<UIImageButton>().hoverSprite);

		// A locked level leaves selectedLevel at -1, and only the unlocked one selects.
		UICamera.Click(locked);
		Assert.Equal(-1, map.selectedLevel);
		UICamera.Click(open);
		Assert.Equal(90100, map.selectedLevel);
		// The level label shows only while a level is selected. Escape leaves the quit FSM Idle
		// while a level is picked and opens it once Deselect clears the pick.
		info.ShowLevelInfo();
		Assert.True(info.label.gameObject.activeSelf);
		Input.Tap(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("Idle", quit.fsm.ActiveStateName);

		map.Deselect();
		Engine.Frame();
		info.ShowLevelInfo();
		Assert.False(info.label.gameObject.activeSelf);
		Input.Tap(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("ShowMenu", quit.fsm.ActiveStateName);
		quit.Confirm();
		Assert.Equal("Quite", quit.fsm.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ANewlyUnlockedNodeShowsItselfOnceAndCanBePicked()
	{
		Play(0);
		new GameObject("Level").AddComponent<LevelAttributes>();
		CameraScrolling scrolling = Camera.gameObject.AddComponent<CameraScrolling>();
		map = new GameObject("MainMap").AddComponent<WindowMainMap>();
		Level level = LevelManager.Instance.levelData.GetLevel(90102);
		// enableAnim marks 90102 as newly unlocked. The first frame plays its show, puts the game
		// in GameEvent and clears the flag, so the show runs only once.
		level.enable = level.enableAnim = true;
		LevelButton node = Node(90102), locked = Node(90101);
		Engine.Frame();

		Assert.Equal(GameState.GameEvent, Game.gameState);
		Assert.Same(node.targetPos.transform, scrolling.target);
		Assert.True(node.buttonBackGround.GetComponent<TweenColor>().enabled);
		Assert.False(locked.buttonBackGround.GetComponent<TweenColor>().enabled);
		Assert.False(level.enableAnim);
		// ShowOver ends the show and returns the game to Play.
		node.ShowOver();
		Assert.Equal(GameState.Play, Game.gameState);

		UICamera.Click(locked.gameObject);
		Assert.Equal(-1, map.selectedLevel);
		UICamera.Click(node.gameObject);
		Assert.Equal(90102, map.selectedLevel);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void LevelRecordShowsEachDifficultysScoreAndRank()
	{
		Play(0);
		LevelRecordWindow record = Scene.Window<LevelRecordWindow>("LevelRecordWindow");
		Scene.Graph(record.fsm, "ShowMenu", "HideMenu>Idle");
		LevelGrade[] grades = LevelManager.Instance.levelData.GetLevel(10300).levelGrade;
		// Easy is left untouched and shows score 0 and rankE. Normal and extreme come from slots 1
		// and 3.
		grades[1].scores = 36000;
		grades[1].rank = LevelRank.B;
		grades[3].rank = LevelRank.S;

		record.ShowLevelRecord(10300);
		Assert.Equal("ShowMenu", record.fsm.ActiveStateName);
		Assert.Equal("0", record.easyScore.text);
		Assert.Equal("rankE", record.easyPic.spriteName);
		Assert.Equal("36000", record.normalScore.text);
		Assert.Equal("rankB", record.normalPic.spriteName);
		Assert.Equal("rankS", record.extremePic.spriteName);
		record.HideLevelRecord();
		Assert.Equal("Idle", record.fsm.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}
}
