using UnityEngine;

/// <summary>
/// Treats its collider as the enabled flag: clickable when the collider exists and is on.
/// </summary>
public class UIWindowItem : MonoBehaviour {

    public bool isEnabled
    {
        get
        {
            Collider c = collider;
            return (c && c.enabled);
        }
        set
        {
            Collider cl = collider;
            // With no collider the setter does nothing and the getter reports false.
            if (!cl) return;
            if (cl.enabled != value)
            {
                cl.enabled = value;
            }
        }
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
