/*
 * PlayMaker action that posts eventType through EventManager with the resolved sender object. It
 * posts once on entry, then again every frame while everyFrame is set.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
[Tooltip ("Post a Event")]
public class PostEvent : FsmStateAction {

    public EventDefine eventType;
    public FsmOwnerDefault sender;

    [Tooltip("Repeat every frame. Rarely needed.")]
    public bool everyFrame;
    private GameObject go;

    public override void OnEnter ()
	{
        // The sender is resolved only on entry; OnUpdate reuses it.
        go = Fsm.GetOwnerDefaultTarget(sender);

        EventManager.Instance.PostEvent(eventType, go);

        if (!everyFrame) {			
            Finish();
		} 
	}   
	
	public override void OnUpdate()
    {
        EventManager.Instance.PostEvent(eventType, go);
    }
}
