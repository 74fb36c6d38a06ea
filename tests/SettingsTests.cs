/*
 * Builds the pause menu, the settings window and its key-binding panel as PlayMaker-driven UI
 * objects, then clicks their buttons through UICamera and checks the game's audio, quality,
 * resolution, HUD and input settings. Each panel appears because a state added here, reached by an
 * event the window sends, activates it; the test learns that the event was sent when the panel
 * becomes active. The first boot in a fresh SaveDir has no config, so the defaults are checked
 * there. Reboot then shows that the chosen values and key bindings come back from the saved files.
 * The last test checks that the boot language picks each label's text, font and scale.
 */
using System.IO;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

/// <summary>
/// The settings screen reached from the pause menu, key binding and the language, each from the handler
/// the UI calls after Host.Boot.
/// </summary>
public class SettingsTests : GameTest
{
	/// <summary>What the pause menu's and settings' FSM states do to show a panel.</summary>
	class ShowObject : FsmStateAction
	{
		public GameObject target;
		/// <summary>
		/// Finish lets the FSM treat the state's work as done right after the panel is shown.
		/// </summary>
		public override void OnEnter() { target.SetActive(true); Finish(); }
	}

	/// <summary>A window under the UI root with its own FSM (the windows read GetComponent&lt;PlayMakerFSM&gt;).</summary>
	static T Window<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// Windows sit under the UI root, with their FSM added before their own script, so the
		// script finds it when it wakes; the object stays inactive until Wire.Fill has set its
		// children.
		go.transform.parent = GameMain.Instance.UI.transform;
		go.AddComponent<PlayMakerFSM>().Fsm.AddState("Idle");
		T window = go.AddComponent<T>();
		Wire.Fill(window, 3);
		go.SetActive(true);
		return window;
	}

	static GameObject Button(GameObject parent, string name, GameObject target, string function)
	{
		// A clicked button sends function to target through UIButtonMessage, as the game's UI
		// wiring does.
		GameObject button = Wire.Child(parent, name);
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return button;
	}

	static WindowEscBattle PauseMenu()
	{
		WindowEscBattle esc = Window<WindowEscBattle>("EscWindow");
		esc.equipmentList.AddComponent<ItemList>();
		esc.skillList.AddComponent<ItemList>();
		esc.diffculty.gameObject.AddComponent<UILabel>();
		return esc;
	}

	/// <summary>The pause menu, and the settings window its "ShowSetting" state shows (hidden until then).</summary>
	static SettingWindow OpenSettings()
	{
		WindowEscBattle esc = PauseMenu();
		SettingWindow setting = Window<SettingWindow>("SettingWindow");
		// The settings window starts hidden; only the Setting state's ShowObject, reached when the
		// pause menu sends ShowSetting, makes it active.
		setting.gameObject.SetActive(false);
		esc.fsm.Fsm.AddState("Setting", new ShowObject { target = setting.gameObject });
		esc.fsm.Fsm.AddTransition("Idle", "ShowSetting", "Setting");

		GameObject item = Engine.NewPrefab("GameItem/ResolutionItem");
		item.AddComponent<BoxCollider>();
		item.AddComponent<UIButtonKeys>();
		// Each resolution row is a copy of this item; clicking it calls OnResolutionChange, and
		// the chosen row's ring turns from "ring" to "ring_red".
		item.AddComponent<UIButtonMessage>().functionName = "OnResolutionChange";
		Wire.Child(item, "Label").AddComponent<UILabel>();
		Wire.Child(item, "Ring").AddComponent<UISprite>().spriteName = "ring";
		setting.resolutionList.newItem = item;

		Bind(setting.fullScr, setting, "OnFullScreen");
		Bind(setting.lifeBar, setting, "OnLifeBar");
		Bind(setting.number, setting, "OnShowNumber");
		GameObject effects = Wire.Child(setting.gameObject, "Effects");
		// The five effect boxes share one radio root, so one at most stays checked. Box i calls
		// OnEffect(i+1) and sets quality level i: effect[1] calls OnEffect2 and gives quality 1.
		setting.effect = new UICheckbox[5];
		for (int i = 0; i < 5; i++)
		{
			setting.effect[i] = Bind(Wire.Child(effects, "Effect" + (i + 1)).AddComponent<UICheckbox>(), setting, "OnEffect" + (i + 1));
			setting.effect[i].startsChecked = false;
			setting.effect[i].radioButtonRoot = effects.transform;
		}
		// One frame lets the new boxes and list item start before the first click.
		Engine.Frame();

		UICamera.Click(Button(esc.gameObject, "Setting", esc.gameObject, "SettingButton"));
		Engine.Frame();
		return setting;
	}

	static UICheckbox Bind(UICheckbox box, SettingWindow setting, string function)
	{
		box.eventReceiver = setting.gameObject;
		box.functionName = function;
		return box;
	}

	[Fact]
	public void SettingsChosenInThePauseMenuAreSavedAndInForceAtTheNextBoot()
	{
		// barShown stays null until the game raises ToggleEnemyBar, then takes the value it sent,
		// so a false result shows that the event was raised with false.
		bool? barShown = null;
		EventManager.Instance.RegisterEvent(EventDefine.ToggleEnemyBar, (id, sender, e) => barShown = ((BoolEventArgs)e).boolValue);
		SettingWindow setting = OpenSettings();
		Assert.True(setting.gameObject.activeSelf);
		// On a first boot the fifth box (quality 4) is the checked one and the audio is at full
		// volume.
		Assert.True(setting.effect[4].isChecked);
		Assert.Equal(1f, setting.audioScrollbar.scrollValue);

		setting.audioScrollbar.scrollValue = 0.5f;
		setting.voiceScrollbar.scrollValue = 0.25f;
		UICamera.Click(setting.fullScr.gameObject);
		UICamera.Click(setting.lifeBar.gameObject);
		UICamera.Click(setting.number.gameObject);
		UICamera.Click(setting.effect[1].gameObject);
		UICamera.Click(setting.resolutionList.item[1]);
		Engine.Frame();
		// The Back button's OnHideMenu comes after all the changes; the checks below read what the
		// settings look like once the window is closed.
		UICamera.Click(Button(setting.gameObject, "Back", setting.gameObject, "OnHideMenu"));

		Assert.Equal("50%", setting.audioLabel.text);
		Assert.Equal(0.5f, GameHandler.Instance.gameAudio);
		Assert.Equal(0.25f, GameHandler.Instance.chatVoice.volume);
		Assert.False(barShown);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		// Resolution row 1 is 1024x768, as its label shows after the reboot.
		Assert.Equal(1024, Screen.currentResolution.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal("ring_red", setting.resolutionList.item[1].GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal("ring", setting.resolutionList.item[2].GetComponentInChildren<UISprite>().spriteName);

		// Everything chosen above must survive a new boot: quality, screen, audio, HUD switches
		// and the settings window's boxes and rows.
		Reboot();

		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Equal(1024, Screen.currentResolution.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal(0.5f, GameHandler.Instance.gameAudio);
		Assert.Equal(0.25f, GameHandler.Instance.chatVoice.volume);
		ConfigManager config = ConfigManager.Instance;
		Assert.True(config.isFullScreen);
		Assert.False(config.enableEnemyHPBar || config.enableEnemyDamage || config.enablePlayerDamage);
		Assert.Equal(new[] { 1024, 768, 1 }, new[] { config.configData.resolutionWidth, config.configData.resolutionHeight, config.savedQualityLevel });
		setting = OpenSettings();
		Assert.True(setting.effect[1].isChecked && setting.fullScr.isChecked);
		Assert.False(setting.effect[4].isChecked || setting.lifeBar.isChecked || setting.number.isChecked);
		Assert.Equal(0.25f, setting.voiceScrollbar.scrollValue);
		Assert.Equal("1024x768", setting.resolutionList.item[1].GetComponentInChildren<UILabel>().text);
		Assert.Equal("ring_red", setting.resolutionList.item[1].GetComponentInChildren<UISprite>().spriteName);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void AMissingConfigGivesTheDefaultsAndEachEffectBoxSetsItsQualityLevel()
	{
		// A fresh SaveDir has no Config.xml, so the boot logs the load from the asset and writes
		// the file under GlobalSave.
		Assert.Contains("Config Load from Asset", Debug.Messages);
		Assert.True(File.Exists(Path.Combine(SaveDir, "GlobalSave", "Config.xml")));
		ConfigManager config = ConfigManager.Instance;
		Assert.False(config.isFullScreen);
		Assert.True(config.enableEnemyHPBar && config.enableEnemyDamage && config.enablePlayerDamage);
		Assert.Equal(new[] { 1280, 800, 4 }, new[] { config.configData.resolutionWidth, config.configData.resolutionHeight, config.savedQualityLevel });
		Assert.Equal(new[] { 1f, 1f }, new[] { config.savedAudio, config.savedVoice });

		SettingWindow setting = OpenSettings();
		// Clicking box level sets both the live and the saved quality level to that same number,
		// and exactly one box stays checked each time.
		for (int level = 0; level < 5; level++)
		{
			UICamera.Click(setting.effect[level].gameObject);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
			Assert.Equal(level, config.savedQualityLevel);
			Assert.Single(System.Array.FindAll(setting.effect, e => e.isChecked));
		}
		Assert.Empty(Debug.Errors);
	}

	/// <summary>The settings window's key binding panel ("ShowInput1") with the Attack key's button and the
	/// defaults button, opened through OnInputSetting.</summary>
	static InputSettingButton InputPanel(out GameObject defaults)
	{
		SettingWindow setting = OpenSettings();
		GameObject panel = Wire.Child(setting.gameObject, "Input1");
		// The panel is hidden until the settings window sends ShowInput1 from OnInputSetting.
		panel.SetActive(false);
		GameObject attack = Wire.Child(panel, "Attack");
		attack.AddComponent<UIButtonKeys>();
		attack.AddComponent<UIButtonMessage>().functionName = "OnButton_Clicked";
		InputSettingButton button = attack.AddComponent<InputSettingButton>();
		button.keyName = "Attack";
		button.inputLabel = Wire.Child(attack, "Key").AddComponent<UILabel>();
		// The defaults button sends DefaultInput to the Attack binding button itself.
		defaults = Button(panel, "Default", attack, "DefaultInput");
		setting.fsm.Fsm.AddState("Input1", new ShowObject { target = panel });
		setting.fsm.Fsm.AddTransition("Idle", "ShowInput1", "Input1");

		UICamera.Click(Button(setting.gameObject, "Input", setting.gameObject, "OnInputSetting"));
		// The binding buttons take no click in the first 0.3 s (their wait after a binding starts at 0).
		Engine.Frames(20);
		return button;
	}

	static bool AttackOn(KeyCode key)
	{
		// One tap followed by one frame lets InputManager read the key before attackButton is
		// checked.
		Input.Tap(key);
		Engine.Frame();
		return InputManager.Instance.attackButton;
	}

	[Fact]
	public void ARevisedKeyDrivesInputManagerUntilTheDefaultsAreRestored()
	{
		GameObject defaults;
		InputSettingButton button = InputPanel(out defaults);
		Assert.Equal("J", button.inputLabel.text);
		UICamera.Click(button.gameObject);
		// While it waits for a key, the button shows ". . ." and turns its UIButtonKeys off.
		Assert.Equal(". . .", button.inputLabel.text);
		Assert.False(button.GetComponent<UIButtonKeys>().enabled);
		Engine.Frame();
		Input.Tap(KeyCode.H);
		// Two frames after the tap, the new key H is shown and the button's keys are back on.
		Engine.Frames(2);
		Assert.Equal("H", button.inputLabel.text);
		Assert.True(button.GetComponent<UIButtonKeys>().enabled);
		// The press that ended the binding is not taken as a new click.
		UICamera.Click(button.gameObject);
		Assert.Equal("H", button.inputLabel.text);
		// Only the new key drives the attack: H sets attackButton and J no longer does.
		Assert.True(AttackOn(KeyCode.H));
		Assert.False(AttackOn(KeyCode.J));

		Reboot();
		// The binding is read back at boot, before the panel is opened again.
		Assert.True(AttackOn(KeyCode.H));
		button = InputPanel(out defaults);
		Assert.Equal("H", button.inputLabel.text);
		UICamera.Click(defaults);
		Engine.Frame();
		Assert.Equal("J", button.inputLabel.text);
		Assert.True(AttackOn(KeyCode.J));
		Assert.False(AttackOn(KeyCode.H));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheBootLanguageGivesTheLabelsTheirTextsFontAndScale()
	{
		// The boot language is English, so each label takes its English text, font and scale.
		Assert.Equal("English", Localization.instance.currentLanguage);
		Game.gameDifficult = GameDifficult.Level3;
		WindowEscBattle esc = PauseMenu();
		UILocalizeFont fonts = esc.gameObject.AddComponent<UILocalizeFont>();
		fonts.chineseFont = Wire.Child(esc.gameObject, "cn").AddComponent<UIFont>();
		fonts.englishFont = Wire.Child(esc.gameObject, "en").AddComponent<UIFont>();
		fonts.japaneseFont = Wire.Child(esc.gameObject, "jp").AddComponent<UIFont>();
		UILocalizeSetting scale = esc.diffculty.gameObject.AddComponent<UILocalizeSetting>();
		scale.chineseScale = 1f;
		scale.englishScale = 0.8f;
		scale.japaneseScale = 0.9f;
		esc.fsm.Fsm.AddState("Extreme", new SetLocalize { label = esc.diffculty, key = "UI_Label_EXTREME" });
		esc.fsm.Fsm.AddTransition("Idle", "Extreme", "Extreme");
		Engine.Frame();

		UILabel label = esc.diffculty.GetComponent<UILabel>();
		// Difficulty Level3 shows "Hard"; UILocalizeFont and UILocalizeSetting picked the English
		// font and the 0.8 scale.
		Assert.Equal("Hard", label.text);
		Assert.Same(fonts.englishFont, label.font);
		Assert.Equal(0.8f, label.transform.localScale.x);
		// The Extreme state's SetLocalize replaces the label's text with the one for
		// UI_Label_EXTREME.
		esc.fsm.SendEvent("Extreme");
		Assert.Equal("Extreme", label.text);
		Assert.Empty(Debug.Errors);
	}
}
