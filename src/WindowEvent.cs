/*
 * Slides two black bars. During GameEvent with showEventWindow set, they ease toward y 0; in any
 * other game state they ease back to +80 and -80.
 */
using UnityEngine;

public class WindowEvent : MonoBehaviour 
{
	public bool showEventWindow = false;
	private PlayMakerFSM logicFSM;
	
	public GameObject blackUp;
	public GameObject blackDown;
	
	void Awake()
	{
		logicFSM = GetComponent<PlayMakerFSM>();
	}
	
	void Update()
	{
		
		if(showEventWindow == true && GameMain.Instance.gameState == GameState.GameEvent)
		{
			// Lerp with Time.deltaTime*2 closes that fraction of the remaining gap each frame,
			// about 3% at 60 fps, so the bars slow near the target. During GameEvent with
			// showEventWindow false, neither branch runs and the bars stay put.
			blackUp.transform.localPosition = Vector3.Lerp(blackUp.transform.localPosition, new Vector3(0f, 0f, blackUp.transform.localPosition.z), Time.deltaTime*2.0f);
			blackDown.transform.localPosition = Vector3.Lerp(blackDown.transform.localPosition, new Vector3(0f, 0f, blackDown.transform.localPosition.z), Time.deltaTime*2.0f);
		}
		
		if(GameMain.Instance.gameState != GameState.GameEvent)
		{
			blackUp.transform.localPosition = Vector3.Lerp(blackUp.transform.localPosition, new Vector3(0f, +80f, blackUp.transform.localPosition.z), Time.deltaTime*2.0f);
			blackDown.transform.localPosition = Vector3.Lerp(blackDown.transform.localPosition, new Vector3(0f, -80f, blackDown.transform.localPosition.z), Time.deltaTime*2.0f);
		}
	}	
}
