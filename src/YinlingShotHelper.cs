using UnityEngine;
using System.Globalization;

public class YinlingShotHelper : MonoBehaviour
{

	public GameObject arrowGroupObject;

	private YinlingArrowGroup arrowGroup;

	private float offsetX;
	private float offsetY;

	void Awake()
	{
	}

	void Start ()
	{
		arrowGroup = arrowGroupObject.GetComponent<YinlingArrowGroup>();
	}

	void Update ()
	{
	}



	public void FlurryShot(EasyMotion2D.SpriteAnimationEvent par)
	{
		// The event string holds two comma-separated numbers, the x and y offset, parsed with the
		// invariant culture.
		string[] filed = par.stringParameter.Split(new char[]{','});
		offsetX = float.Parse(filed[0], CultureInfo.InvariantCulture);
		offsetY = float.Parse(filed[1], CultureInfo.InvariantCulture);

		//delay 0
		//0,-30,
		arrowGroup.StartShotArrow(3, 0, -30, offsetX, offsetY, 0);

	}


}
