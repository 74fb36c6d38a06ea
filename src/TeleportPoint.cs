/*
 * Moves the player to destinationPoint through this object's PlayMakerFSM. Entering the trigger
 * arms the point, shows a prompt unless autoTrigger is set, and switches the game to PlayNoAttack.
 * While the point is armed, Update writes the destination's x and y and sends "Teleport" on a
 * confirm press, or every frame with autoTrigger. Leaving restores Play.
 */
using UnityEngine;

public class TeleportPoint : MonoBehaviour
{
    public GameObject destinationPoint;
    public GameObject notification;
    public PlayMakerFSM notificationFSM;
    public PlayMakerFSM fsm;
    public bool autoTrigger = false;

    bool isPlayerEntered = false;
    bool isPopUp = false;

    // Use this for initialization
    void Start ()
    {
        isPlayerEntered = false;
    }

    void Update ()
    {
	    if (isPlayerEntered)
        {
            // A GameEvent disarms the point, and OnTriggerEnter arms it again only on a fresh
            // entry.
            if (GameMain.Instance.gameState == GameState.GameEvent)
            {
                isPlayerEntered = false;
            }
            if (InputManager.Instance.confirmButton && GameMain.Instance.gameState != GameState.GameEvent)
            {
                fsm.FsmVariables.GetFsmFloat("destinationX").Value = destinationPoint.transform.position.x;
                fsm.FsmVariables.GetFsmFloat("destinationY").Value = destinationPoint.transform.position.y;
                fsm.SendEvent("Teleport");
                InputManager.Instance.attackButton = false;
            }
            else if (autoTrigger)
            {
                fsm.FsmVariables.GetFsmFloat("destinationX").Value = destinationPoint.transform.position.x;
                fsm.FsmVariables.GetFsmFloat("destinationY").Value = destinationPoint.transform.position.y;
                fsm.SendEvent("Teleport");
                InputManager.Instance.attackButton = false;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        // Entries are ignored during a GameEvent and while already armed, so a repeated entry does
        // not show the prompt again.
        if (other.tag == "Player" && !isPlayerEntered && GameMain.Instance.gameState != GameState.GameEvent)
        {
            isPlayerEntered = true;
            if (!autoTrigger)
            {
                GlobalSystemData.SetActiveRecursively(notification, true);
                notificationFSM.SendEvent("Show");
            }
            GameMain.Instance.gameState = GameState.PlayNoAttack;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && isPlayerEntered)
        {
            isPlayerEntered = false;
            if (!autoTrigger)
            {
                notificationFSM.SendEvent("Hide");
            }
            GameMain.Instance.gameState = GameState.Play;
        }
        else if (!isPlayerEntered && !autoTrigger)
        {
            // Any collider leaving while the point is disarmed also hides the prompt, which covers
            // a point disarmed by a GameEvent while the player was inside.
            notificationFSM.SendEvent("Hide");
        }
    }

}
