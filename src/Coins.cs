/*
 * Turns a coin pickup into a UI coin: Start disables the collider, spawns UICoin at the matching
 * UI position carrying the money value, and destroys itself.
 */
using UnityEngine;

public class Coins : MonoBehaviour 
{
	public int money;
	public GameObject UICoin;
	public Camera UICamera;

	void Awake()
	{
		UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
	}
	// Use this for initialization
	void Start () 
	{
		GetComponent<BoxCollider>().enabled = false;
		// The offset from the main camera is scaled by the ratio of the orthographic sizes; z is
		// fixed at 1.
		Vector3 v3 = new Vector3((transform.position.x - Camera.mainCamera.transform.position.x) * (UICamera.orthographicSize / Camera.mainCamera.orthographicSize) + UICamera.transform.position.x,(transform.position.y - Camera.mainCamera.transform.position.y) * (UICamera.orthographicSize / Camera.mainCamera.orthographicSize) + UICamera.transform.position.y ,1);
		GameObject newUICoin = Instantiate(UICoin,v3,new Quaternion()) as GameObject;
		newUICoin.GetComponent<UICoinAnim>().money = money;
		money = 0;
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
