/*
 * Shows whichever of two marker objects matches the current player, Hun or Shang. It refreshes
 * when enabled, when started, and on each ChangePlayer event raised for GameMain's player object.
 */
using UnityEngine;

public class HSPoint : MonoBehaviour
{
    public GameObject hunPoint;
    public GameObject shangPoint;

    // Use this for initialization
    void Awake()
    {

    }
    void OnEnable()
    {
        // OnEnable can run before DataManager exists, and UpdatePoint would dereference it, so it
        // skips until Start.
        if (DataManager.Instance == null)
        {
            return;
        }
        UpdatePoint();
    }
    void Start()
    {
        UpdatePoint();
        EventManager.Instance.RegisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(ChangePoint), GameMain.Instance.player.gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        EventManager.Instance.UnregisterEvent(EventDefine.ChangePlayer, new EventManager.EventHandler(ChangePoint), GameMain.Instance.player.gameObject);
    }
    void UpdatePoint()
    {
        // If the current player is neither value, both markers keep their previous state.
        if (DataManager.Instance.player.curPlayer == CurPlayer.Hun)
        {
            GlobalSystemData.SetActiveRecursively(hunPoint, true);
            GlobalSystemData.SetActiveRecursively(shangPoint, false);
        }
        else if (DataManager.Instance.player.curPlayer == CurPlayer.Shang)
        {
            GlobalSystemData.SetActiveRecursively(hunPoint, false);
            GlobalSystemData.SetActiveRecursively(shangPoint, true);
        }
    }
    public void ChangePoint(EventDefine eventName, System.Object sender, System.EventArgs arg)
    {
        // An inactive object skips the event; OnEnable refreshes the markers when it becomes
        // active again.
        if (!this.gameObject.activeInHierarchy) 
        {
            return;
        }
        UpdatePoint();
    }
}
