using UnityEngine;

/**
 * 
 * activate when player come into the trigger;
 *      change the bounds of camera and put it into the camera memory;
 *      restore to the origin when event has completed;
 * 
 */
public class CameraLimitEvent : MonoBehaviour {
    public enum cColor {
        blue_ground = 0,
        magenta_event = 1,
        yellow_lock = 2,
        black = 3,
    }
    
    //-----on inspector-----
    public bool enable = true;
    /// <summary>
    /// Only picks the gizmo colour and has no effect at runtime.
    /// </summary>
    public cColor ccolor = cColor.black;
    
    /// <summary>
    /// A side set to false is not limited: CalBound stretches that edge out to the bounds cached
    /// from the camera.
    /// </summary>
    public bool left = true;
    public bool right = true;
    public bool top = true;
    public bool bottom = true;
    
    public Rect bounds;
    Rect cameraBound;
    
    /// <summary>
    /// These are neighbouring zones. Entering while a neighbour still holds the camera defers to it
    /// instead of overwriting its cached bounds.
    /// </summary>
    public CameraLimitEvent preEvent;
    public CameraLimitEvent followEvent;
    
    //-----on runtime-----
    [System.NonSerialized]
    public bool limited;
    
    /// <summary>
    /// True while this zone is entered but a neighbour still owns the camera. In that state this
    /// zone has written nothing to the camera.
    /// </summary>
    bool handpre, handfollow;
    
    GameObject mainCamera;
    [System.NonSerialized]
    public Rect levelBounds;
    
    #region Unity Methods
    
    void Awake() {
        mainCamera = Camera.mainCamera.gameObject;
        limited = false;
        
        handpre = false;
        handfollow = false;
    }
    
    // Draw the bounds in the editor window.
    void OnDrawGizmos() {
        if(ccolor == cColor.blue_ground) {
            Gizmos.color = Color.blue;
        } else if(ccolor == cColor.yellow_lock) {
            Gizmos.color = new Color(0.7f,0.4f,0.2f);
        } else if(ccolor == cColor.black) {
            Gizmos.color = Color.black;
        } else if(ccolor == cColor.magenta_event) {
            Gizmos.color = Color.magenta;
        }
        
        Vector3 tl = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 bl = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 tr = new Vector3(bounds.xMax, bounds.yMax, 0);
        Vector3 br = new Vector3(bounds.xMax, bounds.yMin, 0);
        
        Gizmos.DrawLine(tl, bl);
        Gizmos.DrawLine(bl, br);
        Gizmos.DrawLine(br, tr);
        Gizmos.DrawLine(tr, tl);
    }
    
    // Cache the current bounds when the player enters the trigger.
    // Set the new camera bounds.
    void OnTriggerEnter(Collider other) {
        // A second enter while already limited is ignored, so the cached bounds are not
        // overwritten by this zone's own.
        if(enable && other.tag == "Player" && !limited && !handpre && !handfollow) {
            // if your first touch this event, and the pre event is limited event;
            if(preEvent != null && preEvent.limited) {
                limited = true;
                handpre = true;
                return;
            }
            
            // if your first touch this event, and the follow event is limited event;
            if(followEvent != null && followEvent.limited) {
                limited = true;
                handfollow = true;
                return;
            }
            
            // if your first touch this event, and neither neighbour event is limited;
            levelBounds = mainCamera.GetComponent<CameraScrolling>().levelBounds;
            CalBound();
            mainCamera.GetComponent<CameraScrolling>().levelBounds = cameraBound;
            mainCamera.GetComponent<CameraScrolling>().currentLimit = this;
            limited = true;
        }
    }
    
    // if you have touched the pre event a limited event, and the previous limited event has disabled;
    void OnTriggerStay(Collider other) {
        if(other.tag == "Player" && limited) {
            // handpre is only set when preEvent is non-null. This takes over once the neighbour
            // has restored the camera, caching what it restored.
            if(handpre && !preEvent.limited) {
                levelBounds = mainCamera.GetComponent<CameraScrolling>().levelBounds;
                CalBound();
                mainCamera.GetComponent<CameraScrolling>().levelBounds = cameraBound;
                mainCamera.GetComponent<CameraScrolling>().currentLimit = this;
                handpre = false;
            }
            
            if(handfollow && !followEvent.limited) {
                levelBounds = mainCamera.GetComponent<CameraScrolling>().levelBounds;
                CalBound();
                mainCamera.GetComponent<CameraScrolling>().levelBounds = cameraBound;
                mainCamera.GetComponent<CameraScrolling>().currentLimit = this;
                handfollow = false;
            }
        }
    }
    
    // Restore the cached bounds when the player leaves the cameraEvent.
    void OnTriggerExit(Collider other) {
        if(other.tag == "Player" && limited) {
            // A zone that was still waiting on a neighbour never changed the camera, so it
            // restores nothing.
            if(!handpre && !handfollow) {
                mainCamera.GetComponent<CameraScrolling>().levelBounds = levelBounds;
		        mainCamera.GetComponent<CameraScrolling>().currentLimit = null;
            }
            
            // Flags are cleared on every exit so the next entry starts fresh.
            handpre = false;
            handfollow = false;
            limited = false;
        }
    }
    
    // if your disable this cameralimit event after a trigger;
    void OnDisable() {
        // Mirrors OnTriggerExit so a zone switched off while active still hands the camera back.
        if(limited) {
            if(!handpre && !handfollow) {
                mainCamera.GetComponent<CameraScrolling>().levelBounds = levelBounds;
		        mainCamera.GetComponent<CameraScrolling>().currentLimit = null;
            }
            
            handpre = false;
            handfollow = false;
            limited = false;
        }
    }
    #endregion
    
    #region Functions
    
    /// <summary>
    /// Recaches the camera bounds on every call, so a second call caches this zone's own limit.
    /// </summary>
    public void DoLimit() {
        levelBounds = mainCamera.GetComponent<CameraScrolling>().levelBounds;
        CalBound();
        mainCamera.GetComponent<CameraScrolling>().levelBounds = cameraBound;
        mainCamera.GetComponent<CameraScrolling>().currentLimit = this;
    }
    
    /// <summary>
    /// Example: bounds x 100, width 200 and cached x 0, width 1000. Turning left off gives x 0,
    /// width 300; turning right off as well gives width 1000.
    /// </summary>
    void CalBound() {
        cameraBound = bounds;
        if(!left) {
            cameraBound.width += cameraBound.xMin - levelBounds.xMin;
            cameraBound.x = levelBounds.x;
        }
        if(!bottom) {
            cameraBound.height += cameraBound.yMin - levelBounds.yMin;
            cameraBound.y = levelBounds.y;
        }
        if(!right) {
            cameraBound.width = levelBounds.xMax - cameraBound.xMin;
        }
        if(!top) {
            cameraBound.height = levelBounds.yMax - cameraBound.yMin;
        }
    }
    
    #endregion
}
