/*
 * Keeps a list of UIWindowItem components and treats their colliders as one on/off switch for the
 * window. Init fills the list from child objects, running on Start when autoInit is set. Add and
 * Remove change the list by a GameObject's whole subtree.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWindow : MonoBehaviour {

    public List<UIWindowItem> itemList = new List<UIWindowItem>();



    public bool autoInit =true;

    /// <summary>
    /// True only if every item has an enabled collider; an empty list reads as true.
    /// </summary>
    public bool isEnabled {
        get
        {
            bool enable = true;
            foreach (UIWindowItem go in itemList)
            {
                Collider c = go.collider;
                enable = enable && (c && c.enabled);
            }
            return enable;
        }
        set
        {
            foreach (UIWindowItem go in itemList)
            {
                Collider cl = go.collider;
                // Stops at the first item without a collider, leaving later items unchanged.
                if (!cl) return;
                if (cl.enabled != value)
                {
                    cl.enabled = value;
                }
            }
        }
    }

    public bool Contains(UIWindowItem item){
        return itemList.Contains(item);
    }

    public UIWindowItem GetFirstItem(){
        if(itemList.Count>0){
            return itemList[0];
        }
        return null;
    }

    public void Init(){
        itemList.Clear();
        // Unity's GetComponentsInChildren includes this object and skips inactive children by
        // default.
        itemList =new List<UIWindowItem>( GetComponentsInChildren<UIWindowItem>());
    }

    public void RemoveAll(){
        itemList.Clear();
    }

    public void Remove(GameObject go){
        // Removes every UIWindowItem found under the given object, including the object itself.
        foreach(UIWindowItem window in go.GetComponentsInChildren<UIWindowItem>()){
            itemList.Remove(window);
        }
    }

    public void Add(GameObject go){
        // Duplicates are not checked, so adding the same subtree twice lists its items twice.
        foreach(UIWindowItem window in go.GetComponentsInChildren<UIWindowItem>()){
            itemList.Add(window);
        }
    }

    public void AddItem(UIWindowItem item){
        itemList.Add(item);
    }

	// Use this for initialization
	void Start () {
        if(autoInit){
            Init();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
