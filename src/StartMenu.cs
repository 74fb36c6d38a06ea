/*
 * Shows the continue button only while an auto-save exists, rechecked every frame in Update. SetUp
 * also picks the default focus target and, when a save exists, registers the button with the
 * UIWindow.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	
	public GameObject continueButton;
	public GameObject defaultFocus;
	
	void OnEnable() {

	}
	
	public void SetUp() {
		if (SaveDataManager.Instance.HasAutoSave()) {
			GlobalSystemData.SetActiveRecursively(continueButton, true);
			Debug.Log(continueButton.name);
			GameMain.Instance.UI.SetDefaultTarget(continueButton);
			
			// Sent after the button is activated, so the newly shown button is among the objects
			// it reaches.
			UIRoot.Broadcast("OnSetLocalize");
			GetComponent<UIWindow>().Add(continueButton);
		}
		
		else {
			continueButton.SetActive(false);
			Debug.Log(defaultFocus.name);
			GameMain.Instance.UI.SetDefaultTarget(defaultFocus);
		}
	}
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (SaveDataManager.Instance.HasAutoSave()) {
			GlobalSystemData.SetActiveRecursively(continueButton, true);
		}
		
		else {
			GlobalSystemData.SetActiveRecursively(continueButton, false);
		}
	}
}
