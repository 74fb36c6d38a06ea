/*
 * Forwards this body's trigger hits to the parent's UnitEnemy handler.
 */
using UnityEngine;

public class EnemyBody : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        transform.parent.GetComponent<UnitEnemy>().ResovleTriggerEnter(other);
    }

}
