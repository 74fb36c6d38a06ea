/*
 * Fires one delayed cannon shot. The public ShotCannon stores the shot parameters and arms a
 * countdown, and Update counts it down each frame. When the countdown expires, the private
 * ShotCannon spawns cannonPrefab at shotpoint and configures its LongzhouCannon, calling ArrowInit
 * last.
 */
using UnityEngine;

public class CannonManager : MonoBehaviour {

    public GameObject cannonPrefab;
    public GameObject shotpoint;

    /// <summary>
    /// Set by the public ShotCannon and cleared after firing or in OnEnable, so at most one shot is
    /// pending and re-enabling the object drops it.
    /// </summary>
    private bool startInit = false;
    private float actionDelay = 0f;

    private int shotDirection;
    private float shotAngle;
    private float shotSpeed;
    private GameObject atkFather;
    public PlayMakerFSM hitEventTarget;
    public string hitEventName;

    void OnEnable() {
        startInit = false;
    }

    void Update() {
        if (startInit == true) {
            actionDelay -= Time.deltaTime;
            if (actionDelay < 0.001f) {
                ShotCannon();
                startInit = false;
            }
        }
    }

    /// <summary>
    /// A second call before the shot fires overwrites the stored parameters and restarts the delay.
    /// A delay of 0 fires on the next Update.
    /// </summary>
    public void ShotCannon (int direction, float angle, float speed, GameObject father, float delay) {
        shotDirection = direction;
        shotAngle = angle;
        shotSpeed = speed;
        atkFather = father;
        actionDelay = delay;
        startInit = true;
    }

    private void ShotCannon () {
        GameObject bullet = Instantiate (cannonPrefab, shotpoint.transform.position, new Quaternion ())as GameObject;
        bullet.GetComponent<LongzhouCannon> ().SetAttackFather (atkFather);
        bullet.GetComponent<LongzhouCannon> ().hSpeed = shotSpeed;
        bullet.GetComponent<LongzhouCannon> ().hitEventTarget = hitEventTarget;
        bullet.GetComponent<LongzhouCannon> ().hitEventName = hitEventName;
        bullet.GetComponent<LongzhouCannon> ().ArrowInit (shotDirection, shotAngle);
    }
}
