/*
 * Static helpers for enemy AI: planar offsets, distance and angle between two GameObjects, a
 * parabola coefficient from its vertex, component-wise vector multiply, and random draws that
 * reseed Unity's global generator from a shared counter each time.
 */
using UnityEngine;

public class AIUtil {
	/// <summary>
	/// Shared counter, seeded once from frame count and elapsed times; each random call reseeds
	/// with it and then increments it, so consecutive calls use different seeds.
	/// </summary>
	static int seed;
	bool seedinit;
	static AIUtil()
	{
		seed = Time.frameCount + (int)(Time.realtimeSinceStartup * Time.timeSinceLevelLoad);
	}

	/// <summary>
	/// Returns X by targe1 - target2
	/// </summary>
	public static float CalX(GameObject target1, GameObject target2)
	{
		if (target1 == null || target2 == null) {
			return -1f;
		}
		return target1.transform.position.x - target2.transform.position.x;
	}
	/// <summary>
	/// Returns Y by targe1 - target2
	/// </summary>
	public static float CalY(GameObject target1, GameObject target2)
	{
		if (target1 == null || target2 == null) {
			return -1f;
		}
		return target1.transform.position.y - target2.transform.position.y;
	}
	/// <summary>
	/// Cals the distance between two GameObject.
	/// </summary>
	/// <returns>The distance.</returns>
	/// <param name="target1">Target1.</param>
	/// <param name="target2">Target2.</param>
	public static float CalDistance(GameObject target1, GameObject target2)
	{
		if (target1 == null || target2 == null) {
			return -1f;
		}
		// Planar distance from x and y only, so z is ignored; for example (0,0) and (3,4) give 5.
		return Mathf.Sqrt(
				Mathf.Pow(Mathf.Abs(target1.transform.position.x - target2.transform.position.x),2) + 
				Mathf.Pow(Mathf.Abs(target1.transform.position.y - target2.transform.position.y),2));
	}
	/// <summary>
	/// Calculates the angle between two GameObject.direction is Self - target
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="self">Self.</param>
	/// <param name="target">Target.</param>
	public static float CalAngle(GameObject self, GameObject target)
	{
		if (self == null || target == null) {
			return -1;
		}
		// Arctangent of dy/dx converted to degrees, so the result lies between -90 and 90 and
		// mirrored positions match: self (2,2) with target (0,0) or (4,4) both give 45.
		return (Mathf.Atan((self.transform.position.y - target.transform.position.y)/(self.transform.position.x - target.transform.position.x))/Mathf.PI)*180;
	}

	public static float CalCurveFunctionA(Vector3 startPoint, Vector3 vertex)
	{
		float a = -1;
		if (startPoint == Vector3.zero || startPoint == Vector3.zero || vertex == Vector3.zero) {
			Debug.LogError("there is a Vector for CurveFunction is Zero");
		}
		// Coefficient a of y = a(x - vertex.x)^2 + vertex.y passing through startPoint; start
		// (2,5) with vertex (0,1) gives 4/4 = 1.
		a = (startPoint.y - vertex.y)/((startPoint.x -vertex.x)*(startPoint.x-vertex.x));
		return a;
	}
		
	public static int GetRandomInt(int low ,int up)
	{
		
		Random.seed = seed++;
		// The int overload of Range excludes its maximum, so up + 1 makes up reachable: (1,3)
		// yields 1, 2 or 3.
		return Random.Range(low, up + 1);
	}

	public static float GetRandomFloat( float low ,float up)
	{
		Random.seed = seed++;
		return Random.Range(low*1000, up*1000+1)/1000;
	}
		
	public static Vector3 multiVector3(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	}
}
