/*
 * Three test classes run on the booted game. One checks that the data tables load and that the
 * start menu shows Continue only once an autosave exists. One round-trips a ConfigData through
 * SaveLoadManager's XML file. One checks that EventManager handlers, with and without a sender
 * filter, stop receiving after unregistering.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsTheTablesAndShowsContinueOnlyWithAnAutosave()
	{
		Assert.Equal(32, ItemManager.Instance.itemData.item.Count);
		Assert.Equal(42, SkillManager.Instance.skillData.skill.Count);
		Assert.NotNull(LevelManager.Instance.levelData.GetLevel(90100));
		Assert.NotNull(AchievementManager.Instance.achievementData.GetAchievementInfo(400016));
		// Only the book table is given a lower bound (at least 32) rather than an exact count.
		Assert.True(EyeDataManager.Instance.bookData.books.Count >= 32);
		Assert.Equal("Start", Application.loadedLevelName);
		StartMenu menu = Object.FindObjectOfType<StartMenu>();
		// Without an autosave, Continue is hidden and focus goes to defaultFocus. After New(0) and
		// a Reboot, Continue is shown and takes focus.
		Assert.False(menu.continueButton.activeSelf);
		Assert.Same(menu.defaultFocus, UICamera.selectedObject);

		SaveDataManager.Instance.New(0);
		Reboot();

		menu = Object.FindObjectOfType<StartMenu>();
		Assert.True(menu.continueButton.activeSelf);
		Assert.Same(menu.continueButton, UICamera.selectedObject);
		Assert.Empty(Debug.Errors);
	}
}

public class SaveLoadManagerTests : GameTest
{
	[Fact]
	public void AMissingFileIsReportedThenWrittenAsPlainXmlAndReadBack()
	{
		SaveLoadManager manager = new SaveLoadManager("GlobalSave", "Probe", true);
		Assert.False(manager.isXMLExit());
		ConfigData config = new ConfigData();
		config.qualityLevel = 2;
		manager.SerializeObject(config, typeof(ConfigData));
		manager.CreateXML();

		string file = Path.Combine(SaveDir, "GlobalSave", "Probe.xml");
		// qualityLevel is written as a plain XML element, and a fresh manager on the same file
		// reads the 2 back.
		Assert.Contains("<qualityLevel>2</qualityLevel>", File.ReadAllText(file));
		SaveLoadManager reader = new SaveLoadManager("GlobalSave", "Probe", true);
		Assert.True(reader.isXMLExit());
		reader.LoadXML();
		Assert.Equal(2, ((ConfigData)reader.DeserializeObject(typeof(ConfigData))).qualityLevel);
	}
}

public class EventManagerTests : GameTest
{
	[Fact]
	public void HandlersGetTheirEventsUntilUnregistered()
	{
		// all counts every ToggleEnemyBar post. filtered is registered with ConfigManager.Instance
		// as sender and counts only posts carrying true.
		int any = 0, fromConfig = 0;
		EventManager.EventHandler all = (id, sender, e) => any++;
		EventManager.EventHandler filtered = (id, sender, e) => fromConfig += ((BoolEventArgs)e).boolValue ? 1 : 0;
		EventManager.Instance.RegisterEvent(EventDefine.ToggleEnemyBar, all);
		EventManager.Instance.RegisterEvent(EventDefine.ToggleEnemyBar, filtered, ConfigManager.Instance);

		EventManager.Instance.PostEvent(EventDefine.ToggleEnemyBar, this, new BoolEventArgs(true));
		ConfigManager.Instance.enableEnemyHPBar = true;
		EventManager.Instance.PostEvent(EventDefine.Saving, this);
		// The direct post comes from this test object, so only all sees it (any 1). Setting
		// enableEnemyHPBar reaches both handlers (any 2, fromConfig 1), and the Saving post
		// reaches neither.
		Assert.Equal(2, any);
		Assert.Equal(1, fromConfig);

		EventManager.Instance.UnregisterEvent(EventDefine.ToggleEnemyBar, all);
		// filtered is removed with the same sender it was registered with. Resetting the flag
		// afterwards leaves both counts unchanged.
		EventManager.Instance.UnregisterEvent(EventDefine.ToggleEnemyBar, filtered, ConfigManager.Instance);
		ConfigManager.Instance.enableEnemyHPBar = false;
		Assert.Equal(2, any);
		Assert.Equal(1, fromConfig);
	}
}
