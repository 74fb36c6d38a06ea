/*
 * Spawns a boss's projectile and gap attacks in timed volleys. A caller picks a pattern through
 * StartShot, which stores the type, interval, count and two arguments. The next Update fires the
 * first shot at once and fires again each time the timer passes shot_interval, until shot_index
 * reaches shotCount. Shot dispatches on the type to one spawner, and each spawner creates its
 * prefab through the boss AI's CreateGameObject and initialises it with the boss as owner.
 * VoidSword and Ultimate overwrite shot_interval per index to shape their rhythm.
 */
using UnityEngine;

public class KidneyShotGroup_P3 : MonoBehaviour
{
	public GameObject kidneyLord;

	public GameObject voidgap;
	public GameObject voidgrab;
	public GameObject voidgapcycle;
	public GameObject voidSword;
	public GameObject swordcycle;
	public GameObject dashgap;
	public GameObject dashgap_finish;
	public GameObject ultimateGap;
	public GameObject ultimatelittlegap;

	public GameObject point_voidgap;
	public GameObject line_voidsword;
	public GameObject line_dashgap;

	/// <summary>
	/// Cached in OnEnable, and StartShot and every spawner read the boss's facing through it, so
	/// StartShot must not be called before this component has been enabled.
	/// </summary>
	private KidneyLordAI_P3 kidneyLordAI;
	private int shotType;
	private float shot_interval;
	private int shot_index;
	private int shotCount;
	private float shot_arg;
	private float shot_arg2;

	/// <summary>
	/// startShot asks for a fresh volley on the next frame, and delayed keeps the timed repeats
	/// running until the count is used up.
	/// </summary>
	private bool startShot;
	private bool delayed;

	/// <summary>
	/// Captured once per VoidSword volley, so all swords are placed around where the volley began
	/// even if the boss moves or turns meanwhile.
	/// </summary>
	private Vector3 basePoint;
	private int baseDir;

	private float timer;

	private void OnEnable()
	{
		shotType = 0;
		startShot = false;
		delayed = false;
		kidneyLordAI = kidneyLord.GetComponent<KidneyLordAI_P3>();
	}

	private void Update()
	{
		// The request is handled here rather than in StartShot, so the first shot fires on the
		// frame after the call, with the timer reset.
		if(startShot)
		{
			startShot = false;
			delayed = true;
			timer = 0f;
			Shot ();
		}

		if(delayed) 
		{
			timer += Time.deltaTime;
			// With shot_interval at 0 this test passes on any frame with positive deltaTime, so
			// such shots fire on consecutive frames.
			if(timer > shot_interval)
			{
				timer = 0;
				Shot ();
			}
		}
	}

	public void StartShot(int type, float interval, int count, float arg1, float arg2)
	{
		shotType = type;
		shot_interval = interval;
		shotCount = count;
		shot_arg = arg1;
		shot_arg2 = arg2;
		shot_index = 0;
		startShot = true;
		// Clearing delayed cancels any volley still running, so its remaining shots are dropped in
		// favour of the new one.
		delayed = false;
		if(shotType == (int)KidneyShotMethod_P3.VoidSword) 
		{
			basePoint = new Vector3(gameObject.transform.position.x, line_voidsword.transform.position.y, 0f);
			baseDir = (int)kidneyLordAI.enemyController.movement.direction.x;
		}
	}

	/// <summary>
	/// Overload for patterns that need one argument; the second argument becomes 0.
	/// </summary>
	public void StartShot(int type, float interval, int count, float arg)
	{
		StartShot (type, interval, count, arg, 0);
	}

	private void Shot()
	{
		// After the last shot, one more tick is needed to reach the else branch and clear delayed,
		// so a volley stops on the tick after its final shot.
		if(shot_index < shotCount) 
		{
			if(shotType == (int)KidneyShotMethod_P3.VoidGap) 
			{
				VoidGap ();
			} 
			else if(shotType == (int)KidneyShotMethod_P3.VoidGrab)
			{
				VoidGrab ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.VoidGapCycle)
			{
				VoidGapCycle ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.VoidSword)
			{
				VoidSword ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.SwordCycle)
			{
				SwordCycle ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.DashGap)
			{
				DashGap ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.DashGap_Finish)
			{
				DashGapFinish ();
			}
			else if(shotType == (int)KidneyShotMethod_P3.Ultimate)
			{
				Ultimate ();
			}
			// Counts every tick, even for a type with no branch, so an unmatched type spends its
			// count without spawning anything.
			shot_index++;
		} 
		else 
		{
			delayed = false;
		}
	}

	private void VoidGap()
	{
		GameObject gap = kidneyLordAI.CreateGameObject(voidgap, point_voidgap.transform.position, new Quaternion()); 
		gap.GetComponent<KidneyLordFlyVoidGap>().Init(kidneyLord, kidneyLord,
		                                             (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
	}

	private void VoidGrab()
	{
		int dir = (int)kidneyLordAI.enemyController.movement.direction.x;
		Vector3 pos = kidneyLordAI.player.transform.position;
		// The grab appears two units past the player in the boss's facing direction; for example,
		// facing -1 with the player at x 3 gives x 1.
		pos += new Vector3(dir * 2, 0f, 0f);
		GameObject gap = kidneyLordAI.CreateGameObject(voidgrab, pos, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidGrab>().Init(kidneyLord, kidneyLord, false, 
		                                         (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
		// The attack direction is set opposite to the facing, pointing back from the offset spot
		// toward the player's side.
		gap.GetComponent<KidneyLordVoidGrab>().SetAttackDirection(-(int)kidneyLordAI.enemyController.movement.direction.x);
	}

	private void VoidGapCycle()
	{
		GameObject gap = kidneyLordAI.CreateGameObject(voidgapcycle, gameObject.transform.position, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidGapCycle>().Init(kidneyLord, kidneyLord, false,
		                                             (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
	}

	private void VoidSword()
	{
		Vector3 pos = Vector3.zero;
		float dis = 8f;
		// offset is only used by indices 4 to 7, where it shifts those swords randomly along the
		// line.
		float offset = Random.Range(4f, -4f);
		// Example with baseDir 1 and basePoint.x 0: indices 0 to 3 land at 8, -8, 16 and -16, and
		// indices 4 to 7 land at -16, 16, 8 and -8, each plus offset. Indices 0 and 2 set a zero
		// interval, so each pair appears on back-to-back frames. The 0.5 set by indices 1 and 3
		// spaces the pairs and carries on through the later indices. An index past 7 matches no
		// case and spawns at Vector3.zero.
		switch(shot_index)
		{
		case 0:
			pos = basePoint + new Vector3(baseDir * dis, 0, 0);
			shot_interval = 0f;
			break;
		case 1:
			pos = basePoint + new Vector3(-baseDir * dis, 0, 0);
			shot_interval = 0.5f;
			break;
		case 2:
			pos = basePoint + new Vector3(2 * baseDir * dis, 0, 0);shot_interval = 0f;
			break;
		case 3:
			pos = basePoint + new Vector3(-2 * baseDir * dis, 0, 0);
			shot_interval = 0.5f;
			break;
		case 4:
			pos = basePoint + new Vector3(-baseDir * 2 * (dis)+offset, 0, 0);
			break;
		case 5:
			pos = basePoint + new Vector3(baseDir * 2 * dis + offset, 0, 0);
			break;
		case 6:
			pos = basePoint + new Vector3(baseDir * dis + offset, 0, 0);
			break;
		case 7:
			pos = basePoint + new Vector3(-baseDir * dis + offset, 0, 0);
			break;
		}
		GameObject gap = kidneyLordAI.CreateGameObject(voidSword, pos, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidSword>().Init(kidneyLord, kidneyLord, true,
		                                             baseDir, 0f);
	}

	private void SwordCycle()
	{
		// A random value from -10 to 0, handed to the cycle as its last Init argument.
		float pos = Random.Range(-10f, 0f);

		GameObject gap = kidneyLordAI.CreateGameObject(swordcycle, gameObject.transform.position, new Quaternion()); 
		gap.GetComponent<KidneyLordSwordCycle>().Init(kidneyLord, kidneyLord,
		                                                (int)kidneyLordAI.enemyController.movement.direction.x, pos);
	}

	private void DashGap()
	{
		// Both dash gaps sit at the boss's x on the height of line_dashgap; the two methods differ
		// only in the prefab and the flag passed to Init.
		Vector3 pos = new Vector3(gameObject.transform.position.x, line_dashgap.transform.position.y, 0);
		GameObject gap = kidneyLordAI.CreateGameObject(dashgap, pos, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidGap>().Init(kidneyLord, kidneyLord, true,
		                                             (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
	}

	private void DashGapFinish()
	{
		Vector3 pos = new Vector3(gameObject.transform.position.x, line_dashgap.transform.position.y, 0);
		GameObject gap = kidneyLordAI.CreateGameObject(dashgap_finish, pos, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidGap>().Init(kidneyLord, kidneyLord, false,
		                                           (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
	}

	private void Ultimate()
	{
		int dir = (int)kidneyLordAI.enemyController.movement.direction.x;
		float dis = 4f;
		Vector3 pos = Vector3.zero;
		// Little gaps are the default, and only index 0 swaps in the large ultimateGap.
		GameObject ultgap = ultimatelittlegap;
		// With dir 1 and the boss at x 10, the gaps land at 10, 2, 18, 14 and 6, the last two half
		// a unit below the line_voidsword height. The interval given to StartShot separates index
		// 0 from index 1. Index 1 then sets the interval to zero, so indices 2 to 4 follow on
		// consecutive frames.
		switch(shot_index)
		{
		case 0:
			ultgap = ultimateGap;
			pos = new Vector3(gameObject.transform.position.x, line_voidsword.transform.position.y, 0f);
			break;
		case 1:
			pos = new Vector3(gameObject.transform.position.x - dir * 2 * dis, line_voidsword.transform.position.y, 0f);
			shot_interval = 0f;
			break;
		case 2:
			pos = new Vector3(gameObject.transform.position.x + dir * 2 * dis, line_voidsword.transform.position.y, 0f);
			break;
		case 3:
			pos = new Vector3(gameObject.transform.position.x + dir * dis, line_voidsword.transform.position.y - 0.5f, 0f);
			break;
		case 4:
			pos = new Vector3(gameObject.transform.position.x - dir * dis, line_voidsword.transform.position.y - 0.5f, 0f);
			break;
		}

		GameObject gap = kidneyLordAI.CreateGameObject(ultgap, pos, new Quaternion()); 
		gap.GetComponent<KidneyLordVoidGap>().Init(kidneyLord, kidneyLord, false, dir, 0f);
	}
}
