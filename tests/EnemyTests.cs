/*
 * Tests enemy combat, AI, bosses, spawning and traps, each in the Level_90100 scene that EnemyTest
 * builds. Enemies come from EnemyPrefab, get the extra PlayMaker states and transitions a test
 * needs, and are cloned with Spawn. Hits are made by switching on PlayerAttack boxes placed at the
 * enemy. The test then steps Engine frames and checks hit points, FSM states, positions and game
 * data. The numbers rest on the difficulty scaling the tests assert: at the default Level1, a
 * Dagger listed at 100 hit points has 70, and a boss listed at 200 has 140.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class EnemyTests : EnemyTest
{
	// A Dagger of 100 hit points: 70 at the default difficulty (Level1) in chapter 1.
	Dagger NewDagger(Vector3 at)
	{
		// enemyID 10101 ties this dagger's kills to enemyData.enemys[0], which the kill checks
		// read.
		GameObject prefab = EnemyPrefab<Dagger, DaggerAI>("Enemy/Dagger", 100);
		prefab.GetComponent<Dagger>().enemyID = 10101;
		prefab.GetComponent<PlayMakerFSM>().Fsm.AddState("ground atked");
		// Gives a normal hit on the ground a state to go to; the first test expects the logic FSM
		// to end up there.
		prefab.GetComponent<PlayMakerFSM>().Fsm.AddTransition("ground stand", "AtkedNormal_Ground", "ground atked");
		Dagger dagger = Spawn<Dagger>(prefab, at);
		dagger.enableAI = true;
		// One frame lets the clone start before the test uses it.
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
		loot.gold = 5;
		// A critRate of 100 makes every hit in this test a crit.
		DataManager.Instance.player.critRate = 100;
		// exStart turns on the EX burst, during which each hit also gives 5 gold (see the gold
		// check below).
		Game.UI.comboQuality.exStart = true;
		Assert.Equal(70, dagger.curHp);

		AttackProperty slash = PlayerAttack(10, dagger.transform.position);
		// The crit effect is set before SetActive, so the crit can place Blood near the dagger.
		slash.critHitEffect.attackedEffect = new[] { new AttackedEffict { attackedEffict = Engine.NewPrefab("Effect/Blood") } };
		slash.gameObject.SetActive(true);
		Engine.Frame();

		// 10 power x Lv1 x attack 2, doubled by the crit.
		Assert.Equal(30, dagger.curHp);
		// Arriving through AtkedNormal_Ground, the transition NewDagger added.
		Assert.Equal("ground atked", dagger.logicFSM.ActiveStateName);
		Assert.True(Object.FindObjectOfType<DamageNum>().GetComponent<Animation>().IsPlaying("damagenum_crit"));
		Assert.True(Vector3.Distance(dagger.transform.position, GameObject.Find("Blood(Clone)").transform.position) <= 0.5f);
		Assert.Equal(1, DataManager.Instance.player.comboNum);
		// One hit adds one to the combo, but the bestiary entry stays locked until the kill.
		Assert.False(EyeDataManager.Instance.enemyData.enemys[0].isEnable);

		// The second hit is also a 40-damage crit, leaving 30 − 40 = −10; the 30 frames give the
		// death and its loot time to play out.
		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frames(30);

		Assert.Equal(-10, dagger.curHp);
		Assert.True(EyeDataManager.Instance.enemyData.enemys[0].isEnable);
		Assert.Equal(1, EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes(10101));
		// 15040 is the loot's 40 on top of the 15000 the player has in this scene.
		Assert.Equal(15040, DataManager.Instance.player.money);
		Assert.Equal(10, DataManager.Instance.player.gold); // 5 for each hit during the EX burst
		// Summed over every HunPoint in the scene: the loot's 25 hun points.
		Assert.Equal(25, System.Linq.Enumerable.Sum(Object.FindObjectsOfType<HunPoint>(), p => p.hunPointNum));
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void TheMindRunsTheDaggerAtThePlayerThroughItsController()
	{
		Dagger dagger = NewDagger(new Vector3(-10, 0, 0));
		PlayMakerFSM logic = dagger.logicFSM, mind = dagger.enemyAI.mindFSM;
		// "ground run" keeps Space at "ground" and runs Move every frame; Run moves the logic from
		// "ground stand" into it.
		logic.Fsm.AddState("ground run", new OnGround(), new Move { everyFrame = true });
		logic.Fsm.AddTransition("ground stand", "Run", "ground run");
		mind.Fsm.AddState("run close");
		FsmBool near = new FsmBool();
		// PlayerInRange writes into the test's own FsmBool, so the test can read the result
		// directly.
		mind.Fsm.AddState("chase", new PlayerInRange { distance = 20f, storeResult = near });
		mind.Fsm.AddTransition("wait", "Run", "run close");
		mind.Fsm.AddTransition("run close", "Action", "chase");
		// Run moves the mind from wait to "run close". The asserts expect the mind to pass Run on
		// to the logic FSM and to move itself on to chase through Action.
		mind.SendEvent("Run");
		Engine.Frames(3);

		Assert.Equal("ground run", logic.ActiveStateName);
		Assert.Equal("chase", mind.ActiveStateName);
		Assert.True(near.Value);
		Assert.Equal(1f, dagger.enemyController.movement.direction.x);
		float x = dagger.transform.position.x;
		Engine.Frame();
		// x grows by 3 units a second times Engine.FrameTime, checked to 4 decimal places.
		Assert.Equal(3f * Engine.FrameTime, dagger.transform.position.x - x, 4);
		Assert.True(dagger.enemyController.moveStateHelper.isGround);

		// A turn in mid-run faces the other way and keeps the motion it had.
		logic.Fsm.AddState("turn", new OnGround(), new Turn { direct = -1 });
		// One frame after Turn is skipped before measuring, so the turn has taken effect.
		logic.Fsm.AddTransition("ground run", "Turn", "turn");
		logic.SendEvent("Turn");
		Engine.Frame();
		x = dagger.transform.position.x;
		Engine.Frame();
		Assert.Equal(-1f, dagger.enemyController.movement.direction.x);
		// The facing is now −1, yet x still grows by 3 × FrameTime: the turn changes only the
		// facing, and the run keeps its old motion.
		Assert.Equal(3f * Engine.FrameTime, dagger.transform.position.x - x, 4);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ABlockFacingTheAttackerStopsLightHitsButNotHeavyOnes()
	{
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		// blockAttack together with the block state puts the dagger on guard.
		dagger.blockAttack = true;
		dagger.logicFSM.Fsm.AddState("block", new OnGround());
		dagger.logicFSM.Fsm.AddTransition("ground stand", "Block", "block");
		dagger.logicFSM.SendEvent("Block");
		AttackProperty slash = PlayerAttack(10, dagger.transform.position);
		slash.attackedType = AttackType.Normal;
		slash.defenseEffect.PsEffect = new[] { Engine.NewPrefab("Effect/Spark") };
		slash.gameObject.SetActive(true);
		Engine.Frame();

		// A Normal hit on the guard does no damage, spawns the defence spark, flags the attacker's
		// PlatformerController and leaves the combo at 0.
		Assert.Equal(70, dagger.curHp);
		Assert.NotNull(GameObject.Find("Spark(Clone)"));
		Assert.True(Player.GetComponent<PlatformerController>().attackBlock);
		Assert.Equal(0, DataManager.Instance.player.comboNum);

		AttackProperty smash = PlayerAttack(10, dagger.transform.position);
		// A Heavy hit gets through the same guard.
		smash.attackedType = AttackType.Heavy;
		smash.gameObject.SetActive(true);
		Engine.Frame();
		Assert.True(dagger.curHp < 70);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void HitsCountOnlyWhileAtkedableAndTheAIOrTestModeIsOn()
	{
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		// With Atkedable false, the hit is ignored.
		dagger.logicFSM.FsmVariables.GetFsmBool("Atkedable").Value = false;
		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(70, dagger.curHp);

		dagger.logicFSM.FsmVariables.GetFsmBool("Atkedable").Value = true;
		// With Atkedable back on but both enableAI and testMode off, the hit is still ignored;
		// turning testMode on then lets the next hit through.
		dagger.enableAI = false;
		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(70, dagger.curHp);

		dagger.testMode = true;
		PlayerAttack(10, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();
		Assert.True(dagger.curHp < 70);
		// A combo of 1 shows that neither earlier hit counted.
		Assert.Equal(1, DataManager.Instance.player.comboNum);
	}

	[Fact]
	public void OverkillStopsAtTheDeadLineWhichEndsFurtherHitsAndScore()
	{
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		// With critRate 0, 200 power gives 400 damage without doubling.
		DataManager.Instance.player.critRate = 0;
		// 140 is twice the 70 hit points, matching 300 for 150 at Level3; curHp is not taken below
		// its negative.
		Assert.Equal(140, dagger.HPdeadline);
		PlayerAttack(200, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();

		// 400 damage on 70 hit points: down to -140, scored as the 210 it could take.
		Assert.Equal(-140, dagger.curHp);
		// 210 is 70 + 140, the damage down to the dead line rather than the full 400.
		Assert.Equal(210, LevelManager.Instance.tempGrade.skillCombo);
		// A second hit on the dead dagger changes nothing: its hit points, the combo and the kill
		// count all stay the same.
		PlayerAttack(200, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frame();
		Assert.Equal(-140, dagger.curHp);
		Assert.Equal(1, DataManager.Instance.player.comboNum);
		Assert.Equal(1, EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes(10101));
	}

	[Fact]
	public void AHitThatLeavesExactlyNoLifeIsAKill()
	{
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		dagger.GetComponent<ItemLoot>().money = 40;
		DataManager.Instance.player.critRate = 0;
		int money = DataManager.Instance.player.money;
		// With critRate 0, 35 power gives 70 damage, exactly the dagger's hit points.
		PlayerAttack(35, dagger.transform.position).gameObject.SetActive(true);
		Engine.Frames(30);

		Assert.Equal(0, dagger.curHp);
		Assert.Equal(1, EyeDataManager.Instance.enemyData.GetEnemyTotalKillTimes(10101));
		// The loot's 40 is paid out, so ending at exactly 0 counts as a kill.
		Assert.Equal(money + 40, DataManager.Instance.player.money);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void DifficultyScalesLifeAndMakesTheAIFaster()
	{
		Game.gameDifficult = GameDifficult.Level3;
		Dagger dagger = NewDagger(new Vector3(3, 0, 0));
		Assert.Equal(150, dagger.MaxHp);
		Assert.Equal(150, dagger.curHp);
		Assert.Equal(300, dagger.HPdeadline);
		EnemyAI ai = dagger.enemyAI;
		Assert.True(ai.counterMode && ai.restoreMode);
		// At Level3 the test expects counterMode and restoreMode on and the mind's AttackWeight at
		// 2.
		Assert.Equal(2f, ai.mindFSM.FsmVariables.GetFsmFloat("AttackWeight").Value);

		// Counters: the mind leaves "attacked state" as soon as it gets there.
		ai.mindFSM.Fsm.AddState("attacked state");
		// The mind is expected to send NextStep from "attacked state" within one frame, so it is
		// already found in counter.
		ai.mindFSM.Fsm.AddState("counter");
		ai.mindFSM.Fsm.AddTransition("wait", "Attacked", "attacked state");
		ai.mindFSM.Fsm.AddTransition("attacked state", "NextStep", "counter");
		ai.mindFSM.SendEvent("Attacked");
		Engine.Frame();
		Assert.Equal("counter", ai.mindFSM.ActiveStateName);
	}
}

public class EnemyBossTests : EnemyTest
{
	/// <summary>A boss prefab of 200 hit points whose AI has the one skill.</summary>
	static TAI Boss<TBoss, TAI>(string path, string skill) where TBoss : Enemy where TAI : EnemyAI
	{
		GameObject prefab = EnemyPrefab<TBoss, TAI>(path, 200);
		prefab.GetComponent<TBoss>().rank = Enemy.EnemyRank.Boss;
		TAI ai = prefab.GetComponent<TAI>();
		// The skill name is also a mind state name in both callers ("attack1", "thorn 2"); its
		// cooldown is 5 seconds.
		ai.skillcd = new[] { new SkillCD { skillName = skill, cooldown = 5f } };
		return ai;
	}

	[Fact]
	public void KidneyLordTurnsAngryAtHalfLifeAndFiresItsVoidGap()
	{
		KidneyLordAI_P3 ai = Boss<KidneyLord_P3, KidneyLordAI_P3>("Enemy/KidneyLord", "attack1");
		GameObject prefab = ai.gameObject;
		Wire.Fill(ai, 1);
		Wire.Fill(ai.groupObject.AddComponent<KidneyShotGroup_P3>(), 1);
		KidneyShotGroup_P3 group = ai.groupObject.GetComponent<KidneyShotGroup_P3>();
		group.kidneyLord = prefab;
		// The void gap point sits at −2, 1 from the group; the test expects the gap to appear at
		// (3, 1, 0) with the boss spawned at x 5.
		group.point_voidgap.transform.localPosition = new Vector3(-2, 1, 0);
		ai.moveHelperObject_front.AddComponent<EnemyMoveHelper>();
		ai.moveHelperObject_back.AddComponent<EnemyMoveHelper>();
		group.voidgap = Engine.NewPrefab("Enemy/VoidGap");
		group.voidgap.AddComponent<BoxCollider>();
		group.voidgap.AddComponent<PlayMakerFSM>();
		Wire.Fill(group.voidgap.AddComponent<KidneyLordFlyVoidGap>(), 1);
		group.voidgap.GetComponent<KidneyLordFlyVoidGap>().attack.AddComponent<AttackProperty>();
		group.voidgap.GetComponent<KidneyLordFlyVoidGap>().flySpeed = 5f;
		group.voidgap.GetComponent<KidneyLordFlyVoidGap>().shotDelay = 0.1f;
		PlayMakerFSM logic = prefab.GetComponent<PlayMakerFSM>();
		logic.Fsm.AddState("attack1", new SetShotType { typeIndex = 1 }, new ShotArrow());
		logic.Fsm.AddTransition("ground stand", "Attack1", "attack1");
		// Index 1 is the MindFSM, in the order EnemyPrefab added the two FSMs.
		PlayMakerFSM mind = prefab.GetComponents<PlayMakerFSM>()[1];
		mind.Fsm.AddState("attack1");
		mind.Fsm.AddState("attacking");
		mind.Fsm.AddTransition("wait", "Attack", "attack1");
		mind.Fsm.AddTransition("attack1", "Action", "attacking");
		KidneyLord_P3 boss = Spawn<KidneyLord_P3>(prefab, new Vector3(5, 0, 0));
		boss.enableAI = true;
		// ai is fetched again from the clone; until now it pointed at the prefab's component.
		ai = boss.GetComponent<KidneyLordAI_P3>();
		Engine.Frames(2);
		Assert.Equal(1, boss.logicFSM.FsmVariables.GetFsmInt("Phase").Value);
		Assert.False(ai.angryEffect.activeSelf);

		// 140 hit points at Level1: a hit of 80 leaves 60, under half.
		PlayerAttack(40, boss.transform.position).gameObject.SetActive(true);
		Engine.Frames(2);
		Assert.Equal(60, boss.curHp);
		Assert.Equal(2, ai.currentPhase);
		// Phase 2 is set both on the AI and in the mind FSM's Phase variable, and the angry effect
		// comes on with it.
		Assert.Equal(2, ai.mindFSM.FsmVariables.GetFsmInt("Phase").Value);
		Assert.True(ai.angryEffect.activeSelf);

		// Attack moves the mind to attack1; the logic's attack1 runs SetShotType 1 and ShotArrow,
		// and the void gap that comes out is credited to the boss.
		ai.mindFSM.SendEvent("Attack");
		Engine.Frames(2);
		Assert.Equal("attack1", boss.logicFSM.ActiveStateName);
		Assert.Equal("attacking", ai.mindFSM.ActiveStateName);
		KidneyLordFlyVoidGap gap = Object.FindObjectOfType<KidneyLordFlyVoidGap>();
		Assert.Same(boss.gameObject, gap.attack.GetComponent<AttackProperty>().father);
		Assert.Equal(new Vector3(3, 1, 0), gap.transform.position);
		Engine.Frames(10);
		// The gap has moved below its starting y of 1 after 10 frames.
		Assert.True(gap.transform.position.y < 1f);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void EvilKingRaisesItsThornsAndEntersPhaseThreeWhenPhaseTwoRunsOut()
	{
		EvilKingAI ai = Boss<EvilKing, EvilKingAI>("Enemy/EvilKing", "thorn 2");
		GameObject prefab = ai.gameObject;
		ai.phaseLife = 0.3f;
		// Phase 2 is limited to 1 second; the phase 3 recovery is 10 every 0.5 seconds.
		ai.phase2MaxTime = 1f;
		ai.phase3liferecoverPer = 10f;
		ai.phase3liferecoverInterval = 0.5f;
		ai.evilBugGroup = Wire.Child(prefab, "Bugs");
		EvilBugGroup bugs = ai.evilBugGroup.AddComponent<EvilBugGroup>();
		bugs.evilKing = prefab;
		bugs.bugPoints = new GameObject[0];
		ai.evilThornGroup = Wire.Child(prefab, "Thorns");
		EvilThornGroup thorns = ai.evilThornGroup.AddComponent<EvilThornGroup>();
		thorns.evilKing = prefab;
		// Three thorn points, so three thorns are expected to rise.
		thorns.thornPoints = new[] { Wire.Child(prefab, "T0"), Wire.Child(prefab, "T1"), Wire.Child(prefab, "T2") };
		thorns.thornPrefeb = Engine.NewPrefab("Enemy/EvilThorn");
		thorns.thornPrefeb.AddComponent<exLayer>();
		EvilKingThorn thorn = thorns.thornPrefeb.AddComponent<EvilKingThorn>();
		thorn.attack = Wire.Child(thorns.thornPrefeb, "Attack");
		thorn.attack.AddComponent<AttackProperty>();
		PlayMakerFSM mind = prefab.GetComponents<PlayMakerFSM>()[1];
		mind.Fsm.AddState("thorn 2");
		mind.Fsm.AddTransition("wait", "Thorn", "thorn 2");
		mind.Fsm.AddTransition("thorn 2", "Attacked", "wait");
		EvilKing boss = Spawn<EvilKing>(prefab, new Vector3(5, 0, 0));
		boss.enableAI = true;
		ai = boss.GetComponent<EvilKingAI>();
		Engine.Frames(2);

		ai.mindFSM.SendEvent("Thorn");
		Engine.Frames(2);
		EvilKingThorn[] raised = Object.FindObjectsOfType<EvilKingThorn>();
		Assert.Equal(3, raised.Length);
		Assert.All(raised, t => Assert.Same(boss.gameObject, t.attack.GetComponent<AttackProperty>().father));

		// 140 hit points at Level1: a hit of 80 leaves 60, under 70% but not under 40%.
		PlayerAttack(40, boss.transform.position).gameObject.SetActive(true);
		Engine.Frames(2);
		Assert.Equal(2, ai.currentPhase);
		// 55 more frames outlast the 1-second phase 2, so phase 3 begins without another hit.
		Engine.Frames(55);
		Assert.Equal(3, ai.currentPhase);
		Assert.Equal(3, ai.mindFSM.FsmVariables.GetFsmInt("Phase").Value);
		// RunUntil gives the phase 3 recovery up to 40 frames to lift the hit points above 60.
		Assert.True(Engine.RunUntil(() => boss.curHp > 60, 40));
		Assert.Empty(Debug.Errors);
	}
}

public class EnemySpawnTests : EnemyTest
{
	[Fact]
	public void ABattleSpawnsItsWaveFromThePoolOneAtATimeAndFinishes()
	{
		GameObject dagger = EnemyPrefab<Dagger, DaggerAI>("Enemy/Dagger", 100);
		GameObject pool = new GameObject("SpawnPool");
		pool.SetActive(false);
		// The pool is set up while inactive, with two daggers preloaded.
		pool.AddComponent<SpawnPool>().spawnDataPool.Add(new SpawnData { prefab = dagger, preloadNumber = 2 });
		pool.SetActive(true);
		GameObject point = new GameObject("Point");
		point.transform.position = new Vector3(6, 0, 0);

		PlayMakerFSM battle = new GameObject("Battle").AddComponent<PlayMakerFSM>();
		battle.Fsm.AddState("idle");
		// totalAmount 2 with one first-wave slot, a single spawn point and one enemy kind: one
		// dagger at a time, and Won once both are gone.
		battle.Fsm.AddState("fight", new SpawnEnemyRandom
		{
			totalAmount = 2, spawninterval = 0.1f, maxAmount_firstwave = new[] { new FsmGameObject() },
			commonSpawnpoints = new[] { point }, useResourceSystem = true,
			enemys = new[] { dagger }, weights = new[] { new FsmFloat(1f) }, finishEvent = new FsmEvent("Won")
		});
		battle.Fsm.AddState("won");
		battle.Fsm.AddTransition("idle", "Start", "fight");
		battle.Fsm.AddTransition("fight", "Won", "won");
		Engine.Frame();
		battle.SendEvent("Start");
		Engine.Frames(10);

		Dagger[] daggers = Object.FindObjectsOfType<Dagger>();
		Assert.Single(daggers);
		// The pooled clone stands at the spawn point with its AI on, marked as dynamically created
		// and facing −x.
		Assert.Equal(new Vector3(6, 0, 0), daggers[0].transform.position);
		Assert.True(daggers[0].enableAI && daggers[0].dynamicCreated);
		Assert.Equal(-1f, daggers[0].enemyController.movement.direction.x);
		Assert.Equal(0, ResourceManager.Instance.GetPool("Dagger").idx);

		// Destroying the first dagger brings in the second, and the battle stays in fight until
		// that one is destroyed too.
		Object.Destroy(daggers[0].gameObject);
		Engine.Frames(10);
		Dagger second = Object.FindObjectOfType<Dagger>();
		Assert.NotSame(daggers[0], second);
		Assert.Equal("fight", battle.ActiveStateName);

		Object.Destroy(second.gameObject);
		Engine.Frames(2);
		Assert.Equal("won", battle.ActiveStateName);
		Assert.Empty(Debug.Errors);
	}
}

public class EnemyTrapTests : EnemyTest
{
	/// <summary>An inactive trap with its logic FSM: "stop" waits for Launch, "launch" shoots, then it reloads.</summary>
	static PlayMakerFSM Trap(Vector3 at)
	{
		GameObject trap = new GameObject("Stab");
		trap.SetActive(false);
		trap.transform.position = at;
		PlayMakerFSM fsm = trap.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("stop");
		fsm.Fsm.AddState("launch", new ShotArrow());
		fsm.Fsm.AddState("reload");
		fsm.Fsm.AddTransition("stop", "Launch", "launch");
		// After shooting, launch goes on to reload when it finishes.
		fsm.Fsm.AddTransition("launch", FsmEvent.Finished.Name, "reload");
		return fsm;
	}

	[Fact]
	public void AStabTrapDropsAnArrowThatAPlayerAttackDeflectsIntoTheGround()
	{
		GameObject arrow = Engine.NewPrefab("Trap/Arrow");
		arrow.AddComponent<exLayer>();
		arrow.AddComponent<BoxCollider>().isTrigger = true;
		arrow.AddComponent<Arrow>().hSpeed = 10f;
		GameObject sting = Wire.Child(arrow, "Attack");
		sting.tag = "enemyattack";
		sting.AddComponent<AttackProperty>();

		PlayMakerFSM fsm = Trap(new Vector3(8, 5, 0));
		GameObject trap = fsm.gameObject;
		Stab2AI stab = trap.AddComponent<Stab2AI>();
		stab.Arrow = arrow;
		// A direction of −1 hangs the trap from the ceiling, so it shoots straight down; its wait
		// time shows up in the FSM's WaitTime variable.
		stab.direction = -1;
		stab.waitTime = 2f;
		trap.SetActive(true);
		Engine.Frames(2);

		// Hung from the ceiling (direction -1) it shoots straight down, credited to the trap.
		Arrow shot = Object.FindObjectOfType<Arrow>();
		Assert.Same(trap, shot.GetComponentInChildren<AttackProperty>().father);
		Assert.Equal(2f, fsm.FsmVariables.GetFsmFloat("WaitTime").Value);
		Vector3 at = shot.transform.position;
		Engine.Frame();
		// The arrow falls by hSpeed 10 a second times one frame's time.
		Assert.Equal(at + new Vector3(0, -10f * Engine.FrameTime, 0), shot.transform.position);

		PlayerAttack(10, new Vector3(8, 2, 0)).gameObject.SetActive(true);
		// The attack at (8, 2) meets the falling arrow. The test waits up to 100 frames for its
		// collider to turn off, then expects it to lie right of x 8 and below y −0.4, and to stay
		// there.
		Assert.True(Engine.RunUntil(() => !shot.GetComponent<BoxCollider>().enabled, 100));
		at = shot.transform.position;
		Assert.True(at.x > 8f && at.y < -0.4f);
		Engine.Frame();
		Assert.Equal(at, shot.transform.position);

		// On a wall (StabAI) it shoots sideways, credited to the trap as well.
		GameObject wall = Trap(Vector3.zero).gameObject;
		StabAI side = wall.AddComponent<StabAI>();
		side.Arrow = arrow;
		side.direction = 1;
		wall.SetActive(true);
		Engine.Frames(2);
		// The wall trap's arrow is told apart by its +x direction, since the first arrow is still
		// in the scene.
		Arrow sideShot = System.Array.Find(Object.FindObjectsOfType<Arrow>(), a => a.direction.x == 1);
		Assert.Same(wall, sideShot.GetComponentInChildren<AttackProperty>().father);
		Assert.Empty(Debug.Errors);
	}

	[Fact]
	public void ATrapWithItsAIOnTakesAHitWithoutADefenceRoll()
	{
		GameObject trap = new GameObject("CrossBow");
		trap.SetActive(false);
		trap.tag = "enemy";
		trap.transform.position = new Vector3(3, 0, 0);
		trap.AddComponent<BoxCollider>();
		PlayMakerFSM logic = trap.AddComponent<PlayMakerFSM>();
		logic.FsmName = "LogicFSM";
		logic.FsmVariables.GetFsmBool("Atkedable").Value = true;
		CrossBow bow = trap.AddComponent<CrossBow>();
		bow.MaxHp = 100;
		bow.enableAI = true;
		trap.SetActive(true);
		Engine.Frame();
		// The baseline is read after one frame, once the trap has started.
		int hp = bow.curHp;

		PlayerAttack(10, trap.transform.position).gameObject.SetActive(true);
		Engine.Frame();
		// Any drop counts; the test asserts no exact damage.
		Assert.True(bow.curHp < hp);
		Assert.Empty(Debug.Errors);
	}
}
