/*
 * Clones the scene object named "daoguang3" at the object named "daoguangPos", or at the origin if
 * that is missing; nothing happens without daoguang3.
 */
using UnityEngine;

public class Hun_scrolling_attack : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void CreateDaoGuang()
    {
        GameObject daoguang = GameObject.Find("daoguang3");
        GameObject pos = GameObject.Find("daoguangPos");

        if (daoguang != null)
        {
            Vector3 _pos = Vector3.zero;
            // Passed to Quaternion.Euler, this gives a 1-degree turn about y.
            Vector3 eulerAngles = Vector3.up;
            if (pos != null)
            {
                _pos = pos.transform.position;
            }
            GameObject.Instantiate(daoguang, _pos, Quaternion.Euler(eulerAngles));
        }
    }
}
