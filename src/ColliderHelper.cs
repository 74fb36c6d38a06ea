/*
 * Editor helper that keeps a BoxCollider's size and its object's position in step with an editable
 * bounds rect. It can also snap that rect once to an edge or corner of another object's
 * BoxCollider. On each gizmo pass, bounds is first read from the collider when not yet loaded or
 * in dragMode. Outside dragMode, bounds then drives the collider size and object position.
 * Assigning alignTarget triggers a single alignment, after which the field is cleared.
 */
using UnityEngine;

public class ColliderHelper : MonoBehaviour {
    public enum AlignType {
        UpLeft = 0,
        UpRight = 1,
        BottomLeft = 2,
        BottomRight = 3,
        Left = 4,
        Right = 5,
        Up = 6,
        Bottom = 7,
        LeftVertex = 8,
        RightVertex = 9,
    }

    //-----on inspector-----
    public bool dragMode;

    /// <summary>
    /// Outside dragMode this rect is the source of truth; editing it moves and resizes the collider
    /// on the next gizmo pass.
    /// </summary>
    public Rect bounds;
    
    /// <summary>
    /// Target edges come from its position plus or minus half its collider size, ignoring the
    /// collider center and object scale.
    /// </summary>
    public AlignType alignType;
    public GameObject alignTarget;

    public float colliderThickness = 200;
    Color sceneViewDisplayColor = new Color(0f, 0f, 255f, 1f);
    
    //-----on runtime-----
    bool loaded;
    
    BoxCollider selfCollider;

    #region Unity Methods
    
    // Draw the bounds in the editor window.
    void OnDrawGizmos() {
        // The private loaded flag starts false, so the first pass reads bounds from the collider;
        // after that, only dragMode re-reads it.
        if(!loaded || dragMode) {
            selfCollider = GetComponent<BoxCollider>();
            // The collider center is not used, since the object position is kept at the rect's
            // center.
            bounds.x = gameObject.transform.position.x - selfCollider.size.x / 2;
            bounds.y = gameObject.transform.position.y - selfCollider.size.y / 2;
            bounds.width = selfCollider.size.x;
            bounds.height = selfCollider.size.y;
            
            loaded = true;
        }
        
        if(!dragMode) {
            selfCollider = GetComponent<BoxCollider>();
            if(alignTarget != null) {
                BoxCollider target = alignTarget.GetComponent<BoxCollider>();
                switch(alignType) {
                    case AlignType.UpLeft:
                        bounds.x = alignTarget.transform.position.x - target.size.x / 2;
                        // Shifts y so the top edge meets the target's top; e.g. target y 0 size 10
                        // gives top 5, and bounds y 0 height 2 gets y += 5 - 2, so y is 3.
                        bounds.y += alignTarget.transform.position.y + target.size.y / 2 - (bounds.y + bounds.height);
                        break;
                    
                    case AlignType.UpRight:
                        // Puts the right edge of bounds on the target's right edge.
                        bounds.x = alignTarget.transform.position.x + target.size.x / 2 - bounds.width;
                        bounds.y += alignTarget.transform.position.y + target.size.y / 2 - (bounds.y + bounds.height);
                        break;
                    
                    case AlignType.BottomLeft:
                        bounds.x = alignTarget.transform.position.x - target.size.x / 2;
                        // Puts the bottom edge of bounds on the target's bottom edge.
                        bounds.y = alignTarget.transform.position.y - target.size.y / 2;
                        break;
                    
                    case AlignType.BottomRight:
                        bounds.x = alignTarget.transform.position.x + target.size.x / 2 - bounds.width;
                        bounds.y = alignTarget.transform.position.y - target.size.y / 2;
                        break;
                        
                    case AlignType.Up:
                        bounds.y += alignTarget.transform.position.y + target.size.y / 2 - (bounds.y + bounds.height);
                        break;
                    
                    case AlignType.Bottom:
                        bounds.y = alignTarget.transform.position.y - target.size.y / 2;
                        break;
                    
                    case AlignType.Left:
                        bounds.x = alignTarget.transform.position.x - target.size.x / 2;
                        break;
                    
                    case AlignType.Right:
                        bounds.x = alignTarget.transform.position.x + target.size.x / 2 - bounds.width;
                        break;
                        
                    // Applies only when rotated about z. The top-right corner, if the rect is at
                    // least as wide as tall, or else the top-left corner, is rotated and moved
                    // onto the target's top-left corner.
                    case AlignType.LeftVertex:
                        if (gameObject.transform.localRotation.eulerAngles.z != 0) {
                            Vector3 scanOffset = Vector3.zero;
                            if (bounds.width >= bounds.height) {
                                scanOffset = new Vector3(alignTarget.transform.position.x - target.size.x / 2, alignTarget.transform.position.y + target.size.y / 2, 0) - calEuler(new Vector3(bounds.xMax, bounds.yMax, 0));
                            } else {
                                scanOffset = new Vector3(alignTarget.transform.position.x - target.size.x / 2, alignTarget.transform.position.y + target.size.y / 2, 0) - calEuler(new Vector3(bounds.xMin, bounds.yMax, 0));
                            }
                            bounds.x += scanOffset.x;
                            bounds.y += scanOffset.y;
                        }
                        break;

                    // Mirror of LeftVertex: the rotated top-left corner (wide) or top-right corner
                    // (tall) is moved onto the target's top-right corner.
                    case AlignType.RightVertex:
                        if (gameObject.transform.localRotation.eulerAngles.z != 0) {
                            Vector3 scanOffset = Vector3.zero;
                            if (bounds.width >= bounds.height) {
                                scanOffset = new Vector3(alignTarget.transform.position.x + target.size.x / 2, alignTarget.transform.position.y + target.size.y / 2, 0) - calEuler(new Vector3(bounds.xMin, bounds.yMax, 0));
                            } else {
                                scanOffset = new Vector3(alignTarget.transform.position.x + target.size.x / 2, alignTarget.transform.position.y + target.size.y / 2, 0) - calEuler(new Vector3(bounds.xMax, bounds.yMax, 0));
                            }
                            bounds.x += scanOffset.x;
                            bounds.y += scanOffset.y;
                        }
                        break;
                }
                // Clearing the target makes the snap one-shot; later edits are not re-aligned.
                alignTarget = null;
            }
            selfCollider.size = new Vector3(bounds.width, bounds.height, colliderThickness);
            // The two-argument Vector3 sets z to 0, so the object's z position is reset on every
            // pass outside dragMode.
            gameObject.transform.position = new Vector3(bounds.x + bounds.width / 2, bounds.y + bounds.height / 2);
        }
        
        // Draw the lines
        Gizmos.color = sceneViewDisplayColor;
        
        // Corner names put tl at yMin, but all four edges are still drawn, so the outline is the
        // same.
        Vector3 tl = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 bl = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 tr = new Vector3(bounds.xMax, bounds.yMin, 0);
        Vector3 br = new Vector3(bounds.xMax, bounds.yMax, 0);
        if(gameObject.transform.localRotation.eulerAngles.z != 0) {
            tl = calEuler(tl);
            bl = calEuler(bl);
            tr = calEuler(tr);
            br = calEuler(br);
        }
        
        Gizmos.DrawLine(tl, bl);
        Gizmos.DrawLine(bl, br);
        Gizmos.DrawLine(br, tr);
        Gizmos.DrawLine(tr, tl);
    }

    #endregion

    #region Functions

    public Vector3 calEuler(Vector3 point) {
        Vector3 local = point - gameObject.transform.position;
        local = Quaternion.Euler(0, 0, gameObject.transform.localRotation.eulerAngles.z) * local;

        return local + gameObject.transform.position;
    }

    #endregion
}
