using UnityEngine;

public class CameraScrolling : MonoBehaviour
{
	//should be null if there is none
	public Transform target;
	
	//how much the camera shakes when boing?
	public float cameraShake;
	public bool startCameraShake;
	
	//level attributes
	private LevelAttributes levelAttributes;
	[System.NonSerialized]
	public Rect levelBounds;

	[System.NonSerialized]
	public Rect levelAttributesBounds;

	[System.NonSerialized]
	public CameraLimitEvent currentLimit;
	
	public bool targetLock;

	//position offset
	public Vector3 offset;
	
	//remember the original physics settings of the target
	private RigidbodyInterpolation savedInterpolationSetting;
	
	//how quickly the camera moves to his intended position. Higher values means a snappier response
	public float springiness = 4f;
	
	void Awake()
	{
		//get a local reference to LevelAttributes
		levelAttributes = LevelAttributes.GetInstance();
		
		//set the camera scroll bounds based on the level information from LevelAttributes
		levelBounds = levelAttributes.bounds;

		//override level attributes for intro
		levelBounds.x -= levelAttributes.widthoffset / 2.0f;
		// Widens the bounds by widthoffset while keeping them centred on the level.
		levelBounds.width += levelAttributes.widthoffset;

		levelAttributesBounds = levelBounds;
	}
	
	public void ResetToLevelAttributes()
	{
		//set the camera scroll bounds based on the level information from LevelAttributes
		levelBounds = levelAttributesBounds;
	}
	
	public void SetTarget(Transform newTarget, bool snap)
	{
		// The old target gets back the interpolation mode it had before it became the target.
		if (target)
		{
			//fix the physics issue with the old target
			Rigidbody targetRigidbody = target.GetComponent<Rigidbody>();
			
			if (targetRigidbody)
			{
				targetRigidbody.interpolation = savedInterpolationSetting;
			}
		}
		
		//set the target
		target = newTarget;

		if (target)
		{
			//enable target's Rigidbody interpolation
			//to avoid issues with jittering sprites
			Rigidbody targetRigidbody = target.GetComponent<Rigidbody>();
			
			if (targetRigidbody)
			{
				savedInterpolationSetting = targetRigidbody.interpolation;
				// The replaced setting is saved only when the new target has a Rigidbody,
				// otherwise the earlier saved value is restored later.
				targetRigidbody.interpolation = RigidbodyInterpolation.Interpolate;
			}
		}
		
		if (snap)
		{
			//teleport to the new target
			transform.position = GetGoalPosition();
		}
	}
	
	private void SetTarget(Transform newTarget)
	{
		SetTarget(newTarget, false);
	}

	public Transform GetTarget()
	{
		return target;
	}
	
	void LateUpdate()
	{
		Vector3 goalPosition = GetGoalPosition();
		
		if (startCameraShake)
		{
			// Bumping the seed gives a different random sign per axis each frame; shake is added
			// on top of the lerp so it decays as the spring pulls back.
			Random.seed++;
			
			Vector3 shake = Vector3.zero;
			float a  = Random.Range(0, 1.0f);
			
			if(a < 0.5f)
			{
				shake.x = cameraShake;
			}
			else
			{
				shake.x = -cameraShake;
			}
			
			Random.seed++;
			a  = Random.Range(0, 1.0f);
			
			if(a < 0.5f)
			{
				shake.y = cameraShake;
			}
			else
			{
				shake.y = -cameraShake;
			}
			
			transform.position += shake;
		}
		//don't move at all along the z axis
		goalPosition.z = 0;
		
		goalPosition += offset;
		//do the actual movement as interpolation over the span of several frames (prevents jerky movements)


		if (Time.timeScale != 0)
		{
			// Moves a fraction deltaTime times springiness of the gap each frame, so springiness 4
			// at 60 fps closes about 6.7 percent.
			transform.position = Vector3.Lerp(transform.position,
			                                  goalPosition,
			                                  Time.deltaTime*springiness);

		}

	
	}
	
	//calculate the position of the camera based on target position and level bounds
	private Vector3 GetGoalPosition()
	{
		if (!target)
		{
			//no target; don't move camera
			return transform.position;
		}

		//variables used for calculation of goal position
		float targetHeightOffset = 0f;
		float targetVelocityLookAhead = 0f;
		Vector2 targetMaxLookAhead = new Vector2(0f, 0f);

		//check if target has specific attributes that should change camera position
		CameraTargetAttributes targetAttributes = target.GetComponent<CameraTargetAttributes>();

		if (targetAttributes)
		{
			targetHeightOffset = targetAttributes.heightOffset;
			targetVelocityLookAhead = targetAttributes.velocityLookAhead;
			targetMaxLookAhead = targetAttributes.maxLookAhead;
		}
		else
		{
			//no attributes assigned; this is not a huge deal, just don't do anything to camera position
		}

		//initialize camera position vairable to current target position
		Vector3 currentTargetPosition = target.position + new Vector3(0f, 
		                                                              targetHeightOffset, 
		                                                              0f);
		
		//initialize target velocity to 0
		Vector3 targetVelocity = Vector3.zero;
		//try to get target velocity assuming target uses physics engine
		Rigidbody targetRigidbody = target.GetComponent<Rigidbody>();

		//move camera slightly in the direction target is moving
		if (targetRigidbody)
		{
			targetVelocity = targetRigidbody.velocity;
		}

		//try to get target velocity assuming target uses platformer controller
		PlatformerController platformerController = target.GetComponent<PlatformerController>();
		
		if (platformerController)
		{
			// A PlatformerController velocity overrides the Rigidbody one when both exist.
			targetVelocity = platformerController.GetVelocity();
		}

		//determine final velocity factor
		Vector3 velocityLookAheadFactor = targetVelocity * targetVelocityLookAhead;

		//not the most eloquent way to clamp a vector...
		//keep the camera from looking too far ahead
		velocityLookAheadFactor.x = Mathf.Clamp(velocityLookAheadFactor.x, 
		                                        -targetMaxLookAhead.x, 
		                                        targetMaxLookAhead.x);
		velocityLookAheadFactor.y = Mathf.Clamp(velocityLookAheadFactor.y, 
		                                        -targetMaxLookAhead.y, 
		                                        targetMaxLookAhead.y);
		// Look-ahead is limited per axis; with velocityLookAhead 0.15 and max 3, speeds above 20
		// no longer push further.
		velocityLookAheadFactor.z = 0;

		//apply velocity look ahead
		currentTargetPosition += velocityLookAheadFactor;
		
		//make sure the edges of the camera viewport never extend past the edges of the level bounds		
		Vector3 maxLevelBoundsAdjustment = Vector3.zero;

		//store the current position just in case we run into any problems
		Vector3 tempPosition = transform.position;
		
		//move the camera to its desired position so we can calculate the current max x and y points
		transform.position = currentTargetPosition;
		//adjust max points to account for the camera viewport
		Vector3 maxWorldPoint = camera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0f));
		maxLevelBoundsAdjustment.x = Mathf.Min(levelBounds.xMax - maxWorldPoint.x, 0);
		maxLevelBoundsAdjustment.y = Mathf.Min(levelBounds.yMax - maxWorldPoint.y, 0);

		//move camera towards max bounds (without going past them) if target tries to look off the edge
		currentTargetPosition += maxLevelBoundsAdjustment;
		
		//move the camera to its desired position so we can calculate the current min x and y points
		transform.position = currentTargetPosition;
		
		//adjust min points to account for camera viewport
		Vector3 minWorldPoint = camera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0f));
		// Min edges are checked after the max correction, so if the level is narrower than the
		// view the left and bottom edges win.
		maxLevelBoundsAdjustment.x = Mathf.Max(levelBounds.xMin - minWorldPoint.x, 0);
		maxLevelBoundsAdjustment.y = Mathf.Max(levelBounds.yMin - minWorldPoint.y, 0);
		
		//move camera towards min bounds (without going past them) if target tries to look off the edge
		currentTargetPosition += maxLevelBoundsAdjustment;

		//reset position
		transform.position = tempPosition;

		return currentTargetPosition; 
	}
}
