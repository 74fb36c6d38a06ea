/*
 * Rushes the owner horizontally toward the player's x, read once on entry, speeding up while the
 * player is still ahead and slowing down once past, then sends finishEvent when speed drops below
 * 0.5.
 */
using UnityEngine;
using HutongGames.PlayMaker;
[ActionCategory("Move")]
public class RushLine : FsmStateAction
{

    private Vector3 playerPosition;
    private Vector3 monsterPosition;
    public FsmFloat speed;
    public FsmEvent finishEvent;

    /// <summary>
    /// Only the sign of d is used, fixing the rush direction for the whole state; a1 and ma1 are
    /// step sizes that grow by a2 and ma2 each frame.
    /// </summary>
    float d;
    public float a1;
    public float a2;

    public float ma1;
    public float ma2;

    float speedStart;
    float a1Start;
    float ma1Start;

    public override void OnExit()
    {
        speed.Value = speedStart;
        a1 = a1Start;
        ma1 = ma1Start;
    }

    public override void OnEnter()
    {

        //枪尖位置
        monsterPosition = Fsm.GameObject.transform.position;
        //角色位置
        playerPosition = DataManager.Instance.player.playerObject.transform.position;
        //方向
        d = playerPosition.x - monsterPosition.x;
        // These entry values let OnExit put speed, a1 and ma1 back for the next run of the state.
        speedStart = speed.Value;
        a1Start = a1;
        ma1Start = ma1;

	}
	
	public override void OnUpdate()
    {
        //监视枪尖位置
        monsterPosition = Fsm.GameObject.transform.position;
        if (d > 0)
        {
		//d>0才代表枪式朝右的 
		if(playerPosition.x-Fsm.GameObject.transform.position.x>0)
            {
                monsterPosition.x += speed.Value * Time.deltaTime;
                // Speed grows per frame, not per second, and only while below 20. Example: speed
                // 5, a1 1 and a2 0.5 give 6, then 7.5, then 9.5 over three frames.
                if (speed.Value < 20)
                {
                    speed.Value += a1;
                    a1 += a2;
                }
            }
            else
            {
                monsterPosition.x += speed.Value * Time.deltaTime;
                // Once the owner passes the player's entry x it keeps moving the same way while
                // speed shrinks by ma1, which itself grows each frame.
                speed.Value -= ma1;
                ma1 += ma2;
            }
        }
        else if (d < 0)
        {
		if(playerPosition.x-Fsm.GameObject.transform.position.x<0)
            {

                monsterPosition.x -= speed.Value * Time.deltaTime;
                if (speed.Value < 20)
                {
                    speed.Value += a1;
                    a1 += a2;
                }

            }
            else
            {
                monsterPosition.x -= speed.Value * Time.deltaTime;
                speed.Value -= ma1;
                ma1 += ma2;
		Debug.Log(speed.Value);
            }
		Debug.Log("dN:"+(playerPosition.x-Fsm.GameObject.transform.position.x));
		Debug.Log("dO:"+d);
		Debug.Log("speed:"+speed.Value);
        }

        // When d is exactly 0 neither branch runs and the position is written back unchanged.
        Fsm.GameObject.transform.position = monsterPosition;

        // speed, a1 and ma1 go back to their entry values when the state exits.
        if (speed.Value < 0.5)
        {
            Fsm.Event(finishEvent);
        }

       
    }
}
