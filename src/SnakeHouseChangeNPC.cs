/*
 * Switches the NPC's sprite animation to match the character currently played. Any other character
 * value leaves the animation as it is.
 */
using UnityEngine;
 
public class SnakeHouseChangeNPC : MonoBehaviour 
{
	public EasyMotion2D.SpriteAnimation anim;
	
	void Awake()
	{
	}
    
   
    public void ChangeNPC()
    {
    	if(DataManager.Instance.player.curPlayer == CurPlayer.Hun)
    	{
    		anim.Play("EMAnim_zuoshang_standby");
    	}
    	else if(DataManager.Instance.player.curPlayer == CurPlayer.Shang)
    	{
    		anim.Play("EMAnim_heishang_stand");
    	}
    }
}
