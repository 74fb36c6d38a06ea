using UnityEngine;

/// <summary>
/// The world map: the level picked on it, -1 while none is.
/// </summary>
public class WindowMainMap : MonoBehaviour
{
	public int selectedLevel = -1;

	/// <summary>
	/// Picks the level of a map button (the button's UIButtonMessage sends itself); a locked
	/// level cannot be picked.
	/// </summary>
	public void SelectLevel(GameObject button)
	{
		MapLevelButton levelButton = button.GetComponent<MapLevelButton>();
		Level level = LevelManager.Instance.levelData.GetLevel(levelButton.levelID);
		if (level != null && level.enable)
		{
			selectedLevel = levelButton.levelID;
		}
	}

	public void Deselect()
	{
		selectedLevel = -1;
	}
}
