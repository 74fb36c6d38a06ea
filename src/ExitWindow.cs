/*
 * Drives the pause/exit menu through a PlayMaker state machine on the same object. Button handlers
 * set GameMain's next scene ID and game mode, then send named events to that machine or to the
 * main camera's machine to change scene. Update watches the machine's active state: in
 * "ExitMenuShowOver" it localizes a hint for the selected button, and in "ShowDiffcult" it shows
 * the tower or boss-rush record labels that the four hover handlers fill. Tower and boss rush stay
 * locked until every level is defeated, which Start and the two mode handlers both check.
 */
using UnityEngine;

[System.Serializable]
public class ModeButton
{
    public BoxCollider  collider;
    public UISprite     pic;
    public UILabel      info;
    public UILocalize   key;
}

public class ExitWindow : MonoBehaviour {

    /// <summary>
    /// Fetched in Start, which must run before Update and every handler use it.
    /// </summary>
    private PlayMakerFSM fsm;

	public ModeButton bossRush;
	public ModeButton tower;
    public UILocalize info;
	public UIWindow menu;
	public GameObject singleOption;
	public GameObject doubleOption;
	public AudioClip audioClipReject;
    /// <summary>
    /// Last selection Update has handled, so the hint is re-localized only when the selection
    /// changes, not every frame.
    /// </summary>
    public GameObject curSelectObject;

    public UILabel towerLabel;
    public UILabel towerNumber;
    public UILabel bossLabel;
    public UILabel bossNumber;
    /// <summary>
    /// Places both option panels under the currently selected button, then makes the single-player
    /// option the default target. The single option sits 150 units times doubleOption's world Y
    /// scale below the button; the double option sits one collider height below that. Example: with
    /// a scale of 0.01, a button at y 2, and a collider height of 60, single lands at 0.5 and
    /// double at -0.1.
    /// </summary>
    public void ShowOption()
    {
		GameObject target = UICamera.selectedObject;
		singleOption.transform.position = new Vector3(target.gameObject.transform.position.x, target.gameObject.transform.position.y - 150f * doubleOption.transform.lossyScale.y, singleOption.transform.position.z);
		doubleOption.transform.position = singleOption.transform.position + new Vector3(0f,-doubleOption.GetComponent<BoxCollider>().size.y * doubleOption.transform.lossyScale.y,0f);
		
		GameMain.Instance.UI.SetDefaultTarget(singleOption);
    }

	// Use this for initialization
	void Start () {
        fsm = GetComponent<PlayMakerFSM>();

        // Locked modes get the placeholder sprite resized to its own pixels, a visible info label,
        // and a disabled collider so they cannot be clicked.
        if (AchievementManager.Instance.achievementData.isAllLevelDefeated() == false)
        {
            bossRush.pic.spriteName = "askx";
			bossRush.info.enabled = true;
			bossRush.pic.MakePixelPerfect();
			bossRush.collider.enabled = false;
			tower.pic.spriteName = "askx";
			tower.info.enabled = true;
			tower.pic.MakePixelPerfect();
			tower.collider.enabled = false;
        }

	}
	
    void Update()
    {
        // A null selection still updates the cache but leaves the previous hint text in place.
        if (fsm.ActiveStateName == "ExitMenuShowOver" && UICamera.selectedObject !=curSelectObject)
        {
            curSelectObject = UICamera.selectedObject;
            if (curSelectObject != null)
            {
                // Buttons are matched by GameObject name, so renaming one in the scene silently
                // drops its hint.
                if (curSelectObject.name == "bossRush")
                {
                    if (AchievementManager.Instance.achievementData.isAllLevelDefeated() == false)
                    {
                        info.key = "UI_Snakehouse_modelocked";
                    }
                    else
                    {
                        info.key = "UI_Snakehouse_Boss";
                    }
                    info.Localize();
                }
                else if (curSelectObject.name == "Continue")
                {
                    info.key = "UI_Snakehouse_Story";
                    info.Localize();
                }
                else if (curSelectObject.name == "dual")
                {
                    info.key = "UI_Snakehouse_Dual";
                    info.Localize();
                }
                else if (curSelectObject.name == "tower")
                {
                    if (AchievementManager.Instance.achievementData.isAllLevelDefeated() == false)
                    {
                        info.key = "UI_Snakehouse_modelocked";
                    }
                    else
                    {
                        info.key = "UI_Snakehouse_Infiniti";
                    }
                    info.Localize();
                }
                else if (curSelectObject.name == "train")
                {
                    info.key = "UI_Snakehouse_Free";
                    info.Localize();
                }
            }
        }


        #region tower & boss rush best record label

        // The record labels are shown only while choosing difficulty for tower or boss rush,
        // identified by the scene ID InfinitiBattle or BossRush stored. In any other state or
        // scene, all four are hidden.
        if (fsm.ActiveStateName == "ShowDiffcult")
        {
            if(GameMain.Instance.nextSceneID == 90117)
            {
                towerLabel.enabled = true;
                towerNumber.enabled = true;
            }
            else if (GameMain.Instance.nextSceneID == 90106)
            {
                bossLabel.enabled = true;
                bossNumber.enabled = true;
            }
            else
            {
                towerLabel.enabled = false;
                towerNumber.enabled = false;
                bossLabel.enabled = false;
                bossNumber.enabled = false;
            }
        }
        else
        {
            towerLabel.enabled = false;
            towerNumber.enabled = false;
            bossLabel.enabled = false;
            bossNumber.enabled = false;
        }
        #endregion
	}

    /// <summary>
    /// Each hover handler reads the record slot gameMode * 4 + difficulty, so every game mode owns
    /// four consecutive slots. For example, if gameMode casts to 1, this handler reads slot 4.
    /// gameMode must therefore be set, via SingleMode or DoubleMode, before these run.
    /// </summary>
    public void OnLevel1ButtonHover()
    {
        if (fsm.ActiveStateName == "ShowDiffcult")
        {
            if (GameMain.Instance.nextSceneID == 90117)
            {
                towerNumber.text = "" + GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode * 4 + 0];
            }
            else if (GameMain.Instance.nextSceneID == 90106)
            {
                // A stored time equal to 99999.0f is shown as a dashed placeholder instead of a
                // formatted time.
                if (GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 0] != 99999.0f)
                {
                    bossNumber.text = "" + GlobalSystemData.FloatToTimeStringNoMsecond(GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 0]);
                }
                else
                {
                    bossNumber.text = "--:--:--";
                }
                
            }
        }
    }

    /// <summary>
    /// The same as OnLevel1ButtonHover, but for the second slot of the mode's four; for example,
    /// slot 5 when gameMode casts to 1.
    /// </summary>
    public void OnLevel2ButtonHover()
    {
        if (fsm.ActiveStateName == "ShowDiffcult")
        {
            if (GameMain.Instance.nextSceneID == 90117)
            {
                towerNumber.text = "" + GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode * 4 + 1];
            }
            else if (GameMain.Instance.nextSceneID == 90106)
            {
                if (GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 1] != 99999.0f)
                {
                    bossNumber.text = "" + GlobalSystemData.FloatToTimeStringNoMsecond(GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 1]);
                }
                else
                {
                    bossNumber.text = "--:--:--";
                }
            }
        }
    }

    /// <summary>
    /// The third slot of the mode's four; for example, slot 6 when gameMode casts to 1.
    /// </summary>
    public void OnLevel3ButtonHover()
    {
        if (fsm.ActiveStateName == "ShowDiffcult")
        {
            if (GameMain.Instance.nextSceneID == 90117)
            {
                towerNumber.text = "" + GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode * 4 + 2];
            }
            else if (GameMain.Instance.nextSceneID == 90106)
            {
                if (GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 2] != 99999.0f)
                {
                    bossNumber.text = "" + GlobalSystemData.FloatToTimeStringNoMsecond(GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 2]);
                }
                else
                {
                    bossNumber.text = "--:--:--";
                }
            }
        }
    }
    /// <summary>
    /// The fourth slot of the mode's four; for example, slot 7 when gameMode casts to 1.
    /// </summary>
    public void OnLevel4ButtonHover()
    {
        if (fsm.ActiveStateName == "ShowDiffcult")
        {
            if (GameMain.Instance.nextSceneID == 90117)
            {
                towerNumber.text = "" + GameDataManager.Instance.gameData.towerBestLevel[(int)GameMain.Instance.gameMode * 4 + 3];
            }
            else if (GameMain.Instance.nextSceneID == 90106)
            {

                if (GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 3] != 99999.0f)
                {
                    bossNumber.text = "" + GlobalSystemData.FloatToTimeStringNoMsecond(GameDataManager.Instance.gameData.bossRushBestTime[(int)GameMain.Instance.gameMode * 4 + 3]);
                }
                else
                {
                    bossNumber.text = "--:--:--";
                }
            }
        }
    }
    /// <summary>
    /// GetMouseButtonDown is only true in the frame of the press, so this reacts only when called
    /// in that frame. It resets the menu when a click hits no UI element.
    /// </summary>
    public void CancelOnNullPressed()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
        {
			if (UICamera.MouseRayCast() == false)
			{	
				fsm.SendEvent("Reset");
			}
        }
    }

    public void Resume()
    {
        fsm.SendEvent("HideMenu");
    }

    public void Continue()
    {
        // From these two levels the player must confirm first. Elsewhere, story mode sets its
        // scene and goes straight to difficulty selection.
        if (LevelManager.Instance.curLevelID == 90105 || LevelManager.Instance.curLevelID == 90104)
        {
            fsm.SendEvent("ShowConfirm");
        }
        else
        {
            GameMain.Instance.nextSceneID = 90103;
            GameMain.Instance.UpdateLoadLevelInfo();
            fsm.SendEvent("ShowDiffcult");
        }

    }

	/// <summary>
	/// The scene ID is stored before ShowOption, so Update and the hover handlers read tower
	/// records. A locked mode only plays the reject clip at the window's position.
	/// </summary>
	public void InfinitiBattle()
    {
        if (AchievementManager.Instance.achievementData.isAllLevelDefeated() == true)
        {
            GameMain.Instance.nextSceneID = 90117;
            GameMain.Instance.UpdateLoadLevelInfo();
            ShowOption();
            fsm.SendEvent("ShowOptionMenu");
        }
        else
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
        }
    }
	
	/// <summary>
	/// Same flow as InfinitiBattle, with the boss-rush scene ID, so the hover handlers read
	/// boss-rush times.
	/// </summary>
	public void BossRush()
    {
        if (AchievementManager.Instance.achievementData.isAllLevelDefeated() == true)
        {
            GameMain.Instance.nextSceneID = 90106;
            GameMain.Instance.UpdateLoadLevelInfo();
            ShowOption();
            fsm.SendEvent("ShowOptionMenu");
        }
        else
        {
            AudioSource.PlayClipAtPoint(audioClipReject, transform.position, 1.0f);
        }
    }
	
	/// <summary>
	/// The chosen mode decides which block of four record slots the hover handlers read next.
	/// </summary>
	public void SingleMode()
	{
		GameMain.Instance.gameMode = GameMode.Single;
		fsm.SendEvent("NextStep");
	}
	
	public void DoubleMode()
	{
		GameMain.Instance.gameMode = GameMode.Double;
		fsm.SendEvent("NextStep");
	}
	
    /// <summary>
    /// Scene ID 0 is stored, and the main camera's state machine performs the actual scene change.
    /// </summary>
    public void Confirm()
    {
        GameMain.Instance.nextSceneID = 0;
        GameMain.Instance.UpdateLoadLevelInfo();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
    }

	/// <summary>
	/// The fight mode and the Hun player are assigned before the camera's ChangeScene event is
	/// sent.
	/// </summary>
	public void Dual()
	{
        GameMain.Instance.nextSceneID = 90114;
        GameMain.Instance.UpdateLoadLevelInfo();
        fsm.SendEvent("LoadLevel");
        
		GameMain.Instance.gameMode = GameMode.Fight;
		DataManager.Instance.player.curPlayer = CurPlayer.Hun;
		Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
	}

    public void Free()
    {
        GameMain.Instance.nextSceneID = 90101;
        GameMain.Instance.UpdateLoadLevelInfo();
        fsm.SendEvent("LoadLevel");
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
    }

    public void ShowBook()
    {
        fsm.SendEvent("ShowBook");
    }

    public void ShowTutor()
    {
        fsm.SendEvent("ShowTutor");
    }

    public void ShowCreature()
    {
        fsm.SendEvent("ShowCreature");
    }


}
