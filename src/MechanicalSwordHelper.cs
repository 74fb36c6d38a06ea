/*
 * Each frame, sets the two legs' depth from the controller's facing: moving left puts leftlag at z
 * 0.1 and rightlag at -0.1, and any other direction swaps them. The head copies bodybox's local
 * position.
 */
using UnityEngine;

public class MechanicalSwordHelper : MonoBehaviour {

    public EnemyController controller;

    public GameObject leftlag;
    public GameObject rightlag;
    public GameObject head;
    public GameObject bodybox;

    void Update()
    {
        if (controller.movement.direction.x < 0)
        {
            leftlag.transform.localPosition = new Vector3(0, 0, 0.1f);
            rightlag.transform.localPosition = new Vector3(0, 0, -0.1f);
        }
        else
        {
            leftlag.transform.localPosition = new Vector3(0, 0, -0.1f);
            rightlag.transform.localPosition = new Vector3(0, 0, 0.1f);
        }
        head.transform.localPosition = bodybox.transform.localPosition;
    }
}
