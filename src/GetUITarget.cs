/*
 * PlayMaker action that stores UICamera.selectedObject in a variable on entry. When everyFrame is
 * set, it refreshes that value every frame instead of finishing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class GetUITarget : FsmStateAction {

    public bool everyFrame;

    public FsmGameObject storeValue;

	public override void OnEnter ()
	{
        DoAction();

        if (!everyFrame)
        {
            Finish();
        }
	}

    public override void OnUpdate()
    {
        DoAction();
    }

    private void DoAction()
    {
        storeValue.Value = UICamera.selectedObject;
    }
}
