/*
 * One waypoint in a doubly linked path. getGameObject returns null until Start has run.
 */
using UnityEngine;

public class NavPoint : MonoBehaviour {
    GameObject container;

    public NavPoint preNavPoint;
    public NavPoint nextNavPoint;

	// Use this for initialization
	void Start () {
        this.container = this.gameObject;
    }
	
	public GameObject getGameObject(){
		return container;
	}
}
