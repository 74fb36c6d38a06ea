/*
 * PlayMaker action that enables or disables a UIWindow as its state is entered. When disableOnExit
 * is set, it disables the window again as the state exits.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class ActiveUIWindow : FsmStateAction {
    [RequiredField]	
    public UIWindow window;

    [RequiredField]
    [Tooltip("Check to activate, uncheck to deactivate Game Object.")]
    public FsmBool activate;

    [Tooltip("Reset the game objects when exiting this state. Useful if you want an object to be active only while this state is active.\nNote: Only applies to the last Game Object activated/deactivated (won't work if Game Object changes).")]
    public bool disableOnExit;

	public override void OnEnter ()
	{
		window.isEnabled = activate.Value;
        Finish();
	}

    public override void OnExit()
    {
        // Exit always writes false, whatever activate held, so a window that was disabled on entry
        // stays disabled.
        if (disableOnExit)
        {
            window.isEnabled = false;
        }
    }
}
