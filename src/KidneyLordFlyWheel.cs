/*
 * A wheel that turns on contact. A player attack rotates it by backAngel degrees. Ground rotates
 * it by 180 minus twice angle, signed by direction; angle 30 gives 120 degrees.
 */
using UnityEngine;

public class KidneyLordFlyWheel : FlyObject
{
    public float backAngel = 0.0f;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "playerattack")
        {
            GetPlayerAttack(other);
            transform.RotateAround(Vector3.back, backAngel * Mathf.PI / 180f);
        }

        if (other.tag == "ground")
        {
            transform.RotateAround(Vector3.back, -direction * (180f - 2f * angle) * Mathf.PI / 180f);
        }
    }
}
