/*
 * Scrolling lantern enemy that sends DEAD to its FSM after maxHit player hits, on touching the
 * player, or, while its controller is rushing, on leaving the camera view.
 */
using UnityEngine;

public class KongmingDengScrolling : EnemyScrolling{
	
	public int maxHit = 0;
	public int hitTaken = 0;
	
	/// <summary>
	/// Replaces the base Awake without calling it: puts this object's exLayer at index 0 of
	/// DynamicLayer's exLayer and marks that layer dirty.
	/// </summary>
	protected override void Awake()
	{
		ActLayer = GameObject.Find("DynamicLayer");
		ActLayer.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
		ActLayer.GetComponent<exLayer>().Dirty();
	}
	
	
	protected override void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "playerattack" && isAtkdable && GetComponent<BoxCollider>().enabled == true)
		{
			hitTaken++;
			// Hits count only while the lantern is attackable and its box collider is on. With
			// maxHit 3 the third hit sends DEAD; with maxHit 0 the first hit does.
			if(hitTaken >= maxHit)
			{
				logicFSM.SendEvent("DEAD");
			}
		}
		if(other.tag == "Player")
		{
			logicFSM.SendEvent("DEAD");
		}
	}
	
	protected override void Update ()
	{
		base.Update();
		//生命期只在QTE飞行阶段才有意义，其余时间再世界另一端等待攻击，不用超出镜头即销毁
		if (GetComponent<KongmingDengScrollingController>().movement.moveType == EnemyScrollingController.MoveType.Rushing)
		{
			CheckBounding();
		}
	}

	public void CheckBounding()
	{
		Vector3 selfpos = transform.position;
		float cameraTop = Camera.mainCamera.transform.position.y + Camera.mainCamera.orthographicSize;
		float cameraBottom = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize;
		// With orthographicSize 9, the view spans 9 units above and below the camera and 16 to the
		// left and right; leaving through any side sends DEAD.
		float cameraLeft = Camera.mainCamera.transform.position.x - Camera.mainCamera.orthographicSize/9*16;  //边界计算，根据屏幕横纵比而定，16：9时必须*16倍
		float cameraRight = Camera.mainCamera.transform.position.x + Camera.mainCamera.orthographicSize/9*16;

		if ( selfpos.y > cameraTop )
		{
			logicFSM.SendEvent("DEAD");
		}
		if ( selfpos.y < cameraBottom )
		{
			logicFSM.SendEvent("DEAD");
		}
		if ( selfpos.x > cameraRight )
		{
			logicFSM.SendEvent("DEAD");
		}
		if ( selfpos.x < cameraLeft )
		{
			logicFSM.SendEvent("DEAD");
		}
	}
}
