/*
 * Turns the motion of the EasyMotion2D "root" sprite transform into walking for an enemy. The
 * UpdatePosition handler writes the change in root position since the last update into
 * contorller.moveOffset, scaled and mirrored by facing. Either EnableMove overload, from an
 * animation event or from code, switches this on or off.
 */
using UnityEngine;
using EasyMotion2D;

public class EM2DEnemeyMoveHandler : MonoBehaviour 
{
	public EnemyController contorller;

	private bool enableMove = false;

	SpriteRenderer spriteRenderer;
	SpriteAnimation spriteAnimation; 
	SpriteTransform playerRoot;

	bool  isRegisterMoveHandler;

	float lastRootX;
	float lastRootY;

	float moveOffsetX;
	float moveOffsetY;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteAnimation = GetComponent<SpriteAnimation>();
	}

	void RegisterMoveHandler()
	{
		// The root is looked up again on each call, and its position becomes the baseline for the
		// next delta.
		playerRoot = spriteRenderer.GetSpriteTransform("root");
		if(playerRoot != null)
		{
			
			lastRootX = playerRoot.position.x;
			lastRootY = playerRoot.position.y;		
			
			// The flag keeps the handler from being added to the animation more than once when
			// EnableMove is called repeatedly.
			if(isRegisterMoveHandler == false)
			{
				isRegisterMoveHandler = true;
				spriteAnimation.AddComponentUpdateHandler(SpriteAnimationComponentUpdateType.UpdatePosition, moveHandler);
			}
		}
	}

	void moveHandler(SpriteAnimation ani)
	{
		if(playerRoot != null && enableMove)
		{
			// Example: root x going from 2 to 5 with scaleFactor 0.5 and direction.x -1 gives an x
			// offset of -1.5; y is not mirrored.
			moveOffsetX =  playerRoot.position.x - lastRootX;
			moveOffsetY =  playerRoot.position.y - lastRootY;
			

			//开始移动 
			contorller.moveOffset = new Vector3(moveOffsetX * spriteRenderer.scaleFactor * contorller.movement.direction.x,
			                                    moveOffsetY * spriteRenderer.scaleFactor,
			                                    0);
			
			lastRootX = playerRoot.position.x;
			lastRootY = playerRoot.position.y;
		}
		else if (!enableMove)
		{

		}
	}
	
	void EnableMove(SpriteAnimationEvent evt)
	{
		RegisterMoveHandler();

		// A non-zero int parameter enables movement. Because the baseline is then reset to 0, the
		// first delta is measured from the origin rather than from the position just captured.
		if(evt.intParameter !=0 )
		{
			enableMove = true;
			
			lastRootX = 0;
			lastRootY = 0;

		}
		else
		{
			enableMove = false;
			// Disabling clears the offset here, since moveHandler leaves it as it is while
			// movement is off.
			contorller.moveOffset = Vector3.zero;
		}
	}


	public void EnableMove(bool enable)
	{
		RegisterMoveHandler();
		
		if(enable == true)
		{
			enableMove = true;
			
			lastRootX = 0;
			lastRootY = 0;
		}else{
			contorller.moveOffset = Vector3.zero;
			enableMove = false;
		}
	}
}
