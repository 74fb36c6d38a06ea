/*
 * Outlines a lock-screen battle area in the editor and, when isSavePoint is set, saves progress as
 * the player walks in. The outline uses the inherited bounds. Saving is handed to the SpawnPoint
 * component on spawnPoint, which records its state at most once.
 */
using UnityEngine;

public class LockScreenEvent : BattleEvent
{
    public GameObject spawnPoint;
    public bool isSavePoint;
    public bool saveToDisk;



    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;        
        // All four corners sit at z = 0, so the yellow outline is drawn in the XY plane whatever
        // this object's depth.
        Vector3 v3FrontTopLeft = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 v3FrontBottomLeft = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 v3FrontTopRight = new Vector3(bounds.xMax, bounds.yMax, 0);
        Vector3 v3FrontBottomRight = new Vector3(bounds.xMax, bounds.yMin, 0);
        Gizmos.DrawLine(v3FrontTopLeft, v3FrontBottomLeft);
        Gizmos.DrawLine(v3FrontBottomLeft, v3FrontBottomRight);
        Gizmos.DrawLine(v3FrontBottomRight, v3FrontTopRight);
        Gizmos.DrawLine(v3FrontTopRight, v3FrontTopLeft);        
    }

    public void SaveData()
    {
        spawnPoint.GetComponent<SpawnPoint>().SaveData(saveToDisk);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (isSavePoint)
            {
                SaveData();
            }

            
        }
    }
}
