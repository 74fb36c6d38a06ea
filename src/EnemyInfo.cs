using UnityEngine;

public class EnemyInfo : MonoBehaviour {

	public GameObject actionAnim;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tints actionAnim and plays its hit clip; actionAnim needs exSprite and exSpriteAnimation.
	/// </summary>
	public void IsHit(){
		//设置故障动画
		actionAnim.GetComponent<exSprite>().color = new Color(255,255,255,20);
		actionAnim.GetComponent<exSpriteAnimation>().Play("Anim_gongji1");
	}

}
