using UnityEngine;

/// <summary>
/// The game's UI root, held by GameMain.UI: references to the windows the game code reaches
/// directly, the keyboard focus, and the conversion from world to UI positions.
/// </summary>
public class TelvoRioUI : MonoBehaviour
{
	public NotificationWindow notificationWindow;
	public WindowEscBattle escWindow;
	public BossHP bossHp;
	public BattleWindow battleWindow;
	public UIComboQuality comboQuality;
	public WindowEvent eventWindow;
	public StoreWindow storeWindow;
	public SkillWindow skillWindow;
	public MallWindow mallWindow;
	public PlayMakerFSM AchievementWindow;
	public PlayMakerFSM LevelInfoWindow;

	/// <summary>
	/// The arrow that points the player on; its FSM shows and places it.
	/// </summary>
	public GameObject direction;

	/// <summary>
	/// The window shown now, as UI_Action sets it.
	/// </summary>
	public int curWindowID;

	/// <summary>
	/// Gives the keyboard focus to the target.
	/// </summary>
	public void SetDefaultTarget(GameObject target)
	{
		UICamera.selectedObject = target;
	}

	/// <summary>
	/// A world position as a position on the UI: the main camera's viewport, (0,0) at the bottom
	/// left and (1,1) at the top right.
	/// </summary>
	public static Vector3 FromeWorldToUIPosition(Vector3 position)
	{
		return Camera.main.WorldToViewportPoint(position);
	}
}
