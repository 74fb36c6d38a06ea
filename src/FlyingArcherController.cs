/*
 * Extends the flying controller by copying the logic FSM's isFloating flag into a field after each
 * base FSM update.
 */
using UnityEngine;

public class FlyingArcherController : FlyingEnemyController {

	bool isFloating = true;

    protected override void UpdataFSM()
    {
        base.UpdataFSM();
		isFloating = logicFSM.FsmVariables.GetFsmBool("isFloating").Value;
    }

	protected override void UpdateMove(){
		base.UpdateMove();

		if(isFloating){

		}
	}
}
