/*
 * Holds the prefab that Effect spawns when the player touches this surface.
 */
using UnityEngine;

public class CollisionSpriteEffect : MonoBehaviour {

	//碰撞表面粒子特效；
    public GameObject spriteEffect;//粒子效果

}
