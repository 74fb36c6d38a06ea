/*
 * Computes steering vectors for the object it sits on from its own position and given targets or
 * neighbours, without moving anything itself. Seek and flee return raw offsets, minus a current
 * velocity in the two-argument forms; separation, alignment, cohesion and flocking combine
 * neighbours; wander integrates a random force kept in fields across calls; TruncateLength caps a
 * vector's length.
 */
using UnityEngine;

public class SteeringBehaviour : MonoBehaviour {
float timer;
public Vector3 wanderDirection = Vector3.zero;
public Vector3 wanderForce = Vector3.zero;
public float forceMutiplier = 15;
public Vector3 wanderVelocity = Vector3.zero;
public float wanderTime = 1.0f;
public float seperationDistance = 5.0f;
public float seperationWeight=0;
public float alignmentWeight=0;
public float cohesionWeight=0;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	public Vector3 steerForSeek(Vector3 target)
	{
		Vector3 desiredVelocity = target - gameObject.transform.position;
		return desiredVelocity;
	}
	public Vector3 steerForSeek(Vector3 target,Vector3 velocity)
	{
		Vector3 desiredVelocity = target - gameObject.transform.position;
		return desiredVelocity-velocity;
	}
	public Vector3 steerForFlee(Vector3 target)
	{
		Vector3 desiredVelocity = gameObject.transform.position-target;
		return desiredVelocity;
	}
	public Vector3 steerForFlee(Vector3 target,Vector3 velocity)
	{
		Vector3 desiredVelocity = gameObject.transform.position-target;
		return desiredVelocity-velocity;
	}
	public Vector3 steerForSeparation(string tag)
	{
		GameObject[] objs=GameObject.FindGameObjectsWithTag(tag);
		Vector3 seperationForce= Vector3.zero;
		foreach(GameObject obj in objs)
		{
			if(obj!=gameObject)
			{
				// A neighbour 2 units away adds a vector of length 1/4, and one 4 units away adds
				// 1/16.
				Vector3 targetDirection=gameObject.transform.position-obj.transform.position;
				//direction/distance square根据距离调整合力大小且此合力方向为指向逃开目标;
				seperationForce+=targetDirection.normalized/targetDirection.sqrMagnitude;
			}
			
		}
		return seperationForce;
		
		
	}
	public Vector3 steerForSeparation(GameObject[] objs,float space)
	{
		Vector3 seperationForce= Vector3.zero;
		foreach(GameObject obj in objs)
		{
			if(obj!=gameObject)
			{
				Vector3 targetDirection=gameObject.transform.position-obj.transform.position;
				//direction/distance square根据距离调整合力大小且此合力方向为指向逃开目标;
				seperationForce+=targetDirection.normalized/targetDirection.sqrMagnitude;
			}
			
		}
		return seperationForce;

	}
	/// <summary>
	/// Sums the Forward vector of every object's EnemyScrollingController without averaging, so
	/// each object must carry that component.
	/// </summary>
	public Vector3 steerForAlignment(GameObject[] objs)
	{
		Vector3 forcedirection=Vector3.zero;
		int count=0;
		foreach(GameObject obj in objs)
		{
			forcedirection+=obj.GetComponent<EnemyScrollingController>().Forward();
			count++;
		}
		return forcedirection;
	}
	
	/// <summary>
	/// Returns a unit vector from this object toward the mean position of the objects, or zero for
	/// an empty array; this object counts in the mean if it is in the array.
	/// </summary>
	public Vector3 steerForCohesion(GameObject[] objs)//注意这是2d
	{
		Vector3 mass= Vector3.zero;
		int count=0;
		foreach(GameObject obj in objs)
		{
			mass+=obj.transform.position;
			count++;
		}
		if(count>0)
		{
			mass/=count;
			mass=Vector3.Normalize(mass-gameObject.transform.position);
		}
		
		return mass;
	}
	/// <summary>
	/// Works on x and y only. A neighbour closer than space adds a push away from it, and one
	/// farther adds a pull toward it; each multiplier scales the whole running sum, not just that
	/// neighbour's term. The sum is divided by the neighbour count plus one.
	/// </summary>
	public Vector3 steerForFlock(string tag,float space,Vector3 center)
	{
		GameObject[] objs=GameObject.FindGameObjectsWithTag(tag);
		
		Vector3 seperationForce= Vector3.zero;//分离
		
		Vector3 seek=new Vector3(transform.position.x,transform.position.y);
		
		int count=1;
		foreach(GameObject obj in objs)
		{
			if(obj!=gameObject)
			{
				Vector3 objposition=new Vector3(obj.transform.position.x,obj.transform.position.y);
			float tdis=Vector3.Distance(objposition,seek);
				if(tdis<space)
				{
				//逃跑原理问题
				seperationForce+=seek-objposition;
				// Closer than half of space the sum is doubled as well, 3 times in all; beyond
				// twice space the pull side gives 2.4 times.
				seperationForce*=1.5f;
				if(tdis<0.5f*space)
					seperationForce*=2;
				}
				else
				{
				//追随原理问题
				seperationForce+=objposition-seek;
					seperationForce*=1.2f;
					if(tdis>2*space)
						seperationForce*=2;
				}
				count ++;
				
			}
			
		}
		return seperationForce/count;
	}
	
	public Vector3 steerForFlock(GameObject[] objs,float space,Vector3 center)
	{
		Vector3 seperationForce= Vector3.zero;//分离
		Vector3 seek=new Vector3(transform.position.x,transform.position.y);
		
		int count=1;
		foreach(GameObject obj in objs)
		{
			if(obj!=gameObject)
			{
				Vector3 objposition=new Vector3(obj.transform.position.x,obj.transform.position.y);
				float tdis=Vector3.Distance(objposition,seek);
				if(tdis<space)
				{
					//逃跑原理问题
					seperationForce+=seek-objposition;
					seperationForce*=1.5f;
					if(tdis<0.5f*space)
						seperationForce*=2;
				}
				else
				{
					//追随原理问题
					seperationForce+=objposition-seek;
					seperationForce*=1.2f;
					if(tdis>2*space)
						seperationForce*=2;
				}
				count ++;
				
			}
			
		}
		return seperationForce/count;
	}
	//wander漫游
	public Vector3 steerForWander()
	{
		Vector3 tdirection=new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
		// A new random direction is drawn on every call, but it is only adopted once timer passes
		// wanderTime, so the force stays the same between those changes.
		if (timer > wanderTime)
		{
			timer = 0.0f;
			wanderDirection = tdirection;
			wanderForce = wanderDirection*forceMutiplier;
		}
		timer += Time.deltaTime;
		

		// Apply the wander force (Euler integration).
		wanderVelocity = wanderVelocity + 0.5f * wanderForce * Time.deltaTime;
		
		// wanderVelocity keeps growing while the force holds, since nothing here caps it.
		return wanderVelocity;
	}
	public Vector3 TruncateLength (Vector3 vector, float maxLength) 
	{
		// Squared lengths are compared so the square root is taken only when scaling is needed;
		// (6,8) with maxLength 5 has length 10 and is scaled by 0.5 to (3,4).
		float maxLengthSqrt = maxLength*maxLength;
		float vecLengthSqrt = vector.sqrMagnitude;

		if (vecLengthSqrt <= maxLengthSqrt)
			return vector;
	
		return vector* (maxLength / Mathf.Sqrt(vecLengthSqrt));
		
	}
}
