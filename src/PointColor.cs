/*
 * Draws an editor-only sphere of radius 0.3 at this object's position, colored by the chosen
 * category, to mark points in the scene view.
 */
using UnityEngine;

public class PointColor : MonoBehaviour {

	
	public enum cColor
	{
		blue_ground,
		magenta_event,
		yellow_lock,
		black
	}

	public cColor ccolor = cColor.black;

	void OnDrawGizmos()
	{
		if(ccolor == cColor.blue_ground)
		{
			Gizmos.color = Color.blue;
		}
		else if(ccolor == cColor.yellow_lock)
		{
			// yellow_lock uses this custom RGB mix instead of Color.yellow.
			Gizmos.color = new Color(0.7f, 0.4f, 0.2f);
		}
		else if(ccolor == cColor.black)
		{
			Gizmos.color = Color.black;
		}
		else if(ccolor == cColor.magenta_event)
		{
			Gizmos.color = Color.magenta;
		}
		Gizmos.DrawSphere(gameObject.transform.position,0.3f);
	}
}
