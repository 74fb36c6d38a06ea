/*
 * Spawns arrows from a crossbow whose PlayMaker FSM is paused through its "Stop" bool, the inverse
 * of enable.
 */
using UnityEngine;

public class CrossbowManager : InteractObject {

    public GameObject arrow;
    public GameObject rotater;
    public GameObject shotpoint;

    private PlayMakerFSM fsm;

    void OnEnable () {
        fsm = GetComponent<PlayMakerFSM> ();
    }

    void Update () {
        if (enable) {
            fsm.FsmVariables.GetFsmBool ("Stop").Value = false;
        } else {
            fsm.FsmVariables.GetFsmBool ("Stop").Value = true;
        }
    }

    public void StartShotArrow () {
        GameObject bullet = (GameObject)Instantiate (arrow, shotpoint.transform.position, Quaternion.identity);
        // Parenting to rotater and zeroing localRotation copies its orientation. RotateAround with
        // -90° in radians then turns the arrow a quarter turn about Vector3.back.
        bullet.transform.parent = rotater.transform;
        bullet.transform.localRotation = Quaternion.identity;
        bullet.transform.RotateAround (Vector3.back, -90.0f * Mathf.Deg2Rad);
        bullet.transform.parent = gameObject.transform;

        GameObject enemyLayer = GameObject.Find ("DynamicLayerEnemy");
        // The arrow ends under DynamicLayerEnemy and is inserted at index 0 of that exLayer.
        bullet.transform.parent = enemyLayer.transform;
        enemyLayer.GetComponent<exLayer> ().InsertAt (0, bullet.GetComponent<exLayer> ());
        enemyLayer.GetComponent<exLayer> ().Dirty ();
    }
}
