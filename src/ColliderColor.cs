/*
 * Draws the outline of this object's BoxCollider in the scene view, in a color chosen in the
 * inspector. The rectangle is rebuilt from the collider's center and size on every gizmo pass. It
 * is rotated about the object's position by the object's local z angle, and the component does
 * nothing at runtime.
 */
using UnityEngine;

public class ColliderColor : MonoBehaviour {    
    public enum cColor {
        blue_ground = 0,
        magenta_event = 1,
        yellow_lock = 2,
        black = 3,
    }

    //-----on inspector-----
    public cColor ccolor = cColor.black;
    
    //-----on runtime-----
    Rect bounds;
    BoxCollider selfCollider;
    
    #region Unity Methods

    // Draw the bounds in the editor window.
    void OnDrawGizmos() {
        selfCollider = GetComponent<BoxCollider>();
        // Center and size are used as world units, so object scale is ignored; e.g. position x 10,
        // center x 2 and size x 4 give a left edge at 10.
        bounds.x = gameObject.transform.position.x + selfCollider.center.x - selfCollider.size.x / 2;
        bounds.y = gameObject.transform.position.y + selfCollider.center.y - selfCollider.size.y / 2;
        bounds.width = selfCollider.size.x;
        bounds.height = selfCollider.size.y;

        if(ccolor == cColor.blue_ground) {
            Gizmos.color = Color.blue;
        } else if(ccolor == cColor.yellow_lock) {
            Gizmos.color = new Color(0.7f, 0.4f, 0.2f);
        } else if(ccolor == cColor.black) {
            Gizmos.color = Color.black;
        } else if(ccolor == cColor.magenta_event) {
            Gizmos.color = Color.magenta;
        }

        Vector3 tl = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 bl = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 tr = new Vector3(bounds.xMax, bounds.yMax, 0);
        Vector3 br = new Vector3(bounds.xMax, bounds.yMin, 0);

        if (gameObject.transform.localRotation.eulerAngles.z != 0) {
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
        // Rotates only about z, using the local angle, so any parent rotation is not included.
        local = Quaternion.Euler(0, 0, gameObject.transform.localRotation.eulerAngles.z) * local;

        return local + gameObject.transform.position;
    }

    #endregion
}
