/*
 * Plays an entry clip on every Animation under the listed objects when the combo quality's exStart
 * flag turns on, and an exit clip when it turns off, checking each frame.
 */
using UnityEngine;

public class AutoHideInSGameObject : MonoBehaviour 
{
    public GameObject[] autoHide;
    /// <summary>
    /// Holds the last exStart value seen, so each clip starts once per change instead of every
    /// frame.
    /// </summary>
    public bool startS = false;
    public string enterRankS = "AutoAlpha0";
    public string exitRankS = "AutoAlphaUp0";
    void Update()
    {
        if (GameMain.Instance.UI.comboQuality.exStart && !startS)
        {
            startS = true;
            foreach (GameObject g in autoHide)
            {
                foreach (Animation a in g.GetComponentsInChildren<Animation>())
                {
                    a.Play(enterRankS);
                }
            }
        }
        if (!GameMain.Instance.UI.comboQuality.exStart && startS)
        {
            startS = false;
            foreach (GameObject g in autoHide)
            {
                foreach (Animation a in g.GetComponentsInChildren<Animation>())
                {
                    a.Play(exitRankS);
                }
            }
        }

    }

}
