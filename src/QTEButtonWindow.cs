/*
 * Holds references to quick-time button visuals. QTEButtonWindow hides its single, double, strike
 * and hold button objects, with their children, when it starts; its Update does nothing.
 */
using UnityEngine;

public class QTEButton : MonoBehaviour {
	public GameObject buttonOnePic;
	public GameObject buttonOneText;
	public GameObject buttonTwoPic;
	public GameObject buttonTwoText;
}

public class QTEButtonWindow : MonoBehaviour
{

	public GameObject singleButton;
	public GameObject doubleButton;
	
	public GameObject strikeButton;
	
	public GameObject holdButton;
	
	void Start() {
		GlobalSystemData.SetActiveRecursively(singleButton, false);
		GlobalSystemData.SetActiveRecursively(doubleButton, false);
		GlobalSystemData.SetActiveRecursively(strikeButton, false);
		GlobalSystemData.SetActiveRecursively(holdButton, false);
	}
	
	void Update() {
	}
	
}
