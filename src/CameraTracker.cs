/*
 * Moves the object named Camera Center along a chain of NavPoint children and hands its transform
 * to the main camera's CameraScrolling each frame. Start picks the child with no preNavPoint as
 * the start and its nextNavPoint as the first destination, then places both camera and center on
 * the start. Update steps the center toward the destination at speed units per second. It follows
 * nextNavPoint links until none remains, then holds the center on the last reached point.
 */
using System;
using UnityEngine;

public class CameraTracker : MonoBehaviour {

    [NonSerialized]
    public NavPoint startPoint;
    [NonSerialized]
    public NavPoint destinationPoint;

    [NonSerialized]
    public CameraScrolling mainCamera;
    [NonSerialized]
    public CameraCenter cameraCenter;

    public bool enableCameraScrolling = true;
    public float speed = 1.0f;

	// Use this for initialization
	void Start () {
        foreach (var p in GetComponentsInChildren<NavPoint>())
        {
            // If several children have no preNavPoint, the last one found in the loop wins.
            if (p.preNavPoint == null)
            {
                this.startPoint = p;
                if (p.nextNavPoint != null)
                {
                    this.destinationPoint = p.nextNavPoint;
                }
            }
        }

        this.mainCamera = Camera.main.GetComponent<CameraScrolling>();
        this.cameraCenter = GameObject.Find("Camera Center").GetComponent<CameraCenter>();

        this.mainCamera.gameObject.transform.position = this.startPoint.gameObject.transform.position;
        this.cameraCenter.gameObject.transform.position = this.startPoint.gameObject.transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        if (this.enableCameraScrolling)
        {
            if (this.destinationPoint != null)
            {
                float dis = (float)Vector3.Distance(this.cameraCenter.gameObject.transform.position, this.destinationPoint.gameObject.transform.position);
                
                Vector3 dirVec = this.destinationPoint.gameObject.transform.position - this.cameraCenter.gameObject.transform.position;
                // z is zeroed so the center moves only in x and y, though the distance above still
                // counts z.
                dirVec.z = 0;

                // Within 0.5 units the destination counts as reached and the center does not move
                // this frame. The next frame heads for the following point.
                if (dis < 0.5f)
                {
                    this.startPoint = this.destinationPoint;
                    this.destinationPoint = this.destinationPoint.nextNavPoint;
                }
                else
                {
                    dirVec.Normalize();
                    // For example, speed 1 at 60 frames per second moves about 0.0167 units per
                    // frame.
                    dirVec *= speed * Time.deltaTime;
                    this.cameraCenter.gameObject.transform.position += dirVec;
                }
            }
            else
            {
                this.cameraCenter.gameObject.transform.position = this.startPoint.gameObject.transform.position;
            }
            this.mainCamera.SetTarget(this.cameraCenter.gameObject.transform, false);
        }
        else
        {
            this.mainCamera.SetTarget(this.cameraCenter.gameObject.transform, false);
        }
	}

    public Vector3 GetCameraCenterPos()
    {
        return cameraCenter.transform.position;
    }
}
