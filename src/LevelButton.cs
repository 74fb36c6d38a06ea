/*
 * Styles a map button from its level's state. The first time an unlocked level loads with
 * enableAnim set, it switches to the game-event state, moves the camera to targetPos, starts a
 * colour tween, and clears the flag so the animation plays once.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {

    public int levelID;
    public UISprite buttonBackGround;
    public GameObject targetPos;
    
	// Use this for initialization
	void Awake () {
	
	}
    void Start()
    {
        if (LevelManager.Instance.levelData.GetLevel(levelID).enable)
        {
            if (LevelManager.Instance.levelData.GetLevel(levelID).enableAnim)
            {
                GameMain.Instance.gameState = GameState.GameEvent;
                Camera.mainCamera.GetComponent<CameraScrolling>().target = targetPos.transform;
                buttonBackGround.gameObject.GetComponent<TweenColor>().enabled = true;
                LevelManager.Instance.levelData.GetLevel(levelID).enableAnim = false;
            }
            else
            {
                buttonBackGround.color = Color.white;
                Debug.Log("show & can select");
            }
        }
        else
        {
            Debug.Log("hide");
        }
    }

    /// <summary>
    /// Returns to play state; this must be called to leave the GameEvent state that Start entered.
    /// </summary>
    public void ShowOver()
    {
        GameMain.Instance.gameState = GameState.Play;
    }
	
}
