/*
 * Runs Yinling's arrow attacks as a frame-driven state machine. StartShotArrow stores a type, four
 * arguments and a delay, and clears every volley flag. Update counts the delay down, then InitShot
 * sets the flag for that type and usually fires the first shot at once. Update then keeps calling
 * the matching method at its interval until that method clears its own flag. Every projectile is
 * spawned through yinlingAI.CreateGameObject and aimed by the sign of the enemy's
 * movement.direction.x.
 */
using UnityEngine;

public class YinlingArrowGroup : MonoBehaviour
{
	public GameObject arrow_shot;
	public float shot_interval = 0.2f;
	
	public GameObject arrow_shot2;
	
	public GameObject arrow_bombshot;
	
	public GameObject arrow_ultimateshot;
	
	public GameObject arrow_stunshot;
	
	public GameObject bomb_ultimate;
	
	public GameObject yinling;
	
	/// <summary>
	/// Spawn points for small shots, indexed by shot_index, so there must be at least as many
	/// points as the arrow count in shot_arg1.
	/// </summary>
	public GameObject[] pos_shot;
	
	public GameObject[] pos_bombshot;
	
	public GameObject[] pos_flurryshot;
	
	/// <summary>
	/// Anchor points for strafe and stun volleys, picked by (int)shot_arg1; each arrow is placed on
	/// a circle around the chosen anchor.
	/// </summary>
	public GameObject[] pos_strafeshot;
	
	/// <summary>
	/// Indexed 0 to 4 by ultimateshot_index as the ultimate volley fires in pairs.
	/// </summary>
	public GameObject[] pos_ultimateshot;
	
	private YinlingAI yinlingAI;
	
	//   0         1         2         3        4            5             6
	//None,  SmallShot, BombShot, FlurryShot, StrafeShot,  UltimateShot, StunShot
	
	private int shotType = 0;
	
	/// <summary>
	/// The meaning depends on shotType. Type 1 uses arg1 as the count. Type 2 uses arg1 fuse, arg2
	/// point and arg3 angle. Type 3 uses arg1 point, arg2 angle and arg3/arg4 offset. Types 4 and 6
	/// use arg1 anchor, arg2 start angle, arg3 interval and arg4 angle step. Type 5 uses arg1 count
	/// and arg2 angle. Type 7 uses arg1 count and arg2..arg4 centre.
	/// </summary>
	private float shot_arg1 = 0;
	private float shot_arg2 = 0;
	private float shot_arg3 = 0;
	private float shot_arg4 = 0;
	
	private bool startShot = false;
	/// <summary>
	/// Seconds left before InitShot runs; Update counts it down while startShot is set.
	/// </summary>
	private float actionDelay = 0;
	
	/// <summary>
	/// One timer is shared by all timed volleys; InitShot resets it whenever it starts one.
	/// </summary>
	private float timer = 0;
	
	private bool shot_start = false;
	private int shot_index = 0;
	
	//bombshot
	private bool bombshot_start = false;
	
	//flurryshot
	private bool flurryshot_start = false;
	
	//strafeshot
	private bool strafeshot_start = false;
	/// <summary>
	/// Number of arrows in a strafe or stun volley; both volleys count with strafeshot_index.
	/// </summary>
	public int strafeshot_maxindex = 12;
	private int strafeshot_index = 0;
	/// <summary>
	/// Radius of the circle of spawn points around the anchor; strafeshot_centeroffset raises that
	/// circle's centre on y.
	/// </summary>
	public float strafeshot_offset = 1;
	public float strafeshot_centeroffset = 1;
	
	//stunshot
	private bool stunshot_start = false;
	
	//ultimateshot
	private bool ultimateshot_start = false;
	private bool ultimatebomb_start = false;
	
	private int ultimateshot_index = 0;
	/// <summary>
	/// Pause before the next ultimate or bomb call. It starts at 0, becomes 0.06 after each
	/// ultimate pair, and is re-randomised per bomb.
	/// </summary>
	private float ultimateshot_interval = 0;
	
	void OnEnable()
	{
		shotType = 0;
		startShot = false;
		
		shot_start = false;
		
		bombshot_start = false;
		
		flurryshot_start = false;
		
		strafeshot_start = false;
		
		stunshot_start = false;
		ultimateshot_start = false;
		ultimatebomb_start = false;
		
		// The yinling object must carry a YinlingAI, because every spawn and direction lookup goes
		// through it.
		yinlingAI = yinling.GetComponent<YinlingAI>();
	}
	void Update ()
	{
		// Because of the else-if chain, only the first flag that is set gets handled in a frame;
		// the pending delay takes priority over any volley.
		if (startShot)
		{
			actionDelay -= Time.deltaTime;
			// The 0.001 threshold makes a delay of 0 fire on the first Update after
			// StartShotArrow.
			if (actionDelay < 0.001f) 
			{
				startShot = false;
				
				InitShot();
			}
		}
		else if (shot_start)
		{
			timer += Time.deltaTime;
			// For small shots with arg1 = 5, InitShot fires arrow 0 at once and arrows 1 to 4
			// follow about 0.2 s apart. A sixth call then finds the count reached and clears
			// shot_start.
			if (timer > shot_interval)
			{
				timer = 0;
				Shot();
			}
			
		}
		else if (bombshot_start)
		{
			BombShot();
		}
		else if (flurryshot_start)
		{
			FlurryShot();
		}
		else if (strafeshot_start)
		{
			timer += Time.deltaTime;
			// Strafe arrows are spaced by shot_arg3 seconds instead of shot_interval.
			if (timer > shot_arg3)
			{
				timer = 0;
				StrafeShot();
			}
		}
		else if (stunshot_start)
		{
			timer += Time.deltaTime;
			if (timer > shot_arg3)
			{
				timer = 0;
				StunShot();
			}
		}
		else if (ultimateshot_start)
		{
			timer += Time.deltaTime;
			if (timer > ultimateshot_interval)
			{
				timer = 0;
				UltimateShot();
			}
		}
		else if(ultimatebomb_start)
		{
			timer += Time.deltaTime;
			if (timer > ultimateshot_interval)
			{
				timer = 0;
				UltimateBomb();
			}
		}
	}
	
	//1.函数名称：StartShotArrow
	//2.功能说明 初始化一组弓箭射击
	//3.参数type: 发射弓箭种类 0 无  1 普通近身 2 炸弹 3两个背击 4 普通长距离(扇形) 6 眩晕(扇形)  5 落天(矩形)
	//  arg1right 普通近身（弓箭数1） 炸弹（箭数1）两个背击（箭数1） 普通长距离(箭数1) 眩晕(箭数1) 落天（方向1右）
	//  arg2orarg1：	普通近身（角度）炸弹（放置点标签）眩晕（发射角度）长距离(发射角度) 落天（弓箭数量）
	//  arg3orarg2:		炸弹（爆炸时间）两个背击（偏移x）长距离(发射间隔)  眩晕(发射间隔) 落天（角度）
	//  arg4orarg3:		两个背击（偏移y） 长距离(每一支弓箭角度递增) 眩晕(弓箭递增角度) 落天（角度范围）
	public void StartShotArrow(int type, float arg1, float arg2, float arg3, float arg4, float delay)
	{
		// Clearing every volley flag below means a new call cancels whatever volley is running and
		// replaces it after the new delay.
		shotType = type;
		shot_arg1 = arg1;
		shot_arg2 = arg2;
		shot_arg3 = arg3;
		shot_arg4 = arg4;
		
		//进入动作状态前会自动启动的动作
		startShot = true;
		
		//各种动作开始
		shot_start = false;
		bombshot_start = false;
		flurryshot_start = false;
		strafeshot_start = false;
		stunshot_start = false;
		ultimateshot_start = false;
		ultimatebomb_start = false;
		
		actionDelay = delay;
	}
	
	/// <summary>
	/// Types 1 to 7 each set one flag. Type 0 or any unknown type sets none, so the group stays
	/// idle until the next StartShotArrow.
	/// </summary>
	private void InitShot()
	{
		if (shotType == 1)//发射会多支箭的小箭
		{
			shot_start = true;
			
			//reset
			timer = 0;
			shot_index = 0;
			
			// Firing right away means the first arrow doesn't wait one interval.
			Shot();
		}
		else if (shotType == 2)//发射会爆炸的大箭
		{
			bombshot_start = true;
		}
		else if (shotType == 3)//两枚近身短距离箭
		{
			flurryshot_start = true;
		}
		else if (shotType == 4)//发射会多支箭的远程连发箭（扇形）
		{
			strafeshot_start = true;
			timer = 0;
			strafeshot_index = 0;
			StrafeShot();
		}
		else if (shotType == 6)//发射会多支箭的远程连发箭（扇形） 贯穿伤害
		{
			stunshot_start = true;
			timer = 0;
			// Stun shots reuse strafeshot_index and strafeshot_maxindex, so both volley kinds have
			// the same length.
			strafeshot_index = 0;
			StunShot();
		}
		else if (shotType == 5)//发射会多支箭的远程连发箭（扇形）
		{
			ultimateshot_start = true;
			ultimateshot_index = 0;
			timer = 0;
			// An interval of 0 lets the second ultimate call come on the next Update, unless the
			// first call below changes it.
			ultimateshot_interval = 0;
			UltimateShot();
		}
		else if (shotType == 7)//发射会多支箭的远程连发箭（扇形）
		{
			ultimatebomb_start = true;
			ultimateshot_index = 0;
			timer = 0;
			ultimateshot_interval = 0;
			UltimateBomb();
		}
	}
	
	private void Shot()
	{
		// Arrows 0 to 4 get angles 0, 20, -20, 15 and -15, while each arrow's index also picks its
		// spawn point.
		if (shot_index >= (int)shot_arg1)
		{
			shot_start = false;
			return;
		}
		
		GameObject go = yinlingAI.CreateGameObject(arrow_shot, pos_shot[shot_index].transform.position, new Quaternion());
		go.GetComponent<YinlingArrow>().SetAttackFather(yinling);
		
		switch (shot_index)
		{
			
		case 0:
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, 0);
			break;
		case 1:
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, 20);
			break;
		case 2:
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, -20);
			break;
		case 3:
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, 15);
			break;
		case 4:
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, -15);
			break;
			
		}
		
		shot_index++;
	}
	
	private void StunShot()
	{
		if (strafeshot_index >= strafeshot_maxindex)
		{
			stunshot_start = false;
			return;
		}
		
		//计算箭与弓箭手连线的角度
		float angle = shot_arg2 + strafeshot_index * shot_arg4;
		
		// With arg2 = -30, arg4 = 5 and index 3, the angle is -15. With default offsets this gives
		// x = dir * 0.966 and y = -0.259 + 1 = 0.741 from the anchor.
		int direct = (int)yinlingAI.enemyController.movement.direction.x;
		//设置箭的生成位置
		Vector3 offsetVector = new Vector3(direct * Mathf.Cos(angle * Mathf.Deg2Rad) * strafeshot_offset,
		                                   Mathf.Sin(angle * Mathf.Deg2Rad) * strafeshot_offset + strafeshot_centeroffset, 0);
		// The offset mirrors on x with the facing, so the fan opens toward where Yinling looks.
		Vector3 targetPos = pos_strafeshot[(int)shot_arg1].transform.position + offsetVector;
		
		
		
		GameObject go = yinlingAI.CreateGameObject(arrow_stunshot, targetPos, new Quaternion());
		go.GetComponent<YinlingArrow>().SetAttackFather(yinling);
		//选择角度
		
		go.GetComponent<YinlingArrow>().ArrowInit(direct, angle);
		
		strafeshot_index++;
	}
	
	
	private void BombShot()
	{
		// A single bomb arrow: shot_arg1 becomes its fuse time, shot_arg3 its tilt and shot_arg2
		// its spawn point. The flag is cleared after this one call.
		GameObject go = yinlingAI.CreateGameObject(arrow_bombshot, pos_bombshot[(int)shot_arg2].transform.position, new Quaternion());
		go.GetComponent<YinlingBombArrow>().father = yinling;
		go.GetComponent<YinlingBombArrow>().bombTime = shot_arg1;
		go.GetComponent<YinlingBombArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg3);
		
		bombshot_start = false;
	}
	
	private void FlurryShot()
	{
		// The event offsets are scaled by 0.02, so an offset of 50 moves the arrow 1 unit. One
		// arrow is fired, then the flag is cleared.
		Vector3 offsetVector = new Vector3(shot_arg3 * 0.02f, shot_arg4 * 0.02f, 0);
		
		GameObject go = yinlingAI.CreateGameObject(arrow_shot2, pos_flurryshot[(int)shot_arg1].transform.position + offsetVector, new Quaternion());
		go.GetComponent<YinlingArrow>().SetAttackFather(yinling);
		go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
		
		flurryshot_start = false;
	}
	
	private void StrafeShot()
	{
		if (strafeshot_index >= strafeshot_maxindex)
		{
			strafeshot_start = false;
			return;
		}
		
		//计算箭与弓箭手连线的角度
		float angle = shot_arg2 + strafeshot_index * shot_arg4;
		
		// Same fan geometry as StunShot, but this spawns arrow_shot2 instead of the stun arrow.
		int direct = (int)yinlingAI.enemyController.movement.direction.x;
		//设置箭的生成位置
		Vector3 offsetVector = new Vector3(direct * Mathf.Cos(angle * Mathf.Deg2Rad) * strafeshot_offset, 
		                                   Mathf.Sin(angle * Mathf.Deg2Rad) * strafeshot_offset + strafeshot_centeroffset, 0);
		Vector3 targetPos = pos_strafeshot[(int)shot_arg1].transform.position + offsetVector;
		
		
		
		GameObject go = yinlingAI.CreateGameObject(arrow_shot2, targetPos, new Quaternion());
		go.GetComponent<YinlingArrow>().SetAttackFather(yinling);
		//选择角度
		
		go.GetComponent<YinlingArrow>().ArrowInit(direct, angle);
		
		
		strafeshot_index++;
	}
	
	private void UltimateShot()
	{
		// Arrows come in pairs. The call at index 0 spawns points 0 and 1 and leaves index 2. The
		// next call spawns points 2 and 3 and leaves index 4. The call after that spawns point 4.
		// With arg1 = 5 that is three calls, 0.06 s apart.
		if (ultimateshot_index >= (int)shot_arg1)
		{
			ultimateshot_start = false;
			return;
		}
		
		switch (ultimateshot_index)
		{
		case 0:
			GameObject go = yinlingAI.CreateGameObject(arrow_ultimateshot, pos_ultimateshot[ultimateshot_index].transform.position, new Quaternion());
			go.GetComponent<YinlingArrow>().SetAttackFather(yinling);
			go.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
			
			ultimateshot_index++;
			
			GameObject go2 = yinlingAI.CreateGameObject(arrow_ultimateshot, pos_ultimateshot[ultimateshot_index].transform.position, new Quaternion());
			go2.GetComponent<YinlingArrow>().SetAttackFather(yinling);
			go2.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
			// Sets the gap before the next pair; case 4 leaves it unchanged because nothing
			// follows.
			ultimateshot_interval = 0.06f;
			break;
		case 2:
			GameObject go3 = yinlingAI.CreateGameObject(arrow_ultimateshot, pos_ultimateshot[ultimateshot_index].transform.position, new Quaternion());
			go3.GetComponent<YinlingArrow>().SetAttackFather(yinling);
			go3.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
			
			ultimateshot_index++;
			
			GameObject go4 = yinlingAI.CreateGameObject(arrow_ultimateshot, pos_ultimateshot[ultimateshot_index].transform.position, new Quaternion());
			go4.GetComponent<YinlingArrow>().SetAttackFather(yinling);
			go4.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
			ultimateshot_interval = 0.06f;
			break;
			
		case 4:
			GameObject go5 = yinlingAI.CreateGameObject(arrow_ultimateshot, pos_ultimateshot[ultimateshot_index].transform.position, new Quaternion());
			go5.GetComponent<YinlingArrow>().SetAttackFather(yinling);
			go5.GetComponent<YinlingArrow>().ArrowInit((int)yinlingAI.enemyController.movement.direction.x, shot_arg2);
			break;
		}
		
		ultimateshot_index++;
		
		
	}
	
	private void UltimateBomb()
	{
		if (ultimateshot_index >= (int)shot_arg1)
		{
			ultimateshot_start = false;
			return;
		}
		
		// Each bomb lands at (arg2, arg3, arg4) plus a random x and y offset from
		// AIUtil.GetRandomFloat(-2, 2), so the strikes scatter around one centre.
		Vector3 targetPos = new Vector3(shot_arg2, shot_arg3, shot_arg4) + new Vector3(AIUtil.GetRandomFloat(-2.0f, 2.0f), AIUtil.GetRandomFloat(-2.0f, 2.0f), 0);
		// The gap before the next bomb is redrawn each call, which keeps the timing uneven.
		ultimateshot_interval = AIUtil.GetRandomFloat(0.00f, 0.1f);
		GameObject go = yinlingAI.CreateGameObject(bomb_ultimate, targetPos, new Quaternion());
		// The AttackProperty is found in the bomb's children and its father set to yinling, so its
		// hits are attributed to Yinling.
		go.GetComponentInChildren<AttackProperty>().father = yinling;
		
		ultimateshot_index++;
		
	}
}
