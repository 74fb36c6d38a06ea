/*
 * Eases a panel's clip centre toward endPos or back to startPos each frame, leaving clip width and
 * height as they are. MoveTo and MoveBack each switch on one direction and switch off the other. A
 * direction stops itself once both x and y are within 0.1 of its target.
 */
using UnityEngine;

public class UICilppingCenterLerpTo : MonoBehaviour {

    public UIPanel targetPanel;

    public bool start = false;
    public bool back = false;

    public Vector2 startPos;
    public Vector2 endPos;

    public float time;
	
	void Update () {

        if (start)
        {
            // Each frame covers a fraction time*deltaTime of the remaining gap; e.g. time 5 and
            // deltaTime 0.02 closes 10% per frame, giving an easing-out curve.
            targetPanel.clipRange = new Vector4(Mathf.Lerp(targetPanel.clipRange.x, endPos.x, time * Time.deltaTime), Mathf.Lerp(targetPanel.clipRange.y, endPos.y, time * Time.deltaTime), targetPanel.clipRange.z, targetPanel.clipRange.w);


            // Both axes must be within 0.1 before the move ends, because the lerp only approaches
            // the target.
            if (Mathf.Abs(targetPanel.clipRange.x - endPos.x) < 0.1f )
            {
                if(Mathf.Abs(targetPanel.clipRange.y - endPos.y) < 0.1f){
                    start = false;
                }
            }
         }


        if (back)
        {
            // Same easing as the forward move, aimed back at startPos.
            targetPanel.clipRange = new Vector4(Mathf.Lerp(targetPanel.clipRange.x, startPos.x, time * Time.deltaTime), Mathf.Lerp(targetPanel.clipRange.y, startPos.y, time * Time.deltaTime), targetPanel.clipRange.z, targetPanel.clipRange.w);



            if (Mathf.Abs(targetPanel.clipRange.x - startPos.x) < 0.1f)
            {
                if (Mathf.Abs(targetPanel.clipRange.y - startPos.y) < 0.1f)
                {
                    back = false;
                }
            }
        }
	}

    public void MoveTo(){
        // Clearing the other flag stops the two directions from pulling against each other.
        start = true;
        back = false;
    }

    public void MoveBack(){
        start = false;
        back = true;
    }
}
