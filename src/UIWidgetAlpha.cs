/*
 * Copies alpha onto widget.alpha every frame, overriding other settings.
 */
using UnityEngine;

public class UIWidgetAlpha : MonoBehaviour {
	
	public UIWidget widget;
	public float alpha = 1f;
	
	void Update () {
		widget.alpha = alpha;
	}
}
