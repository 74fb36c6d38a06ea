/*
 * Each frame mirrors the checkbox state: checked shows the check mark and hides the background,
 * and unchecked does the reverse.
 */
using UnityEngine;

public class CheckBoxHelper : MonoBehaviour {
	
	public GameObject backGround;
	public GameObject checkMakr;
	
	public UICheckbox checkBox;
	
	void Update()
	{
		if(checkBox.isChecked)
		{
			GlobalSystemData.SetActive(checkMakr,true);
			GlobalSystemData.SetActive(backGround,false);
		}
		else
		{
			GlobalSystemData.SetActive(checkMakr,false);
			GlobalSystemData.SetActive(backGround,true);
		}
	}
}
