using UnityEngine;

/// <summary>
/// No behaviour; usable as a marker component.
/// </summary>
public class CameraCenter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
