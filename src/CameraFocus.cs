/*
 * Lets other code choose what the camera follows: it stores the object's transform in targets[0]
 * and passes it to the CameraScrolling on the same object, which follows it or snaps to it.
 */
using UnityEngine;

public class CameraFocus : MonoBehaviour {

	private CameraScrolling cameraScrolling;

	public int selected;

	public Transform[] targets;
	private string[] targetButtonNames;

	public Camera cameraEnemy;
	public Camera cameraFront;
	public Camera cameraPlayer;
	
	void Awake () {
	}

	public void SetFocusObject( GameObject focusobj, bool snap ) {
		if (focusobj) {
			targets[0] = focusobj.transform;
			
			CameraScrolling cameraScrooling = GetComponent<CameraScrolling>();
			cameraScrooling.SetTarget(targets[0], snap);
		}
		else {
			// With no object, slot 0 and the scroll target are cleared. CameraScrolling then
			// returns its own position as the goal and stops following. targets needs at least one
			// slot.
			targets[0] = null;
			CameraScrolling cameraScrooling = GetComponent<CameraScrolling>();
			cameraScrooling.SetTarget(targets[0], snap);
		}
	}
}
