using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scene pieces the window jobs need: windows with their FSM, the main camera, list prefabs.</summary>
static class Scene
{
	/// <summary>The window script on an object that carries its own FSM (the script's Awake takes it).</summary>
	public static T Window<T>(string name) where T : Component
	{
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
		fsm.Fsm.AddState("Idle");
		foreach (string link in links)
		{
			string[] parts = link.Split('>');
			string state = parts[parts.Length - 1];
			if (fsm.Fsm.GetState(state) == null) fsm.Fsm.AddState(state);
			fsm.Fsm.AddGlobalTransition(parts[0], state);
		}
		return fsm;
	}

	/// <summary>The level's camera: its FSM changes scene or exits, the front camera carries the blur.</summary>
	public static PlayMakerFSM MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraFocus focus = cam.AddComponent<CameraFocus>();
		focus.cameraFront = Wire.Child(cam, "Front").AddComponent<Camera>();
		focus.cameraFront.gameObject.AddComponent<BlurEffect>();
		return Graph(cam.AddComponent<PlayMakerFSM>(), "ChangeScene", "ExitGame");
	}

	/// <summary>A button that sends function to target when clicked.</summary>
	public static GameObject Button(string name, Component target, string function)
	{
		GameObject button = new GameObject(name);
		button.AddComponent<BoxCollider>();
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = function;
		return button;
	}

	/// <summary>A prefab part outside the scene.</summary>
	public static GameObject Asset(GameObject parent, string name)
	{
		GameObject go = Engine.NewPrefab("Test/" + parent.name + "/" + name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>Gives a plain part (an info panel's set of labels) its widgets, children of the window.</summary>
	public static void Parts(object holder, GameObject parent)
	{
		foreach (var f in holder.GetType().GetFields())
			if (f.FieldType == typeof(GameObject))
				f.SetValue(holder, Wire.Child(parent, f.Name));
			else if (typeof(Component).IsAssignableFrom(f.FieldType))
				f.SetValue(holder, Wire.Child(parent, f.Name).AddComponent(f.FieldType));
	}

	/// <summary>The list's row prefab: a button with a collider and key links, and the row script T.</summary>
	public static T Row<T>(ItemList list) where T : Component
	{
		GameObject row = Engine.NewPrefab("Test/" + list.name + "Row");
		row.AddComponent<BoxCollider>();
		row.AddComponent<UIButtonKeys>();
		row.AddComponent<UIImageButton>();
		T script = row.AddComponent<T>();
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(UISprite) || f.FieldType == typeof(UILabel))
				f.SetValue(script, Asset(row, f.Name).AddComponent(f.FieldType));
			else if (f.FieldType == typeof(GameObject))
				f.SetValue(script, Asset(row, f.Name).AddComponent<UILabel>().gameObject);
		list.newItem = row;
		return script;
	}
}

/// <summary>Tests that start in a level: its scene loaded, the game in Play.</summary>
public abstract class WindowsTest : GameTest
{
	protected PlayMakerFSM Camera;

	protected void Play(int levelID, GameState state = GameState.Play)
	{
		Application.LoadLevel(LevelManager.Instance.levelData.GetLevel(levelID).levelName);
		Engine.Frame();
		Game.nextSceneID = levelID;
		Game.UpdateLoadLevelInfo();
		Game.gameState = state;
		Camera = Scene.MainCamera();
	}

	protected static AchievementData Achievements { get { return AchievementManager.Instance.achievementData; } }
}

public class PauseMenuTests : WindowsTest
{
	WindowEscBattle Menu()
	{
		WindowEscBattle esc = Scene.Window<WindowEscBattle>("EscWindow");
		Scene.Graph(esc.fsm, "ShowMenu>MenuShowOver", "ShowSkill>SkillShowOver", "ShowState>StateShowOver", "HideMenu>Idle",
			"ShowSave", "ShowSetting", "ShowMall", "ShowAchievement");
		Scene.Parts(esc.skillInfo = new SkillInfo(), esc.gameObject);
		Scene.Parts(esc.itemInfo2 = new ItemInfo(), esc.gameObject);
		Scene.Row<UISkill>(esc.skillList.AddComponent<ItemList>());
		Scene.Row<UIItem>(esc.equipmentList.AddComponent<ItemList>());
		Engine.Frame();
		return esc;
	}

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

		Input.Tap(KeyCode.Q);
		Engine.Frame();
		Assert.True(esc.anotherPlayer);
		AllOf(CurPlayer.Shang, esc.skillList.GetComponent<ItemList>());
		Assert.Equal("head_shang", esc.icon.spriteName);
		ItemList equipment = esc.equipmentList.GetComponent<ItemList>();
		Assert.Equal(DataManager.Instance.player.shangData.GetEquiptmentNum(), equipment.item.Count);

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
	}

	[Fact]
	public void PagesOpenAndExitChoosesTheSceneFromTheLevel()
	{
		Play(10805);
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

		esc.ExitGame();
		Assert.Equal(90104, Game.nextSceneID);
		Assert.Equal("Level_90104", Game.nextSceneName);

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
		SpawnPoints points = Scene.Window<SpawnPoints>("SpawnPoints");
		points.spawnpoints = new[] { Wire.Child(points.gameObject, "SpawnPoint0").AddComponent<SpawnPoint>().gameObject };
		WindowEscBattle esc = Menu();
		DataManager.Instance.player.spawnpointid = 0;
		Game.nextSceneID = 0;

		esc.RestartButton();
		Assert.Equal("ChangeScene", Camera.ActiveStateName);
		Assert.Equal(10805, Game.nextSceneID);
		Assert.Equal(-1, Game.nextTipsIndex);
	}
}
