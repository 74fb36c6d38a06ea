/*
 * Trigger-based contact sensor for a character. It tracks whether it touches a ground-type tag and
 * which ground object that is, whether that ground is a floor1 that allows jumping down, and
 * whether it touches a wall-type tag.
 */
using UnityEngine;

public class MoveHelper : MonoBehaviour 
{
    public bool isGround;
    public bool isOnWall;
    [System.NonSerialized]
    public int StayGroundNum = 0;
    public GameObject stayGround;
    public GameObject player;
    public bool canJumpDown = false;
    void Awake()
    {
    }

	void Update () 
    {
    
	}

    void OnTriggerEnter(Collider other) 
    {
        // Counts every entering collider whatever its tag, so StayGroundNum is the total overlap
        // count, not only ground.
        StayGroundNum++;
        if (other.tag == "ground" || other.tag == "floor1" || other.tag == "floor2" || other.tag == "ground2" || other.tag == "ground" || other.tag == "ground02")
        {
            if (other.tag == "floor1")
            {
                canJumpDown = true;
            }
            isGround = true;
            stayGround = other.gameObject;
            
        }
        if (other.tag == "wall1" || other.tag == "pole" || other.tag == "wall")
        {
            isOnWall = true;
        }
    }
    /// <summary>
    /// Runs every physics step for each overlap, so flags cleared by one collider's exit are set
    /// again while another ground or wall still overlaps.
    /// </summary>
    void OnTriggerStay(Collider other) 
    {
        if (other.tag == "ground" || other.tag == "floor1" || other.tag == "floor2" || other.tag == "ground2" || other.tag == "ground" || other.tag == "ground02")
        {
            if (other.tag == "floor1")
            {
                canJumpDown = true;
            }
            isGround = true;
            stayGround = other.gameObject;
        }
        if (other.tag == "wall1" || other.tag == "pole" || other.tag == "wall")
        {
            isOnWall = true;
        }
    }
    void OnTriggerExit(Collider other) 
    {
        StayGroundNum--;
        if (other.tag == "ground" || other.tag == "floor1" || other.tag == "floor2" || other.tag == "ground2" || other.tag == "ground" || other.tag == "ground02")
        {
            if (other.tag == "floor1")
            {
                canJumpDown = false;
            }
            // Leaving any ground collider clears isGround and stayGround at once, until an
            // OnTriggerStay from a remaining ground collider restores them.
            isGround = false;
            stayGround = null;
            
        }
        if (other.tag == "wall1" || other.tag == "pole"||other.tag == "wall")
        {
            isOnWall = false;
        }
    }
    
}
