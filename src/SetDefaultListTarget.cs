/*
 * PlayMaker action that fills an empty target with the ItemList entry at defautItemID. A target
 * that is already set is left alone.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class SetDefaultListTarget : FsmStateAction {

    public FsmGameObject target;
    public FsmGameObject list;

    public FsmInt defautItemID = 0;

	public override void OnEnter ()
	{
        if (target.Value == null)
        {
            target.Value = list.Value.GetComponent<ItemList>().item[defautItemID.Value];
        }

		Finish();
	}
}
