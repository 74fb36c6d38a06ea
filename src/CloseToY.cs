/*
 * Moves the owner vertically toward the player's y position, read once on entry, at speed units
 * per second, and sends finishEvent once within 0.1 units.
 */
using UnityEngine;
using HutongGames.PlayMaker;
[ActionCategory("Move")]
public class closeToY : FsmStateAction
{

    private Vector3 playerPosition;
    private Vector3 monsterPosition;
    public FsmInt speed;
    public FsmEvent finishEvent;

    public override void OnEnter()
    {

       
        //角色位置
        playerPosition = DataManager.Instance.player.playerObject.transform.position;
	}
	
	public override void OnUpdate()
    {
        //枪尖位置
        monsterPosition = Fsm.GameObject.transform.position;


        //移动
        if (playerPosition.y+0.1f < monsterPosition.y)
        {
            monsterPosition.y -= speed.Value * Time.deltaTime;
		
        }
        else if (playerPosition.y-0.1f > monsterPosition.y)
        {
            monsterPosition.y += speed.Value * Time.deltaTime;
       
        }
        Fsm.GameObject.transform.position = monsterPosition;

        // The action does not call Finish itself; leaving the state depends on finishEvent having
        // a transition.
        if (Mathf.Abs(monsterPosition.y - playerPosition.y) < 0.1f)
        {
            Fsm.Event(finishEvent);
        }
       
    }

    
}
