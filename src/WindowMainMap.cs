using UnityEngine;

/// <summary>
/// The world map: the level picked on it, -1 while none is.
/// </summary>
public class WindowMainMap : MonoBehaviour
{
	public int selectedLevel = -1;

	/// <summary>
	/// Picks the level of a map button, a LevelButton node or a MapLevelButton (the button's
	/// UIButtonMessage sends itself); a locked level cannot be picked.
	/// </summary>
	public void SelectLevel(GameObject button)
	{
		LevelButton node = button.GetComponent<LevelButton>();
		int levelID = node != null ? node.levelID : button.GetComponent<MapLevelButton>().levelID;
		Level level = LevelManager.Instance.levelData.GetLevel(levelID);
		if (level != null && level.enable)
		{
			selectedLevel = levelID;
		}
	}

	public void Deselect()
	{
		selectedLevel = -1;
	}
}
