/*
 * Drives the debug console as a player would. ConsoleWindow builds the window, Submit types a
 * command and presses Return, and Log reads the echoed lines. The tests cover each known command's
 * effect and echo, the nextlevel scene change, unknown or malformed input, and the Console queuing
 * log entries only while it is enabled.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The debug console as its window holds it: an input field with ConsoleInput echoing into a text
/// list, and the Console log queue beside it.
/// </summary>
public static class ConsoleWindow
{
	public static UIInput Open()
	{
		GameObject window = new GameObject("ConsoleWindow");
		// The window stays inactive until Console and ConsoleInput share one UITextList, so their
		// enable-time code sees it. The frame below then runs their startup.
		window.SetActive(false);
		window.AddComponent<PlayMakerFSM>();
		window.AddComponent<Console>().textList = Wire.Child(window, "Log").AddComponent<UITextList>();
		GameObject field = Wire.Child(window, "Input");
		UIInput input = field.AddComponent<UIInput>();
		field.AddComponent<ConsoleInput>().textList = window.GetComponent<Console>().textList;
		window.SetActive(true);
		Engine.Frame();
		return input;
	}

	/// <summary>Types the command into the focused field and presses Return.</summary>
	public static void Submit(this UIInput input, string command)
	{
		// The field is selected first so the typed text lands in it; the trailing carriage return
		// is the Return press that submits.
		input.selected = true;
		UICamera.Type(command + "\r");
	}

	public static IList Log(this UIInput input)
	{
		// paragraphs is cast to IList so tests can count and index the echoed lines.
		return (IList)input.GetComponent<ConsoleInput>().textList.paragraphs;
	}
}

public class ConsoleTests : GameTest
{
	[Fact]
	public void EachKnownCommandChangesWhatItNamesAndIsEchoed()
	{
		UIInput console = ConsoleWindow.Open();
		ItemData items = ItemManager.Instance.itemData;
		SkillData skills = SkillManager.Instance.skillData;
		Player player = DataManager.Instance.player;
		int gold = player.GetGold();
		int crystals = items.item[28].count;

		console.Submit("unlockitem-3");
		console.Submit("upgradeitem-3");
		console.Submit("getitem-28-4");
		console.Submit("equipitem-3-0-0");
		console.Submit("unlockskill-1");
		console.Submit("unlockachiv-1");
		console.Submit("unlockbook-1");
		console.Submit("unlockenemy-10102");
		console.Submit("addgold-50");
		console.Submit("setitem-4-1-2");
		console.Submit("setskill-2-0-0");
		console.Submit("setachiv-2-1");
		console.Submit("setbook-2-1");

		// Results: getitem-28-4 adds 4 to item 28, and equipitem-3-0-0 puts item 3 in Hun's first
		// slot. setitem-4-1-2 unlocks item 4 at level 2, and setskill-2-0-0 disables skill 2 at
		// level 0.
		Assert.False(items.item[3].isLocked);
		Assert.Equal(2, items.item[3].itemLevel);
		Assert.Equal(crystals + 4, items.item[28].count);
		Assert.Equal(3, player.GetEquipment(CurPlayer.Hun)[0]);
		Assert.Equal(Item.EquipmentState.Hun, items.item[3].equipState);
		Assert.Equal(2, skills.skill[1].skillLevel);
		Assert.True(AchievementManager.Instance.achievementData.GetAchievementInfo(1).enable);
		Assert.True(EyeDataManager.Instance.GetBookInfo(1).isEnable);
		Assert.True(EyeDataManager.Instance.GetEnemyStat(1).isEnable);
		Assert.Equal(gold + 50, player.GetGold());
		Assert.False(items.item[4].isLocked);
		Assert.Equal(2, items.item[4].itemLevel);
		Assert.False(skills.skill[2].enable);
		Assert.Equal(0, skills.skill[2].skillLevel);
		Assert.True(AchievementManager.Instance.achievementData.GetAchievementInfo(2).enable);
		Assert.True(EyeDataManager.Instance.GetBookInfo(2).isEnable);
		// All 13 commands are echoed in order, the last at index 12, and the field is left empty.
		Assert.Equal(13, console.Log().Count);
		Assert.Equal("setbook-2-1", console.Log()[12]);
		Assert.Equal("", console.text);
		// The slot was empty: equipitem first takes off item 0, which TakeOf refuses.
		Assert.Equal(new[] { "Error: this is not a Equipment" }, Debug.Errors.ToArray());
	}

	[Fact]
	public void NextLevelLoadsTheLevelFromTheFirstSpawnPoint()
	{
		UIInput console = ConsoleWindow.Open();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		PlayMakerFSM fader = camera.AddComponent<PlayMakerFSM>();
		fader.Fsm.AddState("Idle");
		fader.Fsm.AddState("ChangeScene");
		fader.Fsm.AddTransition("Idle", "ChangeScene", "ChangeScene");
		GameObject hero = new GameObject("Player");
		hero.SetActive(false);
		PlatformerController controller = hero.AddComponent<PlatformerController>();
		// Spawn point 3 is set on both the controller and the player data, so the reset to 0 shows
		// in each.
		controller.spawnPointID = 3;
		controller.movement.direction = new Vector3(-1, 0, 0);
		Game.player = hero;
		DataManager.Instance.player.spawnpointid = 3;
		Engine.Frame();

		console.Submit("nextlevel-90100");
		Engine.Frame();

		// nextlevel-90100 zeroes both spawn ids, keeps facing -1, names Level_90100 and moves the
		// camera FSM to ChangeScene.
		Assert.Equal(0, controller.spawnPointID);
		Assert.Equal(0, DataManager.Instance.player.spawnpointid);
		Assert.Equal(-1f, DataManager.Instance.player.direction.x);
		Assert.Equal("Level_90100", Game.nextSceneName);
		Assert.Equal("ChangeScene", fader.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AnUnknownCommandOrPlainTextIsOnlyEchoed()
	{
		UIInput console = ConsoleWindow.Open();
		int gold = DataManager.Instance.player.GetGold();

		// An unknown name, and addgold without a dash, are only echoed: gold is unchanged and no
		// error is logged.
		console.Submit("fly-100");
		console.Submit("addgold");

		Assert.Equal(new[] { "fly-100", "addgold" }, console.Log());
		Assert.Equal(gold, DataManager.Instance.player.GetGold());
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AMalformedOrMissingArgumentStopsTheCommandAndKeepsTheText()
	{
		UIInput console = ConsoleWindow.Open();
		int gold = DataManager.Instance.player.GetGold();

		// A non-numeric argument throws FormatException, which is logged as an error. The text
		// stays in the field and nothing is echoed.
		console.Submit("addgold-ten");
		Assert.Equal(gold, DataManager.Instance.player.GetGold());
		Assert.Equal("addgold-ten", console.text);
		Assert.StartsWith("Exception: FormatException", Debug.Errors[0]);

		// The field is cleared by hand because the failed command left its text. getitem with one
		// argument then fails on the missing index.
		console.text = "";
		console.Submit("getitem-28");
		Assert.Equal("getitem-28", console.text);
		Assert.StartsWith("Exception: IndexOutOfRangeException", Debug.Errors[1]);
		Assert.Empty(console.Log());
	}

	[Fact]
	public void TheConsoleQueuesTheLogWhileItIsEnabled()
	{
		UIInput console = ConsoleWindow.Open();
		Console log = console.transform.parent.GetComponent<Console>();
		// entries is a private field, so it is read by reflection.
		IEnumerable entries = (IEnumerable)typeof(Console).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(log);

		Debug.LogWarning("low health");
		log.enabled = false;
		Debug.Log("not heard");

		// The warning logged while enabled is queued, but the Log after disabling is not, so
		// exactly one entry remains with the warning's message and type.
		object entry = System.Linq.Enumerable.Single(System.Linq.Enumerable.Cast<object>(entries));
		Assert.Equal("low health", entry.GetType().GetField("message").GetValue(entry));
		Assert.Equal(LogType.Warning, entry.GetType().GetField("type").GetValue(entry));
	}
}
