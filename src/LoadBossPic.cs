/*
 * PlayMaker action that instantiates a prefab under a parent and stores the new object for later
 * states. The copy is left inactive on layer 5, with its UISprite set to pixel-perfect size.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
public class LoadBossPic : FsmStateAction {

	[RequiredField]
	[Tooltip("GameObject to create. Usually a Prefab.")]
	public FsmGameObject gameObject;
	
	[Tooltip("Father Object")]
	public FsmGameObject parent;
	[Tooltip("Father Object")]
	public FsmGameObject storeObject;
	
	public override void Reset()
	{
		gameObject = null;
		storeObject = null;
		parent = null;
	}
	
	public override void OnEnter()
	{	
		GameObject go = gameObject.Value;
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(go, Vector3.zero, Quaternion.identity);
		obj.transform.parent = parent.Value.transform;
		// The position is written after parenting, so it sets the world origin, not the parent's
		// origin.
		obj.transform.position = Vector3.zero;
		GlobalSystemData.SetActive (obj, false);
		obj.layer = 5;
		obj.GetComponent<UISprite>().MakePixelPerfect();
		
		storeObject.Value = obj;
		Finish();
	}	
}
