using UnityEngine;

public class OpenLink : MonoBehaviour {
    public string link;
	// Use this for initialization
	void Start () {
	
	}
    /// <summary>
    /// For a UI event; opens link exactly as set in the inspector.
    /// </summary>
    public void OpenSetLink()
    {
        Application.OpenURL(link);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
