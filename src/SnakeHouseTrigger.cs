/*
 * Hides the notification object while the game is paused and shows it again once the state leaves
 * Pause. The pause flag makes each change happen once per transition, not every frame.
 */
using UnityEngine;
 
public class SnakeHouseTrigger : MonoBehaviour 
{
	public GameObject notification;
	public PlayMakerFSM notificationFSM;
	public GameObject popupUI;
	public PlayMakerFSM popupUIFSM;
	
	private bool isPlayerEntered = false;
	private bool isPopUp = false;
	private bool pause = false; 

	void Start ()
	{
		isPlayerEntered = false;
	}

	void Update ()
	{
        if (GameMain.Instance.gameState == GameState.Pause && pause == false)
        {
			pause = true;
			notification.SetActive(false);
		}
		if (GameMain.Instance.gameState != GameState.Pause && pause == true)
        {
			pause = false;
			notification.SetActive(true);
		}
	}
}
