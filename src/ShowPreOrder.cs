using UnityEngine;

public class ShowPreOrder : MonoBehaviour
{
	public PlayMakerFSM fsm;
	public GameObject obj;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update () 
	{
		// Set every frame, so obj shows only while the FSM is in "State 1".
		if (fsm.ActiveStateName == "State 1")
		{
			obj.SetActive(true);
		}
		else
		{
			obj.SetActive(false);
		}

	}
}
