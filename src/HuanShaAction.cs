/*
 * Instantiates huanshaGameObject at the enemy's x and y, with z set 0.1 below the player's z. It
 * then assigns a father to every AttackProperty in the new object's hierarchy. In single-player
 * mode the father is the player object; otherwise it is whichever character the owner's
 * PlatformerController marks as current.
 */
using HutongGames.PlayMaker;
using UnityEngine;

	[ActionCategory("TelvoRioCommon")]
	[HutongGames.PlayMaker.Tooltip("HuanShaAction")]
	public class HuanShaAction : FsmStateAction
	{
		public FsmGameObject huanshaGameObject;
		public FsmGameObject enemy;
		
		

		public override void OnEnter()
		{
			//产生HUD
		GameObject HUD = (GameObject)UnityEngine.Object.Instantiate(huanshaGameObject.Value, new UnityEngine.Vector3(enemy.Value.transform.position.x, enemy.Value.transform.position.y, DataManager.Instance.player.playerObject.transform.position.z - 0.1f), new UnityEngine.Quaternion());
			
			
	
		AttackProperty[] componentsInChildren = HUD.GetComponentsInChildren<AttackProperty>();
        foreach (AttackProperty tmp in componentsInChildren)
        {
            if (GameMain.Instance.gameMode == GameMode.Single)
            {
                tmp.father = DataManager.Instance.player.playerObject;
            }
            else
            {
                // If curPlayer is neither Hun nor Shang, father keeps whatever value the
                // instantiated prefab already had.
                if (Owner.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
                {
                    tmp.father = DataManager.Instance.player.GetHun();
                }
                else if (Owner.GetComponent<PlatformerController>().curPlayer == CurPlayer.Shang)
                {
                    tmp.father = DataManager.Instance.player.GetShang();
                }

            }
        }
	
		
		Finish();
		}
	}
