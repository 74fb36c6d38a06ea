/*
 * Spawns a stream of pickups once another script changes hunPointNum from -1. The first Update
 * picks a tier from the amount. Later updates spawn one pickup every 0.05 s carrying up to 1, 10
 * or 100, and the object destroys itself when nothing is left. Hun or Shang prefabs are chosen by
 * the current character, and each pickup gets owner as its player. Successive pickups are turned
 * by a rotation step based on the planned pickup count.
 */
using UnityEngine;


/// <summary>
/// 掉落散落点。
/// </summary>
/// 
public class DropHunPoint : MonoBehaviour
{
	/// <summary>
	/// Tier prefabs at index 0–2, loaded in Awake; hunPoint is used for Hun and shangPoint
	/// otherwise.
	/// </summary>
	private GameObject[] hunPoint;
	private GameObject[] shangPoint;

	private GameObject coins;

	//掉落物位置。
	public Vector3 position;

	//应生成的灵魂量。
	public int hunPointNum;
	public GameObject owner;
	//当前散落物生成次数。
	private HunPointLevel hunPointLevel;
	private int hunPointTimes;
	
	//上次生成散落物时间。
	private float hunPointStartTime;
	private float hunPointTimeInterval;
	
	//散落物位置偏移量
	private Vector3 hunPointPosOffset;

	/// <summary>
	/// Pickup counter starting at 1; it feeds the rotation step in Rotion.
	/// </summary>
	private int i;

	private bool inited;

	void Awake ()
	{
		inited = false;
		// -1 means idle: Update does nothing until the amount is set.
		hunPointNum = -1;
		//初始化散落物		
        hunPoint = new GameObject[3];
		shangPoint = new GameObject[3];
		hunPoint[0] = Resources.Load("GameItem/HunPoint0") as GameObject;
        hunPoint[1] = Resources.Load("GameItem/HunPoint1") as GameObject;
        hunPoint[2] = Resources.Load("GameItem/HunPoint2") as GameObject;

		shangPoint[0] = Resources.Load("GameItem/ShangPoint0") as GameObject;
		shangPoint[1] = Resources.Load("GameItem/ShangPoint1") as GameObject;
		shangPoint[2] = Resources.Load("GameItem/ShangPoint2") as GameObject;

		//初始化时间间隔。
		hunPointTimeInterval = 0.05f;
		//初始化位置偏移量；
		hunPointPosOffset = new Vector3(0f,0f,0f);
		//初始化时间
		hunPointStartTime = 0f;
		//初始化计数
		i = 1;

	}
	
	void Update ()
	{
		if(hunPointNum != -1)
		{
			//灵魂数大于0
			if(!inited){
				init();
			}else{
			if(hunPointNum!=0)
			{
				// One pickup per 0.05 s interval.
				if(Time.time - hunPointStartTime >hunPointTimeInterval)
				{
					switch(hunPointLevel)
					{
					// The tier is fixed once in init, so the cap per pickup never shrinks; with
					// Level1, an amount of 25 spawns 10, 10 and then 5.
					case HunPointLevel.Level0:
						GameObject level0Point;
						if(owner.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
						{
							level0Point  = Instantiate(hunPoint[0],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}
						else
						{
							level0Point  = Instantiate(shangPoint[0],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}


						//计算剩余灵魂数
						if(hunPointNum<1)
						{
							level0Point.GetComponent<HunPoint>().hunPointNum = hunPointNum;
							level0Point.GetComponent<HunPoint>().player = owner;
							hunPointNum = 0;
						}
						else
						{
							level0Point.GetComponent<HunPoint>().hunPointNum = 1;
							level0Point.GetComponent<HunPoint>().player = owner;
							hunPointNum --;
						}
						hunPointStartTime = Time.time;
						i++;
						break;
					case HunPointLevel.Level1:
						GameObject level1Point;
						if(owner.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
						{
							level1Point  = Instantiate(hunPoint[1],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}
						else
						{
							level1Point  = Instantiate(shangPoint[1],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}

						//计算剩余灵魂数
						if(hunPointNum<10)
						{
							level1Point.GetComponent<HunPoint>().hunPointNum = hunPointNum;
							level1Point.GetComponent<HunPoint>().player = owner;
							hunPointNum = 0;
						}
						else
						{
							level1Point.GetComponent<HunPoint>().hunPointNum = 10;
							level1Point.GetComponent<HunPoint>().player = owner;
							hunPointNum -= 10;
						}
						hunPointStartTime = Time.time;
						i++;
						break;
					case HunPointLevel.Level2:
						GameObject level2Point;
						if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
						{
							level2Point  = Instantiate(hunPoint[2],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}
						else
						{
							level2Point  = Instantiate(shangPoint[2],position+hunPointPosOffset,Rotion(i)) as GameObject;
						}
						level2Point.GetComponent<HunPoint>().player = owner;
						//计算剩余灵魂数
						if(hunPointNum<100)
						{
							level2Point.GetComponent<HunPoint>().hunPointNum = hunPointNum;
							hunPointNum = 0;
						}
						else
						{
							level2Point.GetComponent<HunPoint>().hunPointNum = 100;
							hunPointNum -= 100;
						}
						hunPointStartTime = Time.time;
						i++;
						break;
					}
				}
			}
			else
			{
				// The amount is spent, so the spawner removes itself.
				Destroy(gameObject);
			}
			}
		}
	}

	/// <summary>
	/// 初始化参数。
	/// </summary>
	void init()
	{
		if(hunPointNum<10)
		{
			hunPointLevel = HunPointLevel.Level0;
		}
		else if(hunPointNum < 100)
		{
			hunPointLevel = HunPointLevel.Level1;
		}
		else
		{
			hunPointLevel = HunPointLevel.Level2;
		}
		
		// hunPointTimes is the amount divided by the tier's integer value, rounded up; it is the
		// planned pickup count that Rotion uses.
		if(hunPointNum % (int)hunPointLevel == 0)
		{
			hunPointTimes = hunPointNum / (int)hunPointLevel;
		}
		else
		{
			hunPointTimes = hunPointNum / (int)hunPointLevel +1;
		}
		inited = true;
	}

	/// <summary>
	/// Each pickup turns about z by -180/hunPointTimes per step; with hunPointTimes 3, pickups 1–3
	/// get -60, -120 and -180 degrees.
	/// </summary>
	private Quaternion Rotion(int i)
	{
		Quaternion q = new Quaternion();
		q.eulerAngles= new Vector3(0,0,-180f/hunPointTimes*i);
		return q;
	}
} 
