/*
 * Keeps a map level button's images in step with whether its level is enabled. Each frame it
 * switches the normal, hover and pressed sprites between the "_unlocked"/"_hover" names and the
 * "_locked" name built from spriteName. It writes only when normalSprite differs and sets target
 * directly, so the shown sprite changes at once. A level missing from levelData leaves the button
 * as it is.
 */
using UnityEngine;

public class MapLevelButton : MonoBehaviour 
{
	public int levelID;
	public string spriteName;

	void Update () 
	{
		if(LevelManager.Instance.levelData.GetLevel(levelID) != null)
		{
			if(LevelManager.Instance.levelData.GetLevel(levelID).enable)
			{//可用
				if(GetComponent<UIImageButton>().normalSprite != spriteName+"_unlocked")
				{
					GetComponent<UIImageButton>().normalSprite = spriteName + "_unlocked";
					GetComponent<UIImageButton>().hoverSprite = spriteName + "_hover";
					GetComponent<UIImageButton>().pressedSprite = spriteName + "_hover";
					
					GetComponent<UIImageButton>().target.spriteName = spriteName + "_unlocked";
				}
			}
			else
			{
				if(GetComponent<UIImageButton>().normalSprite != spriteName + "_locked")
				{
					GetComponent<UIImageButton>().normalSprite = spriteName + "_locked";
					// A locked level uses the same sprite for hover and pressed, so hovering it
					// shows no change.
					GetComponent<UIImageButton>().hoverSprite = spriteName + "_locked";
					GetComponent<UIImageButton>().pressedSprite = spriteName + "_locked";
				
					GetComponent<UIImageButton>().target.spriteName = spriteName + "_locked";
				}
			}
		}
	}
}
