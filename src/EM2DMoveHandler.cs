/*
 * Works like the enemy handler, but for the player. In each position update it turns the change in
 * the "root" sprite transform into player.moveOffset, scaled by the renderer's scaleFactor and
 * mirrored by the player's direction. Unlike the enemy handler, every update while movement is off
 * zeroes the offset and clears attackBlock, so a stop from any source releases the block.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// EasyMotion2D可截取座标数据的动作信息，此脚本用于动作数据接收，向PlatformerController对象施加移动。
/// </summary>
public class EM2DMoveHandler : MonoBehaviour 
{
	public PlatformerController player;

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
		// The baseline is captured from the root's current position each time movement is toggled,
		// and the handler is added only once.
		playerRoot = spriteRenderer.GetSpriteTransform("root");
		if(playerRoot != null)
		{

			lastRootX = playerRoot.position.x;
			lastRootY = playerRoot.position.y;
			
			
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
			// Example: root y going from 1 to 1.4 with scaleFactor 2 gives a y offset of 0.8, and
			// x is flipped when direction.x is -1.
			moveOffsetX =  playerRoot.position.x - lastRootX;
			moveOffsetY =  playerRoot.position.y - lastRootY;

			//开始移动 
			player.moveOffset = new Vector3(moveOffsetX * spriteRenderer.scaleFactor * player.movement.direction.x,
			                                  moveOffsetY * spriteRenderer.scaleFactor,
			                                  0);
			
			lastRootX = playerRoot.position.x;
			lastRootY = playerRoot.position.y;
		}
		else if (!enableMove)
		{
			player.moveOffset = Vector3.zero;
			player.attackBlock = false;
		}
	}
	
	void EnableMove(SpriteAnimationEvent evt)
	{
		RegisterMoveHandler();
		
		// A non-zero event parameter starts movement, with the baseline reset to 0; zero stops it
		// and releases the attack block right away.
		if(evt.intParameter !=0 )
		{
			enableMove = true;
			
			lastRootX = 0;
			lastRootY = 0;
			
		}
		else
		{
			player.moveOffset = Vector3.zero;
			enableMove = false;
			player.attackBlock = false;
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
			player.moveOffset = Vector3.zero;
			enableMove = false;
			player.attackBlock = false;
		}
	}
}
