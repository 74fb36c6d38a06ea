/*
 * Leaves afterimage trails. While enableNumber is not -1, each Update past Interval copies the
 * current animation frame onto the chosen shadow prefab's exSprite. It then spawns that prefab 0.1
 * further along z. JumpDown switches the animation to the jump-down clip.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

	private exSprite sprite;
	private exSpriteAnimation anim;

	public GameObject[] shadow;//保持所有含有指定图片模型。
	public int enableNumber = -1;//控制显示图片。
	public float Interval = 0.01f;//显示图片时间间隔

	private float lasttime;

	void Awake()
	{
        anim = GetComponent<exSpriteAnimation>();
	}

	/// <summary>
	/// -1 turns trails off. sprite is read from the entry that num chooses.
	/// </summary>
	public void SetEnableNumber(int num)
	{
		enableNumber = num;
		if(enableNumber != -1)
		{
			// num must be a valid index into shadow; the sprite is taken from that entry.
			sprite = shadow[enableNumber].GetComponent<exSprite>();
		}
	}

	void Update()
	{
		if(enableNumber != -1)
		{
			if(Time.time - lasttime > Interval)
			{
				if(anim.GetCurFrameInfo()!=null)
				{
					// The current frame is written onto the trail prefab's sprite before each
					// spawn, so the afterimage matches the pose.
					sprite.SetSprite(anim.GetCurFrameInfo().atlas,
				                 anim.GetCurFrameInfo().index, false);
				}
				Vector3 position;
				if(enableNumber==1)
					position = new Vector3(transform.position.x,transform.position.y, transform.position.z+0.1f);
				else
					position = new Vector3(transform.position.x,transform.position.y, transform.position.z+0.1f);
				Instantiate(shadow[enableNumber],position,transform.rotation);
				lasttime = Time.time;
			}

			
		}
	}

	//防止当二段跳时，没有保护期问题。
	void JumpDown()
	{
		//此处用于debug使用，在下落时转换为最终下落状态
        anim.Play("Anim_hun_jumpdownex");
	}
}
