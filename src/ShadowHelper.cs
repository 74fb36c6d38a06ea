using UnityEngine;

/// <summary>
/// Holds a reference to a parent object, assigned from code at runtime.
/// </summary>
public class ShadowHelper : MonoBehaviour {

    [System.NonSerialized]
    public GameObject parent;

	// Use this for initialization
	void Awake () {
	
	}

    void Start()
    {
    }
	// Update is called once per frame
	void Update () {
	
	}

}
