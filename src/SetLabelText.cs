/*
 * PlayMaker action that writes pText into the UILabel on go and finishes. ErrorCheck reports a
 * missing object or label to the editor.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory(ActionCategory.GUI)]
public class SetLabelText : FsmStateAction {
	public GameObject go;
	
	public FsmString pText = string.Empty;
	
	public override void OnEnter()
	{
		go.GetComponent<UILabel>().text = pText.Value;
		Finish();
	}
	
	public override string ErrorCheck ()
	{
		// Fail if no dst set
		
		string error = null;
		
		if (go == null)
		{
			error = "null gameobject";
			return error;
		}
		if (go.GetComponent<UILabel>() == null)
		{
			error = "gameobject should have UILabel component";
			return error;
		}
		// Null here means no error was found.
		return error;
	}
}
