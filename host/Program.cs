// The start: a short console program that plays the Unity player's part. It builds what the boot scene
// would hold, runs the engine stand-in's frame loop until Application.Quit or a frame count, and prints
// the log. Tests start the game through Host.Boot, the same way.
using System;
using System.IO;
using UnityEngine;

public static class Host
{
	public const string GameVersion = "1.0.0";
	public const string TitleScene = "Start";

	/// <summary>
	/// Starts the game from nothing: a fresh engine whose saves live under persistentDataPath, the
	/// GameMain object (the GameMain prefab: the three effect FSMs EffectManager looks for, GameHandler,
	/// GameMain and the UI root), then the title scene with its StartMenu.
	/// </summary>
	public static GameMain Boot(string persistentDataPath)
	{
		Engine.Reset();
		Application.persistentDataPath = persistentDataPath;
		Engine.LevelLoaded += BuildScene;

		GameObject prefab = Engine.NewPrefab("GameItem/GameMain");
		foreach (string fsmName in new[] { "PlayerRadialBlur", "CameraShake", "CameraSize" })
			prefab.AddComponent<PlayMakerFSM>().FsmName = fsmName;
		GameHandler handler = prefab.AddComponent<GameHandler>();
		handler.backGroundMusicIn = Child(prefab, "BackGroundMusicIn").AddComponent<AudioSource>();
		handler.backGroundMusicLoop = Child(prefab, "BackGroundMusicLoop").AddComponent<AudioSource>();
		handler.chatVoice = Child(prefab, "ChatVoice").AddComponent<AudioSource>();
		GameMain main = prefab.AddComponent<GameMain>();
		main.gameVer = GameVersion;
		main.gameLanguage = GameLanguage.English;
		GameObject ui = Child(prefab, "UI");
		ui.AddComponent<UIRoot>();
		Child(ui, "Camera").AddComponent<UICamera>();
		main.UI = ui.AddComponent<TelvoRioUI>();
		GameObject notes = Child(ui, "NotificationWindow");
		main.UI.notificationWindow = notes.AddComponent<NotificationWindow>();
		main.UI.notificationWindow.fsm = notes.AddComponent<PlayMakerFSM>();

		GameMain game = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<GameMain>();
		Application.LoadLevel(TitleScene);
		Engine.Frame();
		return game;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// What a scene holds that the code needs: the title scene's StartMenu, a window with the
	/// Continue button and the default focus.
	/// </summary>
	static void BuildScene(string level)
	{
		if (level != TitleScene) return;
		GameObject menu = new GameObject("StartMenu");
		menu.SetActive(false);
		menu.AddComponent<UIWindow>();
		StartMenu startMenu = menu.AddComponent<StartMenu>();
		startMenu.continueButton = Child(menu, "Continue");
		startMenu.continueButton.AddComponent<UIWindowItem>();
		startMenu.defaultFocus = Child(menu, "NewGame");
		startMenu.defaultFocus.AddComponent<UIWindowItem>();
		menu.SetActive(true);
		startMenu.SetUp();
	}

	/// <summary>
	/// host [frames] [persistentDataPath]: boots, runs the frames (300 by default) or until the game
	/// quits, and prints the log as it goes.
	/// </summary>
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
		string path = args.Length > 1 ? args[1] : Path.Combine(Directory.GetCurrentDirectory(), "persistent");
		Debug.Echo = true;
		Boot(path);
		int run = 1;
		while (run < frames && !Engine.QuitRequested)
		{
			Engine.Frame();
			run++;
		}
		System.Console.WriteLine("Ran " + run + " frames" + (Engine.QuitRequested ? " until Application.Quit" : "") + "; "
			+ Debug.Errors.Count + " errors logged.");
		return 0;
	}
}
