/*
 * Checks that a kill, console unlock commands and a shown tutorial reach the bestiary, book and
 * tutorial library windows and the notification queue. Each test builds its windows by hand with
 * Wire and Engine.NewPrefab and gives each list a cell prefab from Cell. It then steps Engine
 * frames, selects list cells through UICamera.selectedObject, and reads labels, FSM states and
 * game data. RunOnEnter lets a test see when a PlayMaker state is entered. Every test ends by
 * asserting that Debug.Errors is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

/// <summary>Runs the given code when its state is entered, as the editor's call-method actions do.</summary>
public class RunOnEnter : FsmStateAction
{
	/// <summary>
	/// Each instance holds its own delegate, so several states can each record something different.
	/// </summary>
	readonly Action action;
	public RunOnEnter(Action action) { this.action = action; }
	/// <summary>
	/// Finish follows right after the action, so a state built from this action can leave at once
	/// through a FINISHED transition, as the notification test's states do.
	/// </summary>
	public override void OnEnter() { action(); Finish(); }
}

/// <summary>The bestiary, the books, the tutorials and the notifications.</summary>
public class AchievementLibraryTests : GameTest
{
	/// <summary>A list cell prefab: the eye button of the given kind with its label.</summary>
	static GameObject Cell(string path, UIEye.EyeButtonType type)
	{
		// Made with Engine.NewPrefab because the lists clone it for each entry through newItem.
		GameObject cell = Engine.NewPrefab(path);
		cell.AddComponent<BoxCollider>().size = new Vector3(200, 40, 1);
		cell.AddComponent<UIButtonKeys>();
		cell.AddComponent<UIButtonSendFsmEvent>();
		cell.AddComponent<UIWindowItem>();
		UIEye eye = cell.AddComponent<UIEye>();
		eye.buttonType = type;
		// The text label is a child named Label; the Label helper below reads it back through this
		// buttonLabel reference.
		eye.buttonLabel = Wire.Child(cell, "Label").AddComponent<UILabel>();
		return cell;
	}

	/// <summary>
	/// Reads the text of the i-th cloned cell through the UIEye that Cell attached; it throws if
	/// the list holds fewer than i + 1 items.
	/// </summary>
	static string Label(ItemList list, int i) { return list.item[i].GetComponent<UIEye>().buttonLabel.text; }

	/// <summary>A level's ground enemy with its LogicFSM and MindFSM, its AI, and a player beside it.</summary>
	static UnitEnemy Enemy(int enemyID)
	{
		// Builds the same objects that EnemyScene's BuildLevel makes (DynamicLayerEnemy, a tagged
		// main camera with exLayerMng, spawn points), here without loading a level.
		new GameObject("DynamicLayerEnemy").AddComponent<exLayer>();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<exLayerMng>();
		GameMain.Instance.UI.comboQuality = Wire.Window<UIComboQuality>("ComboQuality");
		GameMain.Instance.UI.comboQuality.windowFsm.Fsm.AddState("Hide");
		GameObject spawn = new GameObject("SpawnPoints");
		// SpawnPoints is added while its object is inactive, so its spawnpoints array is filled
		// before the component first runs when the object is activated below.
		spawn.SetActive(false);
		spawn.AddComponent<SpawnPoints>().spawnpoints = new[] { Wire.Child(spawn, "SpawnPoint0") };
		spawn.GetComponent<SpawnPoints>().spawnpoints[0].AddComponent<SpawnPoint>();
		spawn.SetActive(true);

		GameObject player = new GameObject("Player");
		// The player is likewise kept inactive until its tag, FSMs, controller and registration
		// are all in place.
		player.SetActive(false);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayMakerFSM>().FsmName = "LogicFSMHun";
		player.AddComponent<PlayMakerFSM>().FsmName = "LogicFSMShang";
		Wire.Child(player, "MoveHelper").AddComponent<MoveHelper>();
		player.AddComponent<PlatformerController>();
		// Both references point at one object; Strike's attack box names GameMain.Instance.player
		// as its father.
		DataManager.Instance.player.playerObject = GameMain.Instance.player = player;
		player.SetActive(true);

		GameObject enemy = new GameObject("Enemy");
		enemy.SetActive(false);
		enemy.tag = "enemy";
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<exLayer>();
		PlayMakerFSM logic = enemy.AddComponent<PlayMakerFSM>();
		logic.FsmName = "LogicFSM";
		logic.Fsm.AddState("ground stand");
		// A hit only counts while Atkedable is true, as EnemyTests'
		// HitsCountOnlyWhileAtkedableAndTheAIOrTestModeIsOn shows.
		logic.FsmVariables.GetFsmBool("Atkedable").Value = true;
		enemy.AddComponent<PlayMakerFSM>().FsmName = "MindFSM";
		enemy.AddComponent<EnemyController>();
		UnitEnemy body = enemy.AddComponent<UnitEnemy>();
		body.enemyID = enemyID;
		// With only 10 hit points, the 1000-power strike leaves curHp far below zero.
		body.MaxHp = 10;
		body.CanHurt = true;
		body.enableAI = true;
		enemy.AddComponent<DaggerAI>().skillcd = new SkillCD[0];
		enemy.SetActive(true);
		// Two frames let the new components start before the caller strikes.
		Engine.Frames(2);
		return body;
	}

	/// <summary>The player's attack box, strong enough to kill, over the enemy.</summary>
	static void Strike(UnitEnemy enemy)
	{
		GameObject box = new GameObject("Attack");
		// The box is switched on only after its tag, position, trigger collider, father and power
		// are set, so it is a complete playerattack from its first frame.
		box.SetActive(false);
		box.tag = "playerattack";
		box.transform.position = enemy.transform.position;
		box.AddComponent<BoxCollider>().isTrigger = true;
		AttackProperty attack = box.AddComponent<AttackProperty>();
		attack.father = GameMain.Instance.player;
		attack.minPower = 1000;
		box.SetActive(true);
		Engine.Frames(2);
	}

	[Fact]
	public void AnEnemyKilledUnlocksItsEntryInTheBestiary()
	{
		UnitEnemy enemy = Enemy(10102);
		EnemyInfoWindow window = Wire.Window<EnemyInfoWindow>("EnemyInfoWindow");
		window.enemyList.newItem = Cell("UI/EnemyItem", UIEye.EyeButtonType.EnemyInfo);
		window.totalLine = 5;
		EnemyStatInfo info = window.enemyInfo;
		info.enemyName = Wire.Child(window.gameObject, "Name").AddComponent<UILabel>();
		info.enemyDesc = Wire.Child(window.gameObject, "Desc").AddComponent<UILabel>();
		info.enemyKills = Wire.Child(window.gameObject, "Kills").AddComponent<UILabel>();
		info.render = Wire.Child(window.gameObject, "Render").AddComponent<EasyMotion2D.SpriteRenderer>();
		info.animation = info.render.gameObject.AddComponent<EasyMotion2D.SpriteAnimation>();
		info.render.gameObject.AddComponent<EasyMotion2D.SpriteMeshRenderer>();
		info.light = Wire.Child(window.gameObject, "Light").AddComponent<UISprite>();
		info.attRating = new[] { Wire.Child(window.gameObject, "Star1").AddComponent<UISprite>(), Wire.Child(window.gameObject, "Star2").AddComponent<UISprite>() };
		window.fsm.Fsm.AddState("SkillShowOver");

		Strike(enemy);
		window.UpdateList();
		Engine.Frame();
		// Selecting the second cell fills the details in info; the label check expects the killed
		// enemy at index 1, with locked "????" cells on either side.
		UICamera.selectedObject = window.enemyList.item[1];
		Engine.Frame();

		Assert.True(enemy.curHp < 0);
		Assert.Equal(1, EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes(10102));
		// The unlock notification carries id 1, matching the cell at index 1, and not the enemy ID
		// 10102.
		Assert.Contains(GameMain.Instance.UI.notificationWindow.notificationQueue, n => n.type == NotificationWindow.NotifcationType.UnlockEnemy && n.id == 1);
		Assert.Equal(new[] { "????", "Enemy 10102", "????" }, Enumerable.Range(0, 3).Select(i => Label(window.enemyList, i)));
		Assert.Equal("Enemy 10102", info.enemyName.text);
		Assert.Equal("Enemy 10102.", info.enemyDesc.text);
		Assert.Equal("1", info.enemyKills.text);
		// Of the two rating stars, only the first is lit for this enemy.
		Assert.True(info.attRating[0].enabled);
		Assert.False(info.attRating[1].enabled);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheBookWindowShowsTheUnlockedBooksTheDemoAllows()
	{
		// Books 0 and 5 are unlocked through the console, yet the asserts expect book 5 to stay
		// disabled, which the test's name ties to what the demo allows.
		UIInput console = ConsoleWindow.Open();
		console.Submit("unlockbook-0");
		console.Submit("unlockbook-5");
		BookWindow window = Wire.Window<BookWindow>("BookWindow");
		window.bookList.newItem = Cell("UI/BookItem", UIEye.EyeButtonType.Book);
		window.totalLine = 5;
		window.bookInfo.bookTitle = Wire.Child(window.gameObject, "Title").AddComponent<UILabel>();
		window.bookInfo.bookContent = Wire.Child(window.gameObject, "Content").AddComponent<UILabel>();
		window.bookInfo.light = Wire.Child(window.gameObject, "Light").AddComponent<UISprite>();
		Engine.Frame();

		window.UpdateBookList();
		Engine.Frame();

		// Six cells are built although totalLine is 5, and only book 0 shows a title.
		Assert.Equal(new[] { "Book 0", "????", "????", "????", "????", "????" }, Enumerable.Range(0, 6).Select(i => Label(window.bookList, i)));
		Assert.False(EyeDataManager.Instance.GetBookInfo(5).isEnable);
		Assert.Equal("Book 0", window.bookInfo.bookTitle.text);
		Assert.Equal("Book 0.", window.bookInfo.bookContent.text);
		// With no selection made yet, the first cell is the one stored in the window FSM's book
		// variable.
		Assert.Same(window.bookList.item[0], window.fsm.FsmVariables.GetFsmGameObject("book").Value);
		Assert.Equal(EyeDataManager.Instance.bookData.books.Count, window.bookWindow.itemList.Count);

		// A book scrolled down, then another chosen: its content starts at the top and scrolls from there.
		foreach (int id in new[] { 0, 1 })
		{
			Book book = EyeDataManager.Instance.bookData.books[id];
			book.isEnable = true;
			// Eight lines are given so there is content to scroll; all three language fields are
			// set so the text is the same whichever language is active.
			book.content = book.content_en = book.content_jp = "1\n2\n3\n4\n5\n6\n7\n8";
		}
		window.fsm.Fsm.AddState("SkillShowOver");
		window.fsm.Fsm.SetState("SkillShowOver");
		// The starting y of the content label is read once, before either book is selected or
		// scrolled.
		float top = window.bookInfo.bookContent.transform.position.y;
		foreach (int i in new[] { 0, 1 })
		{
			UICamera.selectedObject = window.bookList.item[i];
			Engine.Frames(20);
			window.ScrollDown();
			Engine.Frames(20);
			// Both books end 3 above the same start after one ScrollDown each, so selecting the
			// second book put its content back at the top instead of keeping the first book's
			// scroll.
			Assert.Equal(top + 3, window.bookInfo.bookContent.transform.position.y, 3);
		}
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AShownTutorialPlaysItsVideoAndJoinsTheLibrary()
	{
		WindowTutorial page = Wire.Window<WindowTutorial>("TutorialWindow");
		page.video.AddComponent<MeshRenderer>();
		page.fsm.Fsm.AddState("Hidden");
		page.fsm.Fsm.AddState("Shown");
		page.fsm.Fsm.AddTransition("Hidden", "Show", "Shown");
		PlayMakerFSM level = new GameObject("TutorialTrigger").AddComponent<PlayMakerFSM>();
		level.Fsm.AddState("Wait");
		// Entering Tutorial runs ShowTutorial for tutorial 4 with the video tutor04, 0.5 seconds
		// long.
		level.Fsm.AddState("Tutorial", new ShowTutorial { tutorialNum = new FsmInt(4), videoName = new FsmString("tutor04"), videoTime = new FsmFloat(0.5f) });
		level.Fsm.AddTransition("Wait", "Enter", "Tutorial");
		Engine.Frame();

		level.SendEvent("Enter");
		Engine.Frame();
		// The test expects the video's renderer to hold a MovieTexture as its main texture once
		// the tutorial is shown.
		MovieTexture movie = (MovieTexture)page.video.renderer.material.mainTexture;
		Assert.Equal("Tip 4", page.tutorName.text);
		Assert.Equal("Tip 4.", page.tutorText.text);
		Assert.Equal("Shown", page.fsm.ActiveStateName);
		Assert.True(movie.isPlaying);
		// After 30 frames the 0.5-second video is expected to have stopped.
		Engine.Frames(30);
		Assert.False(movie.isPlaying);

		TutorWindow library = Wire.Window<TutorWindow>("TutorWindow");
		library.tutorList.newItem = Cell("UI/TutorItem", UIEye.EyeButtonType.Tutor);
		library.totalLine = 5;
		TutorInfo info = library.tutorInfo;
		info.tutorName = Wire.Child(library.gameObject, "Name").AddComponent<UILabel>();
		info.tutorText = Wire.Child(library.gameObject, "Text").AddComponent<UILabel>();
		info.tutorVideo = Wire.Child(library.gameObject, "Player").AddComponent<PlayMakerFSM>();
		info.video = Wire.Child(library.gameObject, "Video");
		info.video.AddComponent<MeshRenderer>();
		library.fsm.Fsm.AddState("SkillShowOver");
		Engine.Frame();
		library.UpdateList();
		Engine.Frame();
		// Before any selection, the details show the first entry.
		Assert.Equal("Tip 0", info.tutorName.text);

		// Cell 4 is the tutorial shown above, so its details appear; cell 5 was never shown, so
		// its details read "????" even though its list label is "Tip 5".
		UICamera.selectedObject = library.tutorList.item[4];
		Engine.Frame();
		Assert.Equal("Tip 4", info.tutorName.text);
		UICamera.selectedObject = library.tutorList.item[5];
		Engine.Frame();
		Assert.Equal("????", info.tutorName.text);
		Assert.Equal("Tip 5", Label(library.tutorList, 5));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void NotificationsAreShownOneAFrameInTheOrderTheyCame()
	{
		NotificationWindow notes = GameMain.Instance.UI.notificationWindow;
		Wire.Fill(notes, 1);
		List<string> shown = new List<string>();
		notes.fsm.Fsm.AddState("Wait");
		foreach (string kind in new[] { "Item", "Achievement", "Book", "Enemy" })
		{
			// The foreach variable is a fresh one on each pass, so each lambda records its own
			// kind. Finish in RunOnEnter sends FINISHED, which returns the state to Wait in the
			// same step.
			notes.fsm.Fsm.AddState(kind, new RunOnEnter(() => shown.Add(kind)));
			notes.fsm.Fsm.AddTransition("Wait", "Show" + kind, kind);
			notes.fsm.Fsm.AddTransition(kind, "FINISHED", "Wait");
		}
		notes.fsm.Fsm.SetState("Wait");
		UIInput console = ConsoleWindow.Open();

		console.Submit("unlockitem-3");
		console.Submit("unlockachiv-1");
		console.Submit("unlockbook-1");
		console.Submit("unlockenemy-10102");
		// Four unlocks arrive within one frame, but only the first is shown; the rest wait in
		// notificationQueue.
		Engine.Frame();
		Assert.Equal(new[] { "Item" }, shown);
		// Three more frames show the other three, one per frame and in the order they were
		// submitted, which empties the queue.
		Engine.Frames(3);

		Assert.Equal(new[] { "Item", "Achievement", "Book", "Enemy" }, shown);
		Assert.Empty(notes.notificationQueue);
		Assert.Equal("Equipment 3", notes.ItemName.text);
		Assert.Equal("ITEM_003", notes.ItemIcon.spriteName);
		Assert.Equal("Achievement 1", notes.AchievementName.text);
		Assert.Equal("trophy_1", notes.AchievementIcon.spriteName);
		Assert.Equal("Book 1", notes.BookName.text);
		Assert.Equal("Enemy 10102", notes.EnemyName.text);
		Assert.Empty(Debug.Errors);
	}
}
