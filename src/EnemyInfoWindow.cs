/*
 * Bestiary window with a scrolling enemy list and a detail panel. Only totalLine rows, topLine to
 * bottomLine, are visible at once. Update polls the PlayMaker state. While the list is shown it
 * follows UI selection: it updates the details, scrolls the selection into view, sets the arrows
 * at the list ends and turns off row colliders outside the visible range. UpdateList must run
 * before the list is browsed, because it fills the list and resets the window.
 */
using UnityEngine;

public class EnemyInfoWindow : MonoBehaviour {
	
	public bool isWindowEnable;
	public ItemList enemyList;
	public EnemyStatInfo enemyInfo;
	public GameObject curSelectObject;
	
	public UISprite icon;
	public PlayMakerFSM fsm;
	
	private int curLine;
	private int topLine;
	private int bottomLine;
	public int totalLine;
	
	public GameObject arrowUp;
	public GameObject arrowDown;
	
	public void EnableUI(bool active) {
		isWindowEnable = active;
	}
	
	void Start () {
		// The list calls these when it wants to move one row.
		enemyList.ScrollDown = OnScrollDown;
		enemyList.ScrollUp = OnScrollUp;
	}
	
	void Update () {		
		// The portrait matches the current character. Any other value keeps the previous sprite.
		if (fsm.ActiveStateName == "ShowSkillWait") {
			if (DataManager.Instance.player.curPlayer == CurPlayer.Hun) {
				icon.spriteName = "head_hun";
			}
			else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang) {
				icon.spriteName = "head_shang";
			}
		}
		
		if (fsm.ActiveStateName == "SkillShowOver") {
			
			// curSelectObject is stored even when it is null or lacks a UIEye, so choosing the
			// same row again after that counts as a change.
			if (UICamera.selectedObject != curSelectObject) {
				curSelectObject = UICamera.selectedObject;
				
				if (curSelectObject != null) {
					UIEye skillIcon = curSelectObject.GetComponent<UIEye>();
				
				if (skillIcon != null) {
				UpdateSelectedInfo(curSelectObject.GetComponent<UIEye>());
				UpdateListPos(curSelectObject.GetComponent<UIEye>());
				}
				}
			}
			
			if (topLine == 0) {
				arrowUp.SetActive(false);
			}
			else {
				arrowUp.SetActive(true);
			}
			
			// Also true when bottomLine is past the end of a list shorter than totalLine.
			if (bottomLine == enemyList.item.Count-1) {
				arrowDown.SetActive(false);
			}
			else {
				arrowDown.SetActive(true);
			}
			
			UpdateListCollider();
		}
	}
	
	/// <summary>
	/// Each row's index comes from IndexOf. Rows outside topLine..bottomLine lose their collider so
	/// hidden rows can't be clicked.
	/// </summary>
	public void UpdateListCollider() {
		
		foreach(GameObject o in enemyList.item) {
			int i = enemyList.item.IndexOf(o);
			if (i < topLine || i > bottomLine) {
				o.GetComponent<BoxCollider>().enabled = false;
			}
			else {
				o.GetComponent<BoxCollider>().enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Moves the window just far enough to show the selection. With totalLine 4 and rows 0–3 shown,
	/// choosing row 5 scrolls down 2 and shows rows 2–5.
	/// </summary>
	public void UpdateListPos(UIEye selectItemButton) {
		
		int selectID = enemyList.item.IndexOf(selectItemButton.gameObject);
		if (selectID < topLine) {
			enemyList.UpdateSquarePosUp(topLine - selectID);
			topLine = selectID;
			bottomLine = (topLine + (totalLine-1));			
		}
		
		if (selectID > bottomLine) {
			enemyList.UpdateSquarePosDown(selectID - bottomLine);
			bottomLine = selectID;
			topLine = (bottomLine - (totalLine-1));		
		}		
	}
	
	public void OnScrollUp() {
		// Stops at the first row; OnScrollDown stops at the last.
		if (topLine > 0) {			
			enemyList.UpdateSquarePosUp(1);
			topLine -= 1;
			bottomLine -= 1;
		}
	}
	
	public void OnScrollDown() {
		if (bottomLine < enemyList.item.Count-1) {			
			enemyList.UpdateSquarePosDown(1);		
			topLine += 1;
			bottomLine += 1;
		}
	}
	
	public void UpdateSelectedInfo(UIEye selectItemButton)
	{
		if (selectItemButton) {
			enemyInfo.UpdateInfo(selectItemButton);
		}
	}
	
	/// <summary>
	/// The list must hold at least one enemy, since item[0] is read after the rebuild.
	/// </summary>
	public void UpdateList() {		
		enemyList.Init();		
		for (int i = 0; i < EyeDataManager.Instance.enemyData.enemys.Count; i++) {
			EnemyStat iteminfo = EyeDataManager.Instance.enemyData.enemys[i];
			enemyList.AddEyeItem(iteminfo.enemyID);
		}
		
		enemyList.gameObject.SetActive(true);
		enemyList.BuildList();
		
		topLine = 0;
		bottomLine = totalLine-1;
		
		enemyList.SetOnSelectedItem(0);
		enemyInfo.UpdateInfo((enemyList.item[0] as GameObject).GetComponent<UIEye>());
	}
	
	public void ClearList() {
		enemyList.Clear();
	}
}

/// <summary>
/// Detail panel for one enemy. It is serialized inside the window and filled by UpdateInfo.
/// </summary>
[System.Serializable]
public class EnemyStatInfo 
{
	public UILabel enemyName;
	public UILabel enemyDesc;
	public UILabel enemyKills;

	public EasyMotion2D.SpriteRenderer render;
	public EasyMotion2D.SpriteAnimation animation;
	
	public UISprite light;
	
	public UISprite[] attRating;
	public UISprite[] defRating;
	public UISprite[] skillRating;
	public UISprite[] hpRating;
	public UISprite[] totalRating;
	
	public void UpdateInfo(UIEye enemy) {
		
		// An enemy not on the white list is marked disabled in the shared stat data, so it shows
		// as unknown here and for every later reader.
		if (!GlobalSystemData.IsWhiteListEnemy(enemy.ID)) {
			EyeDataManager.Instance.GetEnemyStat(enemy.ID).isEnable = false;
		}
		
		if (EyeDataManager.Instance.GetEnemyStat(enemy.ID).isEnable == true) {
			// Resets position and base scale before the per-enemy offset and scale are applied.
			// This stops scaling from stacking across calls: scale X 1.2 gives 60, not 60 times
			// the last value.
			animation.gameObject.transform.localPosition = new Vector3(0, 0, -1);		
			animation.gameObject.transform.localScale = new Vector3(50, 50, 1);
			
			enemyName.text = EyeDataManager.Instance.enemyData.GetName(enemy.ID);
			enemyDesc.text = EyeDataManager.Instance.enemyData.GetDescription(enemy.ID);
			
			render.gameObject.SetActive(true);
			
			// Z comes from the world position, not the local one.
			animation.gameObject.transform.localPosition = new Vector3(EyeDataManager.Instance.enemyData.GetOffSetX(enemy.ID), 
				EyeDataManager.Instance.enemyData.GetOffSetY(enemy.ID),
				animation.gameObject.transform.position.z);
			
			animation.gameObject.transform.localScale = new Vector3(animation.gameObject.transform.localScale.x * EyeDataManager.Instance.enemyData.GetScaleX(enemy.ID), 
				animation.gameObject.transform.localScale.y * EyeDataManager.Instance.enemyData.GetScaleY(enemy.ID), 
				1);
			
			// Steps the new clip by zero time and updates the mesh renderer directly, so the pose
			// shown already belongs to the new clip.
			animation.StopAll();
			animation.Play(EyeDataManager.Instance.enemyData.GetAnimation(enemy.ID));
			animation.UpdateInternal(0);
			animation.CalculateData();
			
			animation.gameObject.GetComponent<EasyMotion2D.SpriteMeshRenderer>().Update();
			
			light.enabled = true;
			
			// Turns on the first attackLevel stars: a level of 3 with five sprites lights stars
			// 0–2. The four loops below work the same way.
			for (int i = 0; i < attRating.Length; i++) {
				if (i < EyeDataManager.Instance.GetEnemyStat(enemy.ID).attackLevel) {
					attRating[i].enabled = true;
				}
				else {
					attRating[i].enabled = false;
				}
			}
			
			for (int i = 0; i < defRating.Length; i++) {
				if (i < EyeDataManager.Instance.GetEnemyStat(enemy.ID).defenseLevel) {
					defRating[i].enabled = true;
				}
				else {
					defRating[i].enabled = false;
				}
			}
			
			for (int i = 0; i < skillRating.Length; i++) {
				if (i < EyeDataManager.Instance.GetEnemyStat(enemy.ID).skillLevel) {
					skillRating[i].enabled = true;
				}
				else {
					skillRating[i].enabled = false;
				}
			}
			
			for (int i = 0; i < hpRating.Length; i++) {
				if (i < EyeDataManager.Instance.GetEnemyStat(enemy.ID).hpLevel) {
					hpRating[i].enabled = true;
				}
				else {
					hpRating[i].enabled = false;
				}
			}
			
			for (int i = 0; i < totalRating.Length; i++) {
				if (i < EyeDataManager.Instance.GetEnemyStat(enemy.ID).totalLevel) {
					totalRating[i].enabled = true;
				}
				else {
					totalRating[i].enabled = false;
				}
			}
			
			enemyKills.enabled = true;
			enemyKills.text = EyeDataManager.Instance.GetEnemyStat(enemy.ID).totalKillTimes.ToString();
		}
		else {
			
			// Unknown enemies hide every stat and show only placeholders.
			enemyName.text = "????";
			enemyDesc.text = "????";
			
			render.gameObject.SetActive(false);			
			
			light.enabled = false;
			
			for (int i = 0; i < attRating.Length; i++) {
				attRating[i].enabled = false;
			}
			
			for (int i = 0; i < defRating.Length; i++) {
				defRating[i].enabled = false;
			}
			
			for (int i = 0; i < skillRating.Length; i++) {
				skillRating[i].enabled = false;
			}
			
			for (int i = 0; i < hpRating.Length; i++) {
				hpRating[i].enabled = false;
			}
			
			for (int i = 0; i < totalRating.Length; i++) {
				totalRating[i].enabled = false;
			}
			
			enemyKills.enabled = false;
		}
	}
}
