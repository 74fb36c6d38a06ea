/*
 * Lists MAX_SAVE save slots and shows totalLine of them at a time, between topLine and bottomLine.
 * While the state machine is in ItemShowOver, Update scrolls to follow the selected slot, shows
 * arrows when more slots lie above or below, and turns off the colliders of slots out of view. A
 * load or save choice either acts at once or stores the selected slot in the FSM variable Save and
 * asks for confirmation. LoadConfirm and SaveConfirm read that slot back.
 */
using UnityEngine;

public class SaveMenuWindow : MonoBehaviour {
	public int totalLine = 3;
	
	public bool isWindowEnable;
	
	public ItemList saveList;
	public UIWindow saveWindow;

	public GameObject curSelectObject;
	
	public PlayMakerFSM fsm;
	
	public UISprite upArrow;
	public UISprite downArrow;
	
	public UILocalize noteLabel;
	
	public int topLine;
	public int bottomLine;
	
	public string saveFunction;
	
	public AudioClip audioClipReject;
	
	public void EnableUI(bool active) {
		isWindowEnable = active;
	}

	void Start()
	{
		saveList.ScrollUp = ScrollUp;
		saveList.ScrollDown = ScrollDown;
	}
	
	void Update()
	{
		if (fsm.ActiveStateName == "ItemShowOver") {
			if (UICamera.selectedObject != curSelectObject) {
				curSelectObject = UICamera.selectedObject;
				 if (curSelectObject != null) {
					UISave tempSaveButton = curSelectObject.GetComponent<UISave>();
					if (tempSaveButton != null) {
						UpdateSeletedInfo(tempSaveButton);
					}
				}
			}
			if (topLine == 0) {
				upArrow.gameObject.SetActive(false);
			}
			else {
				upArrow.gameObject.SetActive(true);
			}
			if (bottomLine == saveList.item.Count - 1) {
				downArrow.gameObject.SetActive(false);
			}
			else {
				downArrow.gameObject.SetActive(true);
			}
			
			UpdateSkillListCollider();
		}
	}
	
	/// <summary>
	/// Jumps the view so the slot lies at its edge, e.g. with 3 visible lines and a view of 0 to 2,
	/// index 4 shifts the list down 2 and gives a view of 2 to 4.
	/// </summary>
	public void UpdateListPos(UISave selectItemButton) {
		int fIndex = saveList.item.IndexOf(selectItemButton.gameObject);
		
		if (fIndex < topLine) {
			saveList.UpdateSquarePosUp(topLine - fIndex);
			topLine = fIndex;
			bottomLine = topLine + (totalLine-1);
		}
		if (fIndex > bottomLine) {
			saveList.UpdateSquarePosDown(fIndex - bottomLine);
			bottomLine = fIndex;
			topLine = bottomLine - (totalLine-1);	
		}
	}

	/// <summary>
	/// Slots outside the view lose their colliders so they can't be picked.
	/// </summary>
	public void UpdateSkillListCollider() {
		int iIndex = 0;
		foreach(GameObject fList in saveList.item) {
			iIndex = saveList.item.IndexOf(fList.gameObject);
			if (iIndex < topLine || iIndex > bottomLine) {
				fList.GetComponent<BoxCollider>().enabled = false;
			}
			else {
				fList.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Loads at once when there is no autosave or when slot 0 is chosen; otherwise asks for
	/// confirmation first.
	/// </summary>
	public void SelectLoad() {
		UISave temp = UICamera.selectedObject.GetComponent<UISave>();
		if (temp) {
			if (!SaveDataManager.Instance.HasAutoSave() || temp.saveId == 0) {
				LoadLevel(temp);
			}
			else {
				ShowNotification("UI_override_load");
			}
		}
	}

	public void SelectSave() {
		UISave temp = UICamera.selectedObject.GetComponent<UISave>();
		if (temp) {

			// Slot 0 can't be saved to and only plays the reject sound; an occupied slot asks to
			// confirm overwriting.
			if (temp.saveId == 0) {
				AudioSource.PlayClipAtPoint(audioClipReject, this.transform.position, 1.0f);
			}
			else {
				if (SaveDataManager.Instance.HasSave(temp.saveId)) {
					ShowNotification("UI_override_save");
				}
				else {
					SaveLevel(temp);
				}
			}
		}
	}

	public void LoadLevel(UISave saveButton) {

		if (saveButton.Load()) {
			// Results 1, 0 and 2 from isStartTowerTop each pick a scene id; any other result
			// leaves nextSceneID as it was.
			if (SaveDataManager.Instance.isStartTowerTop(saveButton.saveId) == 1) {
				GameMain.Instance.nextSceneID = 90105;
			}
			else if (SaveDataManager.Instance.isStartTowerTop(saveButton.saveId) == 0) {
				GameMain.Instance.nextSceneID = 0;
			}
			else if (SaveDataManager.Instance.isStartTowerTop(saveButton.saveId) == 2) {
				GameMain.Instance.nextSceneID = 90104;
			}
			GameMain.Instance.UpdateLoadLevelInfo();
			NextStep();
		}
		else {
			AudioSource.PlayClipAtPoint(audioClipReject, this.transform.position, 1.0f);
		}
	}

	public void SaveLevel(UISave saveButton) {
		saveButton.Save();
	}
	
	public void LoadConfirm() {
		GameObject fSaveObject = fsm.FsmVariables.GetFsmGameObject("Save").Value;
		LoadLevel(fSaveObject.GetComponent<UISave>());
	}
	
	public void SaveConfirm() {
		GameObject fSaveObject = fsm.FsmVariables.GetFsmGameObject("Save").Value;
		SaveLevel(fSaveObject.GetComponent<UISave>());
		HideMenu();
	}
	
	public void ShowNotification(string _key) {
		noteLabel.key = _key;
		noteLabel.Localize();
		fsm.FsmVariables.GetFsmGameObject("Save").Value = UICamera.selectedObject;
		fsm.SendEvent("ShowConfirm");
	}
	
	public void NextStep() {
		fsm.SendEvent("NextStep");
	}
	
	public void HideMenu() {
		fsm.SendEvent("HideMenu");
	}
	
	public void UpdateSeletedInfo(UISave selectItemButton) {
		// Uses saveId as the list position, which matches because UpdateList adds slots 0 to
		// MAX_SAVE-1 in order. The view then moves one line toward that slot.
		int fIndex = selectItemButton.saveId;
		
		if (fIndex < topLine) {
			ScrollUp();
		}
		else if (fIndex > bottomLine) {
			ScrollDown();
		}
	}
	
	public void ScrollUp() {
			if (topLine > 0) {
				saveList.UpdateSquarePosUp(1);
				topLine--;
				bottomLine--;
			}
	}
	
	public void ScrollDown() {
			if (bottomLine < saveList.item.Count-1){
				saveList.UpdateSquarePosDown(1);
				topLine++;
				bottomLine++;
			}
	}
	
	public void UpdateList() {
		saveList.Init();
		
		for (int iIndex = 0; iIndex < SaveDataManager.MAX_SAVE; iIndex++) {
			saveList.AddSaveItem(iIndex, saveFunction, this.gameObject);
		}
		
		saveList.BuildList();
		saveWindow.Init();
		
		saveList.SetOnSelectedItem(0);
		topLine = 0;
		bottomLine = totalLine-1;
	}
	
	public void ResetList() {
		saveList.Clear();
		saveWindow.RemoveAll();
		
		topLine = 0;
		bottomLine = totalLine-1;
	}
}
