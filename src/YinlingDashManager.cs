/*
 * Teleports Yinling through a fixed order of dash points during a bomb-shot sequence. StartDash
 * records the points' world positions and the starting facing, then arms a delay. After the delay,
 * Update calls Dash once per frame, but only while the FSM state is "bombshot check". Each Dash
 * blinks to one point, turns Yinling and triggers a BombShot action, and the last step ends the
 * run.
 */
using UnityEngine;

public class YinlingDashManager : MonoBehaviour
{
	public GameObject[] dash_pos;

	//反向引用引灵对象
	public GameObject yinling;
	private YinlingAI yinlingAI;

	private bool initDash = false;
	private float actionDelay = 0;

	private int dashCount = 0;

	private bool startDash = false;
	private int index = 0;


	private int lastposindex = 0;

	private int startDirection = 1;

	//记录瞬移点的初始位置
	private Vector3[] pos;

	void OnEnable()
	{
		initDash = false;
		startDash = false;
		yinlingAI = yinling.GetComponent<YinlingAI>();
	}
	void Update ()
	{
		if (initDash)
		{
			actionDelay -= Time.deltaTime;
			if (actionDelay < 0.001f) 
			{
				initDash = false;
				startDash = true;
				index = 1;
			}
		}
		else if (startDash && yinlingAI.logicFSM.ActiveStateName.Equals("bombshot check"))
		{
			Dash();
		}


	}

	public void StartDash(int count, float delay)
	{


		initDash = true;
		dashCount = count;

		startDirection = (int)yinlingAI.enemyController.movement.direction.x;

		actionDelay = delay;


		pos = new Vector3[dash_pos.Length];
		// The positions are copied now, so later movement of dash_pos objects does not change the
		// route. dash_pos needs at least five entries.
		for (int i = 0; i < dash_pos.Length; i++)
		{
			pos[i] = dash_pos[i].transform.position;
		}


		lastposindex = 0;

	}

	private void Dash()
	{
		bool end = false;
		// The step whose index equals dashCount is the last. With count 3 the route is point 2,
		// point 1, then point 4, and the last step uses BombShot_End.
		if (index == dashCount)
		{
			end = true;
			startDash = false;
		}

		// Indexes above 3 fall through to point 0.
		int curposindex = 0;

		if( index == 1 )
		{
			curposindex = 2;
		}
		else if( index == 2 )
		{
			curposindex = 1;
		}
		else if( index == 3 )
		{
			curposindex = 4;
		}

		yinlingAI.enemyController.BlinkToTarget(pos[curposindex], Vector3.zero);
		// Points 3 and 4 face opposite to the starting direction; the others keep it.
		if(curposindex > 2)
		{
			yinlingAI.enemyController.ApplyTurn(startDirection * -1);
		}
		else
		{
			yinlingAI.enemyController.ApplyTurn(startDirection);
		}

		switch (curposindex)
			{
				case 0:
				if( end )
				{
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_End);
					
				}
				else
				{
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_1);
				}
					break;
				case 1:
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_2);
					break;
				case 2:
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_3);
					break;
				case 3:
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_2);
					break;
				case 4:
				if( end )
				{
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_End);
					
				}
				else
				{
					yinlingAI.Action_Yinling(YinlingAI.YinlingAction.BombShot_1);
				}
				break;
			}

		index++;

	}


}
