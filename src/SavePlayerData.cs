/*
 * PlayMaker action that asks the target's LockScreenEvent to save its data. If that component is
 * missing, it logs an error and finishes without saving.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.Effects)]
public class SavePlayerData : FsmStateAction {

    [RequiredField]
    public FsmOwnerDefault gameObject;

	public override void OnEnter ()
	{
        GameObject clip = Fsm.GetOwnerDefaultTarget(gameObject);
		LockScreenEvent clipScript = clip.GetComponent<LockScreenEvent>();

        if (clipScript == null)
        {
            LogError("the gameobject should have a LockScreenEvent script");
            Finish();
            return;
        }

        clipScript.SaveData();

        Finish();
	}
}
