/*
 * Sends Show to this object's state machine whenever a Saving event fires, listening from Start
 * until the object is destroyed.
 */
using UnityEngine;

public class SavingWindow : MonoBehaviour {
	
	void Start () {
		EventManager.Instance.RegisterEvent(EventDefine.Saving, new EventManager.EventHandler(ShowSaving));
	}
	
	
	public void ShowSaving(EventDefine eventName, System.Object sender, System.EventArgs arg)
	  {
		// Show the saving icon
		this.gameObject.GetComponent<PlayMakerFSM>().SendEvent("Show");
	  }

	void OnDestroy() 
	{
		EventManager.Instance.UnregisterEvent(EventDefine.Saving, new EventManager.EventHandler(ShowSaving));
	}
}
