/*
 * Records ground and zone state for an enemy from a child object. Each frame it reads isGrounded
 * from the parent's CharacterController and, while grounded, the object the parent's
 * EnemyController last hit. Triggers track whether the child is inside LevelAttributes and floor1
 * zones.
 */
using UnityEngine;

public class EnemyMoveStateHelper : MonoBehaviour {
	
	public PlayMakerFSM logicFSM;
	
	[System.NonSerialized]
	public bool isGround;
	[System.NonSerialized]
	public GameObject stayGround;
	[System.NonSerialized]
	public bool stayInLevelAttributes;
	[System.NonSerialized]
	public bool stayInFloor;

	// Use this for initialization
	void Awake () {
		isGround = false;
		stayInLevelAttributes = false;
		stayInFloor = false;
	}
	
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		isGround = transform.parent.gameObject.GetComponent<CharacterController>().isGrounded;
		if(isGround)
		{
			// While airborne, stayGround keeps the hit object from the last grounded frame.
			stayGround = transform.parent.gameObject.GetComponent<EnemyController>().ControllerHitObject;
		}
	}
	
	void OnEnable()
	{
		isGround = false;
		stayInLevelAttributes = false;
		stayInFloor = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!stayInLevelAttributes) if(other.tag == "LevelAttributes")
		{
			stayInLevelAttributes = true;
		}
		// Only floor1 sets stayInFloor; floor2 and ground triggers are ignored here.
		if(!stayInFloor) if(other.tag == "floor1")
		{
			stayInFloor = true;
		}
	}
	
	void OnTriggerStay(Collider other)
	{
	}
	
	void OnTriggerExit(Collider other)
	{
		if(stayInLevelAttributes) if(other.tag == "LevelAttributes")
		{
			stayInLevelAttributes = false;
		}
		if(stayInFloor) if(other.tag == "floor1")
		{
			stayInFloor = false;
		}
	}
}
