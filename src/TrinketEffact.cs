/*
 * Base for item effects: OnEnable fires before Start, so isCreated gates subclasses until Start
 * sets it and calls OnEnable again.
 */
using UnityEngine;


public class TrinketEffact : MonoBehaviour {

	public int		itemID;
	public CurPlayer	player;
	public bool	isCreated;

	public virtual void OnEnable(){
	}
	
	public virtual void Start () {
		isCreated = true;
		OnEnable();
	}

	/// <summary>
	/// Attaches the effect under the hero's trinket holder and records which hero owns it.
	/// </summary>
	public virtual void SetParent(GameObject parent, CurPlayer _player){
		this.transform.parent = parent.transform;
		player = _player;
	}
	
	void Update () {

	}
}
