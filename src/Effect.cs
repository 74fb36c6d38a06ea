/*
 * GroundPS gives surface feedback for the player's contact. It spawns the touched object's effect
 * prefab 1.4 units above this object and plays its clip on audioSouuce. This happens when the
 * player is grounded on an object tagged ground, floor1 or floor2, or is airborne against one
 * tagged wall1 or pole.
 */
using UnityEngine;

public class Effect : MonoBehaviour 
{
	public AudioSource audioSouuce;//声音效果
	public GameObject player;
	void Awake()
	{

	}

	void GroundPS()
	{
		// Ground tags are checked only while grounded, and wall1 and pole only while airborne.
		if(player.GetComponent<CharacterController>().isGrounded)
		{
            string tag = player.GetComponent<PlatformerController>().ControllerHitObject.tag;
            if (tag == "ground" || tag == "floor1" || tag == "floor2")
            {
                CollisionSpriteEffect psEffect = player.GetComponent<PlatformerController>().ControllerHitObject.GetComponent<CollisionSpriteEffect>();
                // A surface without the effect or sound component skips that part of the feedback.
                if (psEffect)
                {
                    Vector3 Position = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z);
                    Instantiate(psEffect.spriteEffect, Position, transform.rotation);
                }
                CollisionSoundEffect soundEffect = player.GetComponent<PlatformerController>().ControllerHitObject.GetComponent<CollisionSoundEffect>();
                if (soundEffect)
                {
                    audioSouuce.PlayOneShot(soundEffect.audioclip);
                }
            }
		}
		else if(player.GetComponent<PlatformerController>().ControllerHitObject.tag == "wall1"||player.GetComponent<PlatformerController>().ControllerHitObject.tag == "pole")
		{
			//两种效果
            CollisionSpriteEffect psEffect = player.GetComponent<PlatformerController>().ControllerHitObject.GetComponent<CollisionSpriteEffect>();
			if(psEffect)
			{
                Vector3 Position = new Vector3(transform.position.x, transform.position.y + 1.4f, transform.position.z);
                Instantiate(psEffect.spriteEffect, Position, transform.rotation);
			}
            CollisionSoundEffect soundEffect = player.GetComponent<PlatformerController>().ControllerHitObject.GetComponent<CollisionSoundEffect>();
			if(soundEffect)
			{
                audioSouuce.PlayOneShot(soundEffect.audioclip);
			}
		}
                                       
	}
}
