/*
 * Drives the achievement screen while the PlayMaker FSM is in "ItemShowOver". Each frame it
 * refreshes the lifetime statistics labels, follows UI selection to update the info panel and
 * scroll the list, and toggles the up and down arrows. UpdateAchievementList rebuilds the list
 * grouped by ID range and selects the first entry. topLine and bottomLine track the visible row
 * window at four items per row. UpdateListPos and the scroll callbacks wired in Start move the
 * list and this window together.
 */
using UnityEngine;
using System.Collections.Generic;
public class AchievementWindow : MonoBehaviour {

	public bool isWindowEnable;
	public ItemList achievementList;
	public AchievementInfo achievementInfo;
	public GameObject curSelectObject;

	public GameObject arrowUp;
	public GameObject arrowDown;

	/// <summary>
	/// First and last visible row indexes; every method that moves them keeps bottomLine equal to
	/// topLine + 4.
	/// </summary>
	int topLine;
	int bottomLine;

	public PlayMakerFSM fsm;
	public UILabel labelTotalTime;
	public UILabel labelTotalMoney;
	public UILabel labelTotalGold;
	public UILabel labelTotalHunPoint;
	public UILabel labelTotalShangPoint;
	public UILabel labelTotalDeath;
	public UILabel labelTotalExTimes;
	public void EnableUI(bool active)
	{
		isWindowEnable = active;
       
	}

	// Use this for initialization
	void Start () 
	{
		// List-driven scrolling goes through OnScrollUp and OnScrollDown, so the row window stays
		// in step with the list.
		achievementList.ScrollDown = OnScrollDown;
		achievementList.ScrollUp = OnScrollUp;
	}

	void UpdateGameData()
	{
		labelTotalTime.text = GlobalSystemData.FloatToTimeStringNoMsecond(GameDataManager.Instance.gameData.totalTime);
		labelTotalMoney.text = GameDataManager.Instance.gameData.totalCoins.ToString();
		labelTotalGold.text = GameDataManager.Instance.gameData.totalGold.ToString();
		labelTotalHunPoint.text = GameDataManager.Instance.gameData.totalHunPoint.ToString();
		labelTotalShangPoint.text = GameDataManager.Instance.gameData.totalShangPoint.ToString();
		labelTotalDeath.text = GameDataManager.Instance.gameData.totalDeath.ToString();
		labelTotalExTimes.text = GameDataManager.Instance.gameData.EXCount.ToString();
	}

	void Update()
	{
        // Statistics are rewritten every frame while the FSM is in ItemShowOver.
        if (fsm.ActiveStateName == "ItemShowOver")
        {
            UpdateGameData();
        }

		if(fsm.ActiveStateName == "ItemShowOver")
		{
			// Selection work runs only when UICamera's selected object changes, and only for
			// objects carrying UIAchievement.
			if(UICamera.selectedObject != curSelectObject )
			{
                curSelectObject = UICamera.selectedObject;
                if (curSelectObject != null)
                {

                    if (curSelectObject.GetComponent<UIAchievement>() != null)
                    {
                        UpdateSelectedInfo(curSelectObject.GetComponent<UIAchievement>());
                        UpdateListPos(curSelectObject.GetComponent<UIAchievement>());
                    }
                    
                }
			}

			if(fsm.ActiveStateName == "HideMenu")
			{
				achievementList.Clear();
				topLine = 0;
				bottomLine = 4;
			}

			if(topLine==0)
			{
				arrowUp.SetActive(false);
			}
			else
			{
				arrowUp.SetActive(true);
			}
			// The down arrow hides when bottomLine equals the last row index; e.g. 22 items give
			// 22/4 = 5, so bottomLine 5 shows items 20–21 in the last row.
			if(bottomLine ==(int)achievementList.item.Count/4)
			{
				arrowDown.SetActive(false);
			}
			else
			{
				arrowDown.SetActive(true);
			}
		}
	}

	//上滑下滑移动列表
	public void UpdateListPos(UIAchievement selectItemButton)
	{
		// Row of the selected item: index 13 is row 3. With topLine 5, the list scrolls up 2 rows
		// and the window becomes rows 3–7.
		int row = achievementList.item.IndexOf(selectItemButton.gameObject)/4;
		if(row < topLine)
		{
			achievementList.UpdateSquarePosUp(topLine-row);
			topLine = row;
			bottomLine = topLine+4;
		}
		// Below the window, the list scrolls just far enough that this row becomes the last
		// visible one.
		if(row > bottomLine)
		{
			achievementList.UpdateSquarePosDown(row-bottomLine);
			bottomLine = row;
			topLine = bottomLine-4;
		}
	}

	public void OnScrollUp()
	{
		// Moves one row up and does nothing at row 0.
		int row = topLine-1;
		if(row >= 0)
		{
			achievementList.UpdateSquarePosUp(topLine -row);
			topLine = row;
			bottomLine = topLine+4;
		}
	}

	public void OnScrollDown()
	{
		int row = bottomLine+1;
		// Moves one row down, at most to row item.Count/4.
		if(row <= (int)achievementList.item.Count/4)
		{
			achievementList.UpdateSquarePosDown(row-bottomLine);
			bottomLine = row;
			topLine = bottomLine-4;
		}
	}
	//UpdateSelectedInfo
	public void UpdateSelectedInfo(UIAchievement selectItemButton)
	{
		if(selectItemButton)
		{
			achievementInfo.UpdateInfo(selectItemButton);
		}
	}

	/// <summary>
	/// Rebuilds the list in category order. IDs are bucketed by ID/100000 (e.g. 123456 falls into
	/// the second bucket), each bucket keeps the data order, and IDs with a quotient outside 0–4
	/// are left out.
	/// </summary>
	public void UpdateAchievementList()
	{
		achievementList.Init();
		List<int> achievementTower = new List<int>();
        List<int> achievementCombat = new List<int>();
        List<int> achievementType2 = new List<int>();
        List<int> achievementType3 = new List<int>();
        List<int> achievementType4 = new List<int>();

        for (int i = 0; i < AchievementManager.Instance.achievementData.achievement.Count; i++)
        {
            Achievement a = AchievementManager.Instance.achievementData.achievement[i];
            if (a.ID / 100000 == 0)
            {
                achievementTower.Add(a.ID);
            }

            else if (a.ID / 100000 == 1)
            {
                achievementCombat.Add(a.ID);
            }

            else if (a.ID / 100000 == 2)
            {
                achievementType2.Add(a.ID);
            }

            else if (a.ID / 100000 == 3)
            {
                achievementType3.Add(a.ID);
            }

            else if (a.ID / 100000 == 4)
            {
                achievementType4.Add(a.ID);
            }
        }

        foreach (int towerID in achievementTower)
        {
            achievementList.AddAchievement(towerID);
        }

        foreach (int combatID in achievementCombat)
        {
            achievementList.AddAchievement(combatID);
        }

        foreach (int type2ID in achievementType2)
        {
            achievementList.AddAchievement(type2ID);
        }

        foreach (int type3ID in achievementType3)
        {
            achievementList.AddAchievement(type3ID);
        }

        foreach (int type4ID in achievementType4)
        {
            achievementList.AddAchievement(type4ID);
        }
        GlobalSystemData.SetActive(achievementList.gameObject, true);
        // BuildSquare runs only after every ID has been added.
        achievementList.BuildSquare();
		//测试用，默认编号为0；
		achievementList.SetOnSelectedItem(0);
		// Assumes at least one achievement: the first entry is selected and shown, and the row
		// window is reset to the top.
		achievementInfo.UpdateInfo(achievementList.item[0].GetComponent<UIAchievement>());
        topLine = 0;
        bottomLine = 4;
	}
}
