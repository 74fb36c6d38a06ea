/*
 * Shows the level label and its sprite only while the current level ID is in the tower range.
 * Every frame it also copies GameMain's townLevel into the label.
 */
using UnityEngine;

public class TowerLevel : MonoBehaviour
{

	public UILabel levelNumber;
	
	public GameObject sprite;


    //90117 – 90126 => Tower 
	public void ShowTowerLevel()
	{
        if (LevelManager.Instance.curLevelID >= 90117 && LevelManager.Instance.curLevelID <= 90126)
        {  
			levelNumber.gameObject.SetActive(true);
			sprite.SetActive(true);
        }
        else
        {
            levelNumber.gameObject.SetActive(false);
			sprite.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		levelNumber.text = GameMain.Instance.townLevel.ToString();
	}
}
