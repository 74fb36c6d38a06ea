/*
 * Shows the boss-rush timer only on level IDs 90106 through 90113 and leaves it blank elsewhere.
 * Start prints zeros or the stored time; Update refreshes it only while bossRushSwitch is on,
 * first re-activating the label if it is hidden.
 */
using UnityEngine;

public class BossRushTime : MonoBehaviour {
	public UILabel timeLabel;

	// Use this for initialization
	void Start () 
	{
		if(LevelManager.Instance.curLevelID >= 90106 && LevelManager.Instance.curLevelID <= 90113)
		{
			if(GameMain.Instance.bossRushTime == 0)
				timeLabel.text = "00:00:00:00";
			else
				UpdateBossRushTime();
		}
		else
		{
			timeLabel.text = string.Empty;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(LevelManager.Instance.curLevelID >= 90106 && LevelManager.Instance.curLevelID <= 90113)
		{
			if(GameMain.Instance.bossRushSwitch)
			{
				if(!timeLabel.gameObject.activeInHierarchy)
					timeLabel.gameObject.SetActive(true);
				
				UpdateBossRushTime();
			}
		}
		else
		{
			timeLabel.text = string.Empty;
		}
	}
	
	private void UpdateBossRushTime()
	{
		float time = GameMain.Instance.bossRushTime;
		
		timeLabel.text = GlobalSystemData.FloatToTimeString(time);
	}
}
