/*
 * Narrows the main camera's scroll area to a battle rectangle and fences that rectangle with four
 * box colliders, then restores the camera when the battle ends. InitBattle picks one of three
 * cases from the camera's active CameraLimitEvent and the lockscreen flag. It saves the bounds to
 * restore later in levelBounds, records the case in lockType, destroys walls left by an earlier
 * call and builds new ones. EndBattle uses lockType and levelBounds from the last InitBattle to
 * undo the camera change. Awake must run before either call, because both go through the cached
 * mainCamera.
 */
using UnityEngine;

public class BattleEvent : MonoBehaviour {
    //-----on inspector-----
    public bool enable;
    
    //-----on runtime-----
    [System.NonSerialized]
    public bool battleStart;
    
    // camera
    [System.NonSerialized]
    public GameObject mainCamera;
    /// <summary>
    /// Camera bounds saved by InitBattle; EndBattle writes them back for lock types 0 and 2.
    /// </summary>
    [System.NonSerialized]
    public Rect levelBounds;
    
    // trigger
    public Rect bounds;
    /// <summary>
    /// Extra camera width split evenly on both sides of bounds, e.g. bounds x 0 width 100 with
    /// widthoffset 20 gives camera bounds x -10 width 120; the walls still use the unwidened
    /// bounds.
    /// </summary>
    public float widthoffset;
    
    // lock type, 0: battleEvent only, 1: combination + lockscreen, 2: combination
    int lockType;
    
    // wall
    public float fallOutBuffer = 15;
    /// <summary>
    /// Depth of each wall along z; one tenth of it is the wall thickness in x and y.
    /// </summary>
    public float colliderThickness = 200;
    
    #region Unity Methods
    
	void Awake () {
        // InitBattle and EndBattle reach CameraScrolling only through this cached camera object.
        mainCamera = Camera.mainCamera.gameObject;
        
        enable = true;
    }
    
    // draw the bound with red lines
    void OnDrawGizmos() {
        Gizmos.color = Color.red;
        Vector3 tl = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 bl = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 tr = new Vector3(bounds.xMax, bounds.yMax, 0);
        Vector3 br = new Vector3(bounds.xMax, bounds.yMin, 0);
        
        Gizmos.DrawLine(tl, bl);
        Gizmos.DrawLine(bl, br);
        Gizmos.DrawLine(br, tr);
        Gizmos.DrawLine(tr, tl);
    }
    
    #endregion
    
    #region Functions
    
    public void InitBattle(bool lockscreen) {
        // No limit event is active, so the camera's own bounds are the ones to restore later.
        if(mainCamera.GetComponent<CameraScrolling>().currentLimit == null) { // just battle event
            levelBounds = mainCamera.GetComponent<CameraScrolling>().levelBounds;
            Rect bound = bounds;
            bound.x -= widthoffset / 2;
            bound.width += widthoffset;
            mainCamera.GetComponent<CameraScrolling>().levelBounds = bound;
            lockType = 0;
        } else if(lockscreen) { // combination + lockscreen -> reapply the cameralimit event
            // Saves the limit event's stored bounds, not the camera's, as the bounds to restore.
            CameraLimitEvent lastCamera = mainCamera.GetComponent<CameraScrolling>().currentLimit;
            levelBounds = lastCamera.levelBounds;
            
            Rect bound = bounds;
            bound.x -= widthoffset / 2;
            bound.width += widthoffset;
            mainCamera.GetComponent<CameraScrolling>().levelBounds = bound;
            
            // DoLimit now reads the widened battle bound as its base and reapplies the limit
            // event's own rect, opening any disabled side out to the battle bound. The camera ends
            // up with that result, and the event's levelBounds is overwritten.
            lastCamera.DoLimit();
            
            // Lock type 1 makes EndBattle call ResetToLevelAttributes instead of restoring saved
            // bounds.
            lockType = 1;
        } else { // combination + non lockscreen
            CameraLimitEvent lastCamera = mainCamera.GetComponent<CameraScrolling>().currentLimit;
            levelBounds = lastCamera.levelBounds;
            
            Rect bound = bounds;
            bound.x -= widthoffset / 2;
            bound.width += widthoffset;
            mainCamera.GetComponent<CameraScrolling>().levelBounds = bound;
            
            // Here the camera keeps the battle bound until EndBattle restores levelBounds and
            // reapplies the limit event.
            lockType = 2;
        }
        
        // Remove pass created boundaries
        foreach(Transform child in GetComponentsInChildren<Transform>()) {
            if(child.gameObject.name == "Created Boundaries") {
                Destroy(child.gameObject);
            }
        }
        
        // Walls follow bounds, not the widened camera bound.
        CreateWall();
        
        // Nothing shown here sets battleStart back to false.
        battleStart = true;
    }
    
    public void EndBattle() {
        if(lockType == 0) {
            mainCamera.GetComponent<CameraScrolling>().levelBounds = levelBounds;
        } else if(lockType == 1) {
            mainCamera.GetComponent<CameraScrolling>().ResetToLevelAttributes();
        } else if(lockType == 2) {
            // The saved bounds become the base, then DoLimit recomputes the limit event's rect
            // from them.
            mainCamera.GetComponent<CameraScrolling>().levelBounds = levelBounds;
            
            CameraLimitEvent lastCamera = mainCamera.GetComponent<CameraScrolling>().currentLimit;
            lastCamera.DoLimit();
        }
    }
    
    /// <summary>
    /// Builds a "Created Boundaries" parent under this object with four wall children on layer 8,
    /// tagged LevelAttributes, placed just outside bounds. Example: thickness 200 gives walls 20
    /// thick; with bounds x 0 y 0 w 100 h 50 and fallOutBuffer 15, the left wall spans y -35 to 70
    /// and the bottom wall spans y -35 to -15. This leaves a 15 unit gap below bounds.
    /// </summary>
    public void CreateWall() {
        // left
        float halfThick = colliderThickness / 10;
        GameObject allWalls = new GameObject("Created Boundaries");
        allWalls.transform.parent = transform;
        GameObject left = new GameObject("Left Boundary");
        left.layer = 8;
        left.tag = "LevelAttributes";
        left.transform.parent = allWalls.transform;
        BoxCollider leftCollider = left.AddComponent<BoxCollider>();
        leftCollider.size = new Vector3(halfThick, bounds.height + halfThick * 2 + fallOutBuffer, colliderThickness);
        // Side walls are lengthened downward by fallOutBuffer so they reach the lowered bottom
        // wall; center z 100 with the default depth 200 spans z 0 to 200.
        leftCollider.center = new Vector3(bounds.xMin - halfThick * 0.5f, bounds.y + bounds.height * 0.5f - fallOutBuffer * 0.5f, 100);
        
        // right
        GameObject right = new GameObject("Right Boundary");
        right.layer = 8;
        right.tag = "LevelAttributes";
        right.transform.parent = allWalls.transform;
        BoxCollider rightCollider = right.AddComponent<BoxCollider>();
        rightCollider.size = new Vector3(halfThick, bounds.height + halfThick * 2 + fallOutBuffer, colliderThickness);
        rightCollider.center = new Vector3(bounds.xMax + halfThick * 0.5f, bounds.y + bounds.height * 0.5f - fallOutBuffer * 0.5f, 100);
        
        // top
        GameObject top = new GameObject("Top Boundary");
        top.layer = 8;
        top.tag = "LevelAttributes";
        top.transform.parent = allWalls.transform;
        BoxCollider topCollider = top.AddComponent<BoxCollider>();
        topCollider.size = new Vector3(bounds.width + halfThick * 2, halfThick, colliderThickness);
        // Width includes both wall thicknesses so the top wall covers the corners above the side
        // walls.
        topCollider.center = new Vector3(bounds.x + bounds.width * 0.5f, bounds.yMax + halfThick * 0.5f, 100);
        
        // bottom
        GameObject bottom = new GameObject("Bottom Boundary (Including Fallout Buffer)");
        bottom.layer = 8;
        bottom.tag = "LevelAttributes";
        bottom.transform.parent = allWalls.transform;
        BoxCollider bottomCollider = bottom.AddComponent<BoxCollider>();
        bottomCollider.size = new Vector3(bounds.width + halfThick * 2, halfThick, colliderThickness);
        // Sits fallOutBuffer below bounds, so an object can drop that far past the battle area
        // before it is stopped.
        bottomCollider.center = new Vector3(bounds.x + bounds.width * 0.5f, bounds.yMin - halfThick * 0.5f - fallOutBuffer, 100);
        
    }
    
    #endregion
    
}
