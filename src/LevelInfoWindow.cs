/*
 * Shows the info label only while the main map has a selected level; -1 means none.
 */
using UnityEngine;

public class LevelInfoWindow : MonoBehaviour {
    public WindowMainMap mainMap;
    public UILabel label;
    public PlayMakerFSM fsm;
    public void ShowLevelInfo()
    {
        if (mainMap.selectedLevel != -1)
        {
            GlobalSystemData.SetActive(label.gameObject, true);
        }
        else
        {
            GlobalSystemData.SetActive(label.gameObject, false);
        }
    }
    public void HideWindow()
    {
        GlobalSystemData.SetActive(label.gameObject, false);
    }
}
