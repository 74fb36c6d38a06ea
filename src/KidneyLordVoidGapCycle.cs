/*
 * Spawns a set of KidneyLordVoidGap objects under FSM control. Once inited, the init state
 * branches on warning. The creategaps state spawns one gap per entry of points, each with the
 * matching entry of angles, then sends Next so the spawn happens once per visit.
 */
using UnityEngine;

public class KidneyLordVoidGapCycle : FloatObject
{
    public GameObject voidgap;
    public GameObject[] points;
    public float[] angles;//角度

    void Update()
    {
        if (!inited)
            return;

        if (fsm.ActiveStateName.Equals("init"))
        {
            if (warning)
                fsm.SendEvent("Option 1");
            else
                fsm.SendEvent("Option 2");
        }
        else if (fsm.ActiveStateName.Equals("creategaps"))
        {
            CreateVoidGap();
            fsm.SendEvent("Next");
        }
    }

    void OnTriggerEnter(Collider other)
    {
    }

    public void CreateVoidGap()
    {
        // angles must be at least as long as points. Each gap takes its point's x and y, with z
        // 0.1 lower than this object.
        for (int i = 0; i < points.Length; ++i)
        {
            Vector3 point = new Vector3(points[i].transform.position.x, points[i].transform.position.y, gameObject.transform.position.z - 0.1f);
            GameObject item = (GameObject)Instantiate(voidgap, point, new Quaternion());
            item.GetComponent<KidneyLordVoidGap>().Init(gameObject, attackFather, false, direction, angles[i]);
        }
    }
}
