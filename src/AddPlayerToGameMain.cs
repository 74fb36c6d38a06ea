using UnityEngine;

/// <summary>
/// Registers this GameObject as GameMain's player.
/// </summary>
public class AddPlayerToGameMain : MonoBehaviour {

	public AddPlayerToGameMain () {

	}
	/// <summary>
	/// Awake runs before any Start, so other objects can read the player in their own Start.
	/// </summary>
	void Awake(){
		GameMain.Instance.player = this.gameObject;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
