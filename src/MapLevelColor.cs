/*
 * Each frame, tints the UISlicedSprite with enableColor or disableColor according to whether the
 * level is enabled; an unknown level leaves the color unchanged.
 */
using UnityEngine;

public class MapLevelColor : MonoBehaviour 
{
	public int levelID;
	public Color enableColor;
	public Color disableColor;
	
	void Update () 
	{
		if(LevelManager.Instance.levelData.GetLevel(levelID) != null)
		{
			if(LevelManager.Instance.levelData.GetLevel(levelID).enable)
			{//可用
				GetComponent<UISlicedSprite>().color = enableColor;
			}
			else
			{
				GetComponent<UISlicedSprite>().color = disableColor;
			}
		}
	}
}
