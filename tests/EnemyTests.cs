using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class EnemyTests : EnemyTest
{
	// A Dagger of 100 hit points: 70 at the default difficulty (Level1) in chapter 1.
	Dagger NewDagger(Vector3 at)
	{
		GameObject prefab = EnemyPrefab<Dagger, DaggerAI>("Enemy/Dagger", 100);
		prefab.GetComponent<Dagger>().enemyID = 10101;
		prefab.GetComponent<PlayMakerFSM>().Fsm.AddState("ground atked");
		prefab.GetComponent<PlayMakerFSM>().Fsm.AddTransition("ground stand", "AtkedNormal_Ground", "ground atked");
		Dagger dagger = Spawn<Dagger>(prefab, at);
		dagger.enableAI = true;
		Engine.Frame();
		return dagger;
	}

	[Fact]
	public void AHitTakesTheComputedDamageAndTheKillDropsLoot()
	{
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		ItemLoot loot = dagger.GetComponent<ItemLoot>();
		loot.hunPointNum = 25;
		loot.money = 40;
		DataManager.Instance.player.critRate = 100;
		Assert.Equal(70, dagger.curHp);

		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();

		// 10 power x Lv1 x attack 2, doubled by the crit.
		Assert.Equal(30, dagger.curHp);
		Assert.Equal("ground atked", dagger.logicFSM.ActiveStateName);
		Assert.True(Object.FindObjectOfType<DamageNum>().GetComponent<Animation>().IsPlaying("damagenum_crit"));
		Assert.Equal(1, DataManager.Instance.player.comboNum);
		Assert.False(EyeDataManager.Instance.enemyData.enemys[0].isEnable);

		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frames(30);

		Assert.Equal(-10, dagger.curHp);
		Assert.True(EyeDataManager.Instance.enemyData.enemys[0].isEnable);
		Assert.Equal(1, EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes(10101));
		Assert.Equal(15040, DataManager.Instance.player.money);
		Assert.Equal(25, System.Linq.Enumerable.Sum(Object.FindObjectsOfType<HunPoint>(), p => p.hunPointNum));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheMindRunsTheDaggerAtThePlayerThroughItsController()
	{
		Dagger dagger = NewDagger(new Vector3(-10, 0, 0));
		PlayMakerFSM logic = dagger.logicFSM, mind = dagger.enemyAI.mindFSM;
		logic.Fsm.AddState("ground run", new OnGround(), new Move { everyFrame = true });
		logic.Fsm.AddTransition("ground stand", "Run", "ground run");
		mind.Fsm.AddState("run close");
		mind.Fsm.AddState("chase");
		mind.Fsm.AddTransition("wait", "Run", "run close");
		mind.Fsm.AddTransition("run close", "Action", "chase");
		mind.SendEvent("Run");
		Engine.Frames(3);

		Assert.Equal("ground run", logic.ActiveStateName);
		Assert.Equal("chase", mind.ActiveStateName);
		Assert.Equal(1f, dagger.enemyController.movement.direction.x);
		float x = dagger.transform.position.x;
		Engine.Frame();
		Assert.Equal(3f * Engine.FrameTime, dagger.transform.position.x - x, 4);
		Assert.True(dagger.enemyController.moveStateHelper.isGround);
		Assert.Empty(Debug.Errors);
	}
}
