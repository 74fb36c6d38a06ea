/*
 * Moves eleven background layers each frame, in play and edit mode, at speeds scaled by layer
 * index to give a parallax effect relative to the main camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BackGroundManager : MonoBehaviour
{
	public GameObject[] BackGroundLayer;
	GameObject MainCamera;
	GameObject Player; 
	int MaxLayer = 11;
	// Use this for initialization
	void Start () {
		MainCamera = Camera.mainCamera.gameObject;
	}
	void Awake()
	{

	}
	
	// Update is called once per frame
	void Update () {

		// BackGroundLayer needs at least MaxLayer entries, because the loop indexes it without
		// checking its Length.
		for(int i = 0; i < MaxLayer; i++)
		{
			if( null != BackGroundLayer[i] && null != MainCamera)
			{
				// Layer 5 stays at 0; layer 10 gets x = camX * 0.25 and y = (camY - orthoSize) *
				// 0.75; layers below 5 move the opposite way. Z is kept.
				Vector3 newPosition = new Vector3(MainCamera.transform.position.x * ((i-5) * 0.05f),
				                                  (MainCamera.transform.position.y - MainCamera.camera.orthographicSize) * ((i-5) * 0.15f),
				                                  BackGroundLayer[i].transform.position.z);

				BackGroundLayer[i].transform.position = newPosition;
			}


		}
	
	}


}
