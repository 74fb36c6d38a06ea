/*
 * Settings panel that loads its widgets from ConfigManager in Start and writes the player's
 * changes back to ConfigManager. Start also lists every Screen.resolutions entry in
 * resolutionList, with the saved resolution marked "ring_red". Update shows the volume scrollbars
 * as percentages and copies them to the config whenever they move. The checkbox and button
 * handlers copy their choices into ConfigManager, and only OnHideMenu calls Save. Navigation goes
 * through events sent to the PlayMaker FSM.
 */
using UnityEngine;

public class SettingWindow : MonoBehaviour {
	
	public PlayMakerFSM fsm;
	public ItemList resolutionList;
	
	public UILabel audioLabel;
	public UIScrollBar audioScrollbar;
	public UILabel voiceLabel;
	public UIScrollBar voiceScrollbar;
	
	public UICheckbox fullScr;
	public UICheckbox lifeBar;
	public UICheckbox number;
	public UICheckbox[] effect;
	
	/// <summary>
	/// The scrollbar value seen last frame, so the config is written only on change. It starts at
	/// 0, so the first Update pushes any nonzero loaded value back unchanged.
	/// </summary>
	private float lastAudioValue;
	private float lastVoiceValue;
	
	void Awake () {
	}
	
	void Start () {
		fsm = GetComponent<PlayMakerFSM>();
		
		// The saved quality level is used directly as an index into effect, so it must be below
		// effect.Length. For example, level 2 checks the third checkbox.
		effect[ConfigManager.Instance.savedQualityLevel].isChecked = true;
		audioScrollbar.scrollValue = ConfigManager.Instance.savedAudio;
		voiceScrollbar.scrollValue = ConfigManager.Instance.savedVoice;
		fullScr.isChecked = ConfigManager.Instance.isFullScreen;
		lifeBar.isChecked = ConfigManager.Instance.enableEnemyHPBar;
		number.isChecked = ConfigManager.Instance.enableEnemyDamage;
		number.isChecked = ConfigManager.Instance.enablePlayerDamage;
		
		Resolution[] resolutions = Screen.resolutions;
		int index = 0;
		// Items are appended in Screen.resolutions order, so item index equals resolution index.
		// OnResolutionChange relies on this mapping.
		foreach (Resolution resolution in resolutions) {
			resolutionList.AddResolution(resolution.width + "x" + resolution.height, index.ToString(), gameObject);
			if (ConfigManager.Instance.configData.resolutionWidth == resolution.width && ConfigManager.Instance.configData.resolutionHeight == resolution.height) {
				// This indexes item right after AddResolution, which requires the item to be in
				// the list before BuildList runs.
				resolutionList.item[index].GetComponentInChildren<UISprite>().spriteName = "ring_red";
			}
			index++;
		}
		resolutionList.BuildList();
	}
	
	void Update () {
		// The cast truncates rather than rounds. For example, 0.756 * 100 = 75.6 becomes 75,
		// giving "75%".
		audioLabel.text = ((int)(audioScrollbar.scrollValue * 100f)).ToString() + "%";
		if (lastAudioValue != audioScrollbar.scrollValue) {
			lastAudioValue = audioScrollbar.scrollValue;
			ConfigManager.Instance.savedAudio = audioScrollbar.scrollValue;
		}
		
		voiceLabel.text = ((int)(voiceScrollbar.scrollValue * 100f)).ToString() + "%";
		if (lastVoiceValue != voiceScrollbar.scrollValue) {
			lastVoiceValue = voiceScrollbar.scrollValue;
			ConfigManager.Instance.savedVoice = voiceScrollbar.scrollValue;
		}
	}
	
	public void ExitButton() {
		fsm.SendEvent("ShowMenu");
	}
	
	public void OnInputSetting() {
		fsm.SendEvent("ShowInput1");
	}
	
	/// <summary>
	/// The live scrollbar values are written again just before Save, so the saved values match what
	/// is on screen.
	/// </summary>
	public void OnHideMenu() {
		ConfigManager.Instance.savedAudio = audioScrollbar.scrollValue;
		ConfigManager.Instance.savedVoice = voiceScrollbar.scrollValue;
		ConfigManager.Instance.Save();
	}
	
	public void OnResolutionChange() {
		Resolution[] resolutions = Screen.resolutions;
		// The selected object must be one of resolutionList's items. Otherwise IndexOf returns -1
		// and the array access throws.
		GameObject selected = UICamera.selectedObject.gameObject;
		
		for (int i = 0; i < resolutionList.item.Count; i++) {
			resolutionList.item[i].GetComponentInChildren<UISprite>().spriteName = "ring";
		}
		selected.GetComponentInChildren<UISprite>().spriteName = "ring_red";
		
		// The choice is stored only when it differs from the current screen resolution. Picking
		// the current one leaves savedResolution unchanged.
		if (resolutions[resolutionList.item.IndexOf(selected)].height != Screen.currentResolution.height
			|| resolutions[resolutionList.item.IndexOf(selected)].width != Screen.currentResolution.width) {
			ConfigManager.Instance.savedResolution = resolutions[resolutionList.item.IndexOf(selected)];
		}
	}
	
	public void OnEffectChange(string curString) {
		Debug.Log(curString);
	}
	
	public void OnSliderVolumeChange(float volume) {
		Debug.Log(volume);
	}
	
	void OnFullScreen() {
		if (fullScr.isChecked != ConfigManager.Instance.isFullScreen) {
			ConfigManager.Instance.isFullScreen = fullScr.isChecked;
		}
	}
	
	void OnLifeBar() {
		if (lifeBar.isChecked != ConfigManager.Instance.enableEnemyHPBar) {
			ConfigManager.Instance.enableEnemyHPBar = lifeBar.isChecked;
		}
	}
	
	void OnShowNumber() {
		// One checkbox drives both the enemy and player damage flags, but only the enemy flag is
		// compared.
		if (number.isChecked != ConfigManager.Instance.enableEnemyDamage) {
			ConfigManager.Instance.enableEnemyDamage = number.isChecked;
			ConfigManager.Instance.enablePlayerDamage = number.isChecked;
		}
	}
	
	/// <summary>
	/// Only a true value writes, so the unchecked event of the previous option cannot overwrite the
	/// choice. OnEffectN stores N-1, the same index Start uses into effect.
	/// </summary>
	public void OnEffect1(bool value) {
		if (value) {
			ConfigManager.Instance.savedQualityLevel = 0;
		}
	}
	
	public void OnEffect2(bool value) {
		if (value) {
			ConfigManager.Instance.savedQualityLevel = 1;
		}
	}
	
	public void OnEffect3(bool value) {
		if (value) {
			ConfigManager.Instance.savedQualityLevel = 2;
		}
	}
	
	public void OnEffect4(bool value) {
		if (value) {
			ConfigManager.Instance.savedQualityLevel = 3;
		}
	}
	
	public void OnEffect5(bool value) {
		if (value) {
			ConfigManager.Instance.savedQualityLevel = 4;
		}
	}
}
