using UnityEngine;

/// <summary>
/// What an enemy leaves to the player who kills it: hun points (scattered by DropHunPoint), coins
/// and, by chance, a health orb. Enemy.Attacked sets killer on the killing hit and the loot drops on
/// the next Update. During an EX burst every hit also drops gold through DropGold.
/// </summary>
public class ItemLoot : MonoBehaviour
{
	//击杀后掉落的魂点
	public int hunPointNum;

	//击杀后掉落的铜钱
	public int money;

	//EX状态下每次受击掉落的金币
	public int gold;

	//击杀后掉落血球的几率（0-1），加上击杀者的extraHpPrecentage
	public float healthPointRatio;

	//血球
	public GameObject healthPoint;

	//击杀者，只会是玩家
	[System.NonSerialized]
	public GameObject killer;

	bool looted;

	void OnEnable()
	{
		// A pooled enemy drops again on its next death.
		killer = null;
		looted = false;
	}

	void Update()
	{
		if(killer != null && !looted)
		{
			looted = true;
			DropHunPoint();
			DropCoins("GameItem/UICoinAnim", money);
			DropHealthPoint();
		}
	}

	public void DropGold()
	{
		DropCoins("GameItem/UIGoldAnim", gold);
	}

	void DropHunPoint()
	{
		if(hunPointNum <= 0)
		{
			return;
		}
		GameObject drop = new GameObject("DropHunPoint");
		DropHunPoint dropHunPoint = drop.AddComponent<DropHunPoint>();
		dropHunPoint.position = transform.position;
		dropHunPoint.owner = killer;
		dropHunPoint.hunPointNum = hunPointNum;
	}

	/// <summary>
	/// A coin in the world; Coins turns it into the UI coin that flies to the HUD and credits the
	/// amount.
	/// </summary>
	void DropCoins(string uiCoin, int amount)
	{
		if(amount <= 0)
		{
			return;
		}
		GameObject drop = new GameObject("Coins");
		drop.transform.position = transform.position;
		drop.AddComponent<BoxCollider>().isTrigger = true;
		Coins coins = drop.AddComponent<Coins>();
		coins.UICoin = Resources.Load(uiCoin) as GameObject;
		coins.money = amount;
	}

	void DropHealthPoint()
	{
		if(healthPoint == null)
		{
			return;
		}
		PlatformerController controller = killer.GetComponent<PlatformerController>();
		float ratio = healthPointRatio;
		if(controller.curPlayer == CurPlayer.Hun)
		{
			ratio += controller.hunStatus.extraHpPrecentage;
		}
		else
		{
			ratio += controller.shangStatus.extraHpPrecentage;
		}
		if(Random.value < ratio)
		{
			GameObject drop = Instantiate(healthPoint, transform.position, new Quaternion()) as GameObject;
			drop.GetComponent<HealthPoint>().playerOwner = controller.thisPlayer;
		}
	}
}
