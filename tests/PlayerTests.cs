/*
 * Runs the player code through whole runs of the test level. Each test calls PlayerLevel.Load,
 * optionally with a callback that edits both player prefabs before they spawn and a scene callback
 * that adds objects to the level. It then presses keys through Input, steps frames with Engine,
 * and asserts on FSM states, DataManager's player data and the UI. Hits, buffs and pick-ups are
 * tagged trigger boxes placed on a body, so contact comes from the physics step rather than from
 * direct calls. Every PlayerTests case ends with NoErrors, so any error logged during the run
 * fails it.
 */
using EasyMotion2D;
using HutongGames.PlayMaker;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;
using UnityEngine;
using Xunit;

/// <summary>
/// The assertions count from 400 HP for each hero, the value that hits subtract from and revival
/// restores.
/// </summary>
public class PlayerTests : GameTest
{
	/// <summary>
	/// Builds the failure message from the distinct logged errors, one per line, so an error
	/// repeated every frame is shown only once.
	/// </summary>
	static void NoErrors()
	{
		Assert.True(Debug.Errors.Count == 0, string.Join("\n", System.Linq.Enumerable.Distinct(Debug.Errors)));
	}

	[Fact]
	public void WalksJumpsDoubleJumpsDashesAndFollowsTheRootMotion()
	{
		// Load runs this callback on both player prefabs. The slash clip's EnableMove 1 at its
		// start and EnableMove 0 at 0.45 bracket root keys that carry the root 2 units along x by
		// 0.4.
		PlayerLevel.Load(GameMode.Single, p =>
		{
			p.GetComponent<PlatformerController>().jump.doubleJumpHunEnabled = true;
			SpriteAnimation anim = p.transform.Find("Hun").GetComponent<SpriteAnimation>();
			anim.AddClip("slash", 0.5f, false);
			anim.AddEvent("slash", 0f, "EnableMove", 1);
			anim.AddPositionKey("slash", "root", 0f, Vector2.zero);
			anim.AddPositionKey("slash", "root", 0.4f, new Vector2(2, 0));
			anim.AddEvent("slash", 0.45f, "EnableMove", 0);
		});
		PlatformerController c = PlayerLevel.Controller;
		PlayMakerFSM hun = PlayerLevel.Hun;
		// The spawn point is at y 1 and the ground box's top is at y 0 (centre -1, height 2), so
		// the controller is expected to be resting on it after Load's frames.
		Assert.True(c.controller.isGrounded);
		Vector3 start = c.transform.position;

		// D held for 30 frames must put the graph in Run and move the hero more than one unit.
		// Releasing it and waiting 20 frames must leave RunStop, a state the Moves transitions
		// reach from Run.
		Input.Press(KeyCode.D);
		Engine.Frames(30);
		Assert.Equal("Run", hun.ActiveStateName);
		Assert.True(c.transform.position.x > start.x + 1);
		Input.Release(KeyCode.D);
		Engine.Frames(20);
		Assert.Equal("RunStop", hun.ActiveStateName);

		float ground = c.transform.position.y;
		// After the tap, RunUntil allows up to 100 frames for vertical speed to become
		// non-positive. That is the apex, where a second tap must enter DoubleJump rather than
		// Jump.
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("Jump", hun.ActiveStateName);
		Assert.True(Engine.RunUntil(() => c.movement.verticalSpeed <= 0, 100));
		float apex = c.transform.position.y;
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("DoubleJump", hun.ActiveStateName);
		Assert.True(Engine.RunUntil(() => hun.ActiveStateName == "Land", 200));
		// Checked only after landing: the first jump's apex alone must clear 1.5 units above the
		// height noted before the jump.
		Assert.True(apex > ground + 1.5f);

		Engine.Frames(5);
		float x = c.transform.position.x;
		// The clip is played by hand, and its root motion must carry the controller 2 units along
		// x, compared to one decimal place.
		c.transform.Find("Hun").GetComponent<SpriteAnimation>().Play("slash");
		Engine.Frames(30);
		Assert.Equal(x + 2, c.transform.position.x, 1);

		// U pressed with A held must enter Dash, count one ghost step and start the ghost step
		// cool-down, so its ready() turns false.
		Input.Press(KeyCode.U);
		Input.Press(KeyCode.A);
		Engine.Frames(2);
		Assert.Equal("Dash", hun.ActiveStateName);
		Assert.Equal(1, c.ghoststepcount);
		Assert.False(c.ghoststepCD.ready());

		// A clip's event turns the trail on: the shadow takes the current frame and is left behind.
		GameObject ghost = Engine.NewPrefab("Effect/Ghost");
		ghost.AddComponent<exSprite>();
		exSpriteAnimation frames = c.transform.Find("Hun").GetComponent<exSpriteAnimation>();
		// The shadow list holds only this prefab, so a "Ghost(Clone)" found afterwards can only
		// have come from it.
		frames.gameObject.AddComponent<Shadow>().shadow = new[] { ghost };
		exSpriteAnimClip clip = new exSpriteAnimClip { name = "trail", loop = true };
		clip.frameInfos.Add(new exSpriteAnimClip.FrameInfo { index = 7, length = 1f });
		clip.eventInfos.Add(new exSpriteAnimClip.EventInfo { methodName = "SetEnableNumber", param = 0 });
		frames.animations.Add(clip);
		frames.Play("trail");
		Engine.Frames(3);
		// The clip's single frame has index 7, and the spawned ghost must copy that index from the
		// animation.
		Assert.Equal(7, ghost.GetComponent<exSprite>().index);
		Assert.NotNull(GameObject.Find("Ghost(Clone)"));
		NoErrors();
	}

	[Fact]
	public void HunChainsCombosOnTheAnimationWindowsAndSpendsKillingForceOnSkills()
	{
		// spAttack31 is set up as skill 1 costing 300 killing force. attack0's attack effect
		// supplies the shake time and x amplitude that the asserts expect on the CameraShake
		// graph.
		PlayerLevel.Load(GameMode.Single, p =>
		{
			Transform hun = p.transform.Find("Hun");
			SpriteAnimation anim = hun.GetComponent<SpriteAnimation>();
			anim.AddClip("1A", 0.3f, false);
			// The test taps J only after StartNextAttInput has fired. It then expects the
			// StartNextAtt event to move the graph to 2A, with attack0 already switched off again
			// by AttackEnd.
			anim.AddEvent("1A", 0.02f, "AttackStart", 0);
			anim.AddEvent("1A", 0.04f, "StartNextAttInput");
			anim.AddEvent("1A", 0.1f, "AttackEnd", 0);
			anim.AddEvent("1A", 0.2f, "StartNextAtt", 1);
			anim.AddClip("2A", 0.3f, false);
			anim.AddEvent("2A", 0.04f, "StartNextAttInput");
			anim.AddEvent("2A", 0.2f, "StartNextSpAtt", 2);
			AttackProperty slash = hun.Find("attack0").GetComponent<AttackProperty>();
			slash.attackEffect.Time = 0.2f;
			slash.attackEffect.Delay = 0.5f;
			slash.attackEffect.Shake = new Vector3(0.3f, 0, 0);
			AttackProperty skill = hun.Find("spAttack31").GetComponent<AttackProperty>();
			skill.skillID = 1;
			skill.sp_use = 300;
		});
		// 500 killing force before the combo: the 300 cost of the 2B skill leaves the 200 asserted
		// at the end.
		DataManager.Instance.player.hunData.playerdata.cur_killingforce = 500;
		Transform sprite = PlayerLevel.Player.transform.Find("Hun");
		PlayMakerFSM fsm = PlayerLevel.Hun;
		// The camera shake graph is found by FSM name among the graphs on the booted game object.
		PlayMakerFSM shake = System.Array.Find(Game.GetComponents<PlayMakerFSM>(), f => f.FsmName == "CameraShake");

		// The event moves the graph through its global transition, but the test graphs' attack
		// states carry no actions. The clip must therefore be played by hand for its events to
		// fire.
		fsm.SendEvent("1A");
		sprite.GetComponent<SpriteAnimation>().Play("1A");
		Engine.Frames(3);
		Assert.True(sprite.Find("attack0").gameObject.activeSelf);
		Assert.Equal(0.2f, shake.FsmVariables.GetFsmFloat("time").Value);
		Assert.Equal(0.3f, shake.FsmVariables.GetFsmVector3("pos").Value.x);
		Assert.Equal(0.5f, Time.timeScale);
		Input.Tap(KeyCode.J);
		// RunUntil returns false if 2A is not reached within 30 frames, which fails the assert.
		Assert.True(Engine.RunUntil(() => fsm.ActiveStateName == "2A", 30));
		Assert.False(sprite.Find("attack0").gameObject.activeSelf);

		sprite.GetComponent<SpriteAnimation>().Play("2A");
		Engine.Frames(3);
		// K tapped in 2A after StartNextSpAtt is expected to enter 2B and spend the skill's 300.
		Input.Tap(KeyCode.K);
		Assert.True(Engine.RunUntil(() => fsm.ActiveStateName == "2B", 30));
		Assert.Equal(200, DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun));
		NoErrors();
	}

	[Fact]
	public void TheChangeKeyHandsControlToTheOtherHeroAndPostsChangePlayer()
	{
		PlayerLevel.Load(GameMode.Single);
		object sender = null;
		// The listener keeps the event's sender so the test can check that the event comes from
		// the player object itself.
		EventManager.Instance.RegisterEvent(EventDefine.ChangePlayer, (id, s, e) => sender = s);
		PlatformerController c = PlayerLevel.Controller;

		// Q swaps heroes. Hun's graph enters ChangeOut, whose Control action clears CanControl and
		// hides the Hun sprite. Shang's graph enters ChangeIn, which sets CanControl, shows Shang
		// and runs Take.
		Input.Tap(KeyCode.Q);
		Engine.Frames(3);

		Assert.Same(PlayerLevel.Player, sender);
		Assert.Equal(CurPlayer.Shang, c.curPlayer);
		Assert.Equal(CurPlayer.Shang, DataManager.Instance.player.curPlayer);
		Assert.Same(PlayerLevel.Shang, c.behaviorLogic);
		Assert.Equal("ChangeOut", PlayerLevel.Hun.ActiveStateName);
		Assert.Equal("ChangeIn", PlayerLevel.Shang.ActiveStateName);
		Assert.Equal((int)AppearanceType.Blow, PlayerLevel.Shang.FsmVariables.GetFsmInt("AppearanceType").Value);
		// After the swap the shared cool-down holds Shang's value, the UI gauge drops to about
		// zero, and the bright marker stays off until the gauge refills.
		Assert.Equal(c.changeCDShang, c.changeCD);
		Assert.False(GameMain.Instance.UI.battleWindow.changeBright.activeSelf);
		Assert.InRange(GameMain.Instance.UI.battleWindow.changeTime.sliderValue, 0f, 0.01f);
		NoErrors();
	}

	[Fact]
	public void TheNextSwitchWaitsForTheCoolDownAndNeverGoesToADeadHero()
	{
		PlayerLevel.Load(GameMode.Single);
		PlatformerController c = PlayerLevel.Controller;
		Input.Tap(KeyCode.Q);
		Engine.Frames(3);
		Assert.Equal(CurPlayer.Shang, c.curPlayer);

		// A second Q comes during the cool-down and must be ignored.
		Input.Tap(KeyCode.Q);
		// Steps ten frames short of the cool-down. For example, a changeCD of 3 s at a FrameTime
		// of 1/60 gives 180 - 10 = 170 frames. The next 15 frames then pass its end, and the
		// bright marker turns on.
		Engine.Frames((int)(c.changeCD / Engine.FrameTime) - 10);
		Assert.Equal(CurPlayer.Shang, c.curPlayer);
		Engine.Frames(15);
		Assert.True(GameMain.Instance.UI.battleWindow.changeBright.activeSelf);
		// Marking Hun dead in the data alone must stop a Q from switching back, even though the
		// cool-down is over.
		DataManager.Instance.player.hunData.playerdata.status = PlayerStatus.Die;
		Input.Tap(KeyCode.Q);
		Engine.Frames(3);
		Assert.Equal(CurPlayer.Shang, c.curPlayer);

		// With Hun's status back to Normal, the same Q must hand control back to Hun.
		DataManager.Instance.player.hunData.playerdata.status = PlayerStatus.Normal;
		Input.Tap(KeyCode.Q);
		Engine.Frames(3);
		Assert.Equal(CurPlayer.Hun, c.curPlayer);
		NoErrors();
	}

	/// <summary>An enemy's attack box switched on at the position.</summary>
	static AttackProperty EnemyAttack(Vector3 at, float power)
	{
		// The box is built inactive so that AttackProperty wakes with its tag, position, power and
		// type already set. Activating it where a status box stands gives the overlap the physics
		// step reports as a hit.
		GameObject box = new GameObject("EnemyAttack");
		box.SetActive(false);
		box.tag = "enemyattack";
		box.transform.position = at;
		box.AddComponent<BoxCollider>().isTrigger = true;
		AttackProperty attack = box.AddComponent<AttackProperty>();
		attack.minPower = power;
		attack.attackedType = AttackType.Normal;
		box.SetActive(true);
		return attack;
	}

	[Fact]
	public void AHitTakesHpAndTheLastOneKillsTheHeroIntoTheDieWindow()
	{
		PlayerLevel.Load(GameMode.Single);
		int dead = 0;
		EventManager.Instance.RegisterEvent(EventDefine.PlayerDead, (id, s, e) => dead++);
		PlatformerController c = PlayerLevel.Controller;

		// A power-100 hit costs 50 of Hun's 400 HP, records 50 as damage in the level grade and
		// sends the graph to Attacked1.
		EnemyAttack(c.transform.position, 100);
		Engine.Frames(2);
		Assert.Equal(350, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(50, LevelManager.Instance.tempGrade.damage);
		Assert.Equal("Attacked1", PlayerLevel.Hun.ActiveStateName);

		// A power of 1000 exceeds the 350 HP left. HP must stop at 0, PlayerDead must fire once,
		// the status box collider must be disabled, the die window must open and the game must
		// pause.
		EnemyAttack(c.transform.position, 1000);
		Engine.Frames(2);
		Assert.Equal(0, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(PlayerStatus.Die, DataManager.Instance.player.GetStatus(CurPlayer.Hun));
		Assert.Equal("Die", PlayerLevel.Hun.ActiveStateName);
		Assert.Equal(1, dead);
		Assert.False(c.hunStatus.GetComponent<BoxCollider>().enabled);
		Assert.True(GameObject.Find("DieWindow").GetComponent<DieWindow>().isWindowEnable);
		Assert.Equal(GameState.Pause, GameMain.Instance.gameState);
		Assert.Equal(1, LevelManager.Instance.tempGrade.deathTimes);

		// Nirvana is given one of item 27 before it is called. One frame later full HP, the
		// hurtbox and play state must all be back.
		ItemManager.Instance.GetItemInfo(27).count = 1;
		GameObject.Find("DieWindow").GetComponent<DieWindow>().Nirvana();
		Engine.Frame();
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(PlayerStatus.Normal, DataManager.Instance.player.GetStatus(CurPlayer.Hun));
		Assert.True(c.hunStatus.GetComponent<BoxCollider>().enabled);
		Assert.Equal(GameState.Play, GameMain.Instance.gameState);
		NoErrors();
	}

	[Fact]
	public void InDoubleModeADeadHeroRevivesWhenTheCountdownEnds()
	{
		PlayerLevel.Load(GameMode.Double, p =>
		{
			GameObject countDown = Engine.NewPrefab("Test/CountDown");
			PlayerDieCountDown count = countDown.AddComponent<PlayerDieCountDown>();
			count.number = PlayerLevel.Child(countDown, "Number").AddComponent<UILabel>();
			count.from = 3;
			count.hunGetUp = Engine.NewPrefab("Test/HunGetUp");
			countDown.AddComponent<MoveWithPlayer>();
			// includeInactive finds Hun's status box even when the Hun sprite on this prefab is
			// the inactive one.
			p.GetComponentsInChildren<HunStatus>(true)[0].countDownNum = countDown;
		});
		PlatformerController hun = PlayerLevel.Controller;
		// In Double mode the second player object is Shang, driven as player2, and is expected to
		// start in StartIn.
		PlatformerController shang = DataManager.Instance.player.player2Object.GetComponent<PlatformerController>();
		Assert.Equal(ThisPlayer.player2, shang.thisPlayer);
		Assert.Equal("StartIn", shang.behaviorLogic.ActiveStateName);
		// Keypad6 walks player two right, so the 1000-power box placed on Hun misses Shang, whose
		// HP must stay 400.
		Input.Press(KeyCode.Keypad6);
		Engine.Frames(40);
		Input.Release(KeyCode.Keypad6);
		Assert.True(shang.transform.position.x > hun.transform.position.x + 3);

		EnemyAttack(hun.transform.position, 1000);
		Engine.Frames(2);
		Assert.Equal(PlayerStatus.Die, DataManager.Instance.player.GetStatus(CurPlayer.Hun));
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Shang));
		PlayerDieCountDown countdown = Object.FindObjectOfType<PlayerDieCountDown>();
		Assert.Equal(CurPlayer.Hun, countdown.player);
		// Two more frames let the countdown show its starting value of 3 and sit at Hun's
		// position.
		Engine.Frames(2);
		Assert.Equal("3", countdown.number.text);
		Assert.Equal(hun.transform.position, countdown.transform.position);

		// The countdown is expected to destroy itself when it ends, and Unity's overloaded == null
		// then turns true. Hun must return to 400 HP and 1000 killing force in Respawn.
		Assert.True(Engine.RunUntil(() => countdown == null, 200));
		Assert.Equal(PlayerStatus.Normal, DataManager.Instance.player.GetStatus(CurPlayer.Hun));
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(1000, DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun));
		Assert.Equal("Respawn", hun.behaviorLogic.ActiveStateName);
		Assert.True(hun.hunStatus.GetComponent<BoxCollider>().enabled);
		NoErrors();
	}

	[Fact]
	public void InFightModePlayerTwosHitTakesPlayerOnesHpAndItsKillWins()
	{
		// Shang's attack0 gets power 60 on both prefabs, and the scene callback adds an object
		// named FightDieWindow that holds a graph.
		PlayerLevel.Load(GameMode.Fight, p => p.transform.Find("Shang/attack0").GetComponent<AttackProperty>().minPower = 60,
			scene: () => new GameObject("FightDieWindow").AddComponent<PlayMakerFSM>());
		GameObject two = DataManager.Instance.player.player2Object;
		// Player two stands on player one so that Shang's attack box overlaps Hun's status box.
		// Hun is left with only 10 HP.
		two.transform.position = PlayerLevel.Player.transform.position;
		DataManager.Instance.player.hunData.playerdata.cur_hp = 10;
		Engine.Frame();

		// FireEvent calls the AttackStart 0 animation event directly without playing a clip. In
		// the combo test the same event switches on attack0.
		two.transform.Find("Shang").GetComponent<SpriteAnimation>().FireEvent("AttackStart", 0);
		Engine.Frames(2);
		// One hit must empty Hun, leave Shang whole and count one win for Shang.
		Assert.Equal(0, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Shang));
		Assert.Equal(1, DataManager.Instance.player.shangWin);
		NoErrors();
	}

	/// <summary>A buff box carrying the buff prefab, switched on at the position.</summary>
	static void BuffBox<T>(Vector3 at, BuffType type, System.Action<T> set = null, BuffProperty.BuffTarget target = BuffProperty.BuffTarget.Player) where T : Buff
	{
		// The buff lives on its own prefab and the box only refers to it. set runs while the box
		// is still inactive, so duration and damage are in place before BuffProperty wakes.
		GameObject prefab = Engine.NewPrefab("Test/" + typeof(T).Name);
		T buff = prefab.AddComponent<T>();
		buff.type = type;
		if (set != null) set(buff);
		GameObject box = new GameObject("Buff");
		box.SetActive(false);
		box.tag = "buff";
		box.transform.position = at;
		box.AddComponent<BoxCollider>().isTrigger = true;
		box.AddComponent<BuffProperty>().buff = buff;
		box.GetComponent<BuffProperty>().target = target;
		box.SetActive(true);
	}

	static GameObject Trinket<T>() where T : TrinketEffact
	{
		// A trinket prefab carries only its effect script. The Trinkets object receives these
		// prefabs in the same order as its itemIDs list.
		GameObject prefab = Engine.NewPrefab("Test/" + typeof(T).Name);
		prefab.AddComponent<T>();
		return prefab;
	}

	[Fact]
	public void EquippedTrinketsTakeEffectAndBurnAndPoisonTickThroughTheResistance()
	{
		// The unlocks, item levels and equipment slots are all written before Load, ahead of the
		// Trinkets object that the scene callback adds.
		foreach (int id in new[] { 1, 2, 3, 11, 12 })
		{
			ItemManager.Instance.GetItemInfo(id).isLocked = false;
			ItemManager.Instance.GetItemInfo(id).itemLevel = 1;
		}
		DataManager.Instance.player.hunData.playerdata.playerEquipment[0] = 1;
		DataManager.Instance.player.hunData.playerdata.playerEquipment[1] = 2;
		DataManager.Instance.player.hunData.playerdata.playerEquipment[2] = 11;
		DataManager.Instance.player.hunData.playerdata.playerEquipment[3] = 12;
		DataManager.Instance.player.shangData.playerdata.playerEquipment[0] = 3;
		PlayerLevel.Load(GameMode.Single, scene: () =>
		{
			GameObject go = new GameObject("Trinkets");
			go.SetActive(false);
			Trinkets trinkets = go.AddComponent<Trinkets>();
			trinkets.HunTrinkets = PlayerLevel.Child(go, "Hun");
			trinkets.ShangTrinkets = PlayerLevel.Child(go, "Shang");
			trinkets.itemIDs = new System.Collections.Generic.List<int> { 1, 2, 3, 11, 12 };
			trinkets.trinketEffacts = new System.Collections.Generic.List<GameObject> { Trinket<HunDoubleJump>(), Trinket<IncreaseFireResistance>(), Trinket<IncreasePoisonResistance>(), Trinket<IncreaseHunShaAttack>(), Trinket<IncreaseCoinAcquireRatio>() };
			go.SetActive(true);
		});
		PlatformerController c = PlayerLevel.Controller;
		// Hun's equipped items must show as double jump, extra jump height, fire resistance and a
		// HuanSha modifier of 1.05. Shang's item must give poison resistance, and four trinkets
		// must hang under the Hun group.
		Assert.True(c.jump.doubleJumpHunEnabled);
		Assert.Equal(6f, c.jump.hunExtraHeight);
		Assert.Equal(5f, c.hunStatus.reduceFireDamage);
		Assert.Equal(5f, c.shangStatus.reducePoisonDamage);
		Assert.Equal(1.05f, c.hunHuanShaModifier, 4);
		Assert.Equal(4, GameObject.Find("Trinkets").transform.Find("Hun").childCount);
		// Equipment changed in play keeps the bonuses of the trinkets that are on.
		DataManager.Instance.player.hunData.TakeOffEquip(0);
		// Taking slot 0 off in play must keep the 0.05 coin bonus of a trinket that is still on.
		Assert.Equal(0.05f, DataManager.Instance.player.hunData.playerEquipdata.additionalMoney, 4);

		// A tick of 20 (40 halved on the easiest difficulty) less 5% is 19, every tick.
		BuffBox<DamageOverTime>(c.transform.position, BuffType.Fire, b => b.damagePerSecond = 40);
		Engine.Frames(3);
		DamageOverTime burn = c.hunStatus.GetComponentInChildren<DamageOverTime>();
		// 381 is 400 less one tick of 19. While the burn lasts, its blending colour must tint
		// Hun's sprite.
		Assert.Equal(381, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(burn.blendingColor, c.hunStatus.transform.parent.GetComponent<SpriteRenderer>().color);
		Assert.True(Engine.RunUntil(() => burn == null, 200));
		// Three ticks in all: 400 - 3 × 19 = 343. The sprite colour must be back to white once the
		// buff is gone.
		Assert.Equal(400 - 3 * 19, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Equal(Color.white, c.hunStatus.transform.parent.GetComponent<SpriteRenderer>().color);

		// The fire box is removed before the swap, so Shang, brought in by Q, meets only the
		// poison box. Its ticks must come to the same 19 each through the poison resistance.
		Object.Destroy(GameObject.Find("Buff"));
		Input.Tap(KeyCode.Q);
		Engine.Frames(3);
		BuffBox<DamageOverTime>(c.transform.position, BuffType.Poision, b => b.damagePerSecond = 40);
		Engine.Frames(3);
		DamageOverTime poison = c.shangStatus.GetComponentInChildren<DamageOverTime>();
		Assert.True(Engine.RunUntil(() => poison == null, 200));
		Assert.Equal(400 - 3 * 19, DataManager.Instance.player.GetCurHP(CurPlayer.Shang));
		NoErrors();
	}

	[Fact]
	public void GodFramesAndTheInvincibleBuffKeepOffDamageAndNewBuffs()
	{
		PlayerLevel.Load(GameMode.Single);
		PlatformerController c = PlayerLevel.Controller;
		SpriteAnimation hun = c.transform.Find("Hun").GetComponent<SpriteAnimation>();
		// The God event with parameter 1 must keep a power-100 hit from taking any of the 400 HP.
		// Parameter 0 ends the god frames before the buff part.
		hun.FireEvent("God", 1);
		EnemyAttack(c.transform.position, 100);
		Engine.Frames(2);
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		hun.FireEvent("God", 0);

		// An invincible buff lasting 1 must set playerGod. While it holds, both a hit and a new
		// fire buff must be kept off.
		BuffBox<Invincible>(c.transform.position, BuffType.Invincible, b => b.duration = 1);
		Engine.Frames(2);
		Assert.True(c.playerGod);
		EnemyAttack(c.transform.position, 100);
		BuffBox<DamageOverTime>(c.transform.position, BuffType.Fire);
		Engine.Frames(2);
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		Assert.Null(c.hunStatus.GetComponentInChildren<DamageOverTime>());

		// Once the buff runs out, the same hit must take the usual 50.
		Assert.True(Engine.RunUntil(() => !c.playerGod, 60));
		EnemyAttack(c.transform.position, 100);
		Engine.Frames(2);
		Assert.Equal(350, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		NoErrors();
	}

	[Fact]
	public void ASkillWithoutEnoughKillingForceIsRefusedAndShowsTheGauge()
	{
		PlayerLevel.Load(GameMode.Single, p =>
		{
			Transform hun = p.transform.Find("Hun");
			SpriteAnimation anim = hun.GetComponent<SpriteAnimation>();
			anim.AddClip("1A", 0.3f, false);
			anim.AddEvent("1A", 0.04f, "StartNextAttInput");
			anim.AddEvent("1A", 0.1f, "StartNextSpAtt", 1);
			AttackProperty skill = hun.Find("spAttack30").GetComponent<AttackProperty>();
			skill.skillID = 1;
			skill.sp_use = 300;
		});
		// One short of the 300 cost.
		DataManager.Instance.player.hunData.playerdata.cur_killingforce = 299;
		PlayerLevel.Hun.SendEvent("1A");
		PlayerLevel.Player.transform.Find("Hun").GetComponent<SpriteAnimation>().Play("1A");
		Engine.Frames(3);
		// K after StartNextSpAtt must be refused: the graph stays in 1A, the 299 stays, and the
		// killing force label plays its KFfadeout animation.
		Input.Tap(KeyCode.K);
		Engine.Frames(10);

		Assert.Equal("1A", PlayerLevel.Hun.ActiveStateName);
		Assert.Equal(299, DataManager.Instance.player.GetCurKillingforce(CurPlayer.Hun));
		Assert.True(GameMain.Instance.UI.battleWindow.label_Kf.animation.IsPlaying("KFfadeout"));
		NoErrors();
	}

	[Fact]
	public void TheCameraFollowsThePlayerKeepsToALimitZoneAndRunsAlongATrack()
	{
		CameraLimitEvent zone = null;
		PlayerLevel.Load(GameMode.Single, scene: () =>
		{
			GameObject go = new GameObject("CameraLimit");
			go.SetActive(false);
			// The trigger spans x 15 to 25. Its limit bounds start at x 5 and must replace the
			// level's xMin of -50 while the player is inside.
			go.transform.position = new Vector3(20, 1, 0);
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.GetComponent<BoxCollider>().size = new Vector3(10, 4, 10);
			zone = go.AddComponent<CameraLimitEvent>();
			zone.bounds = new Rect(5, -10, 40, 40);
			go.SetActive(true);
		});
		Transform player = PlayerLevel.Player.transform;
		CameraScrolling cam = Camera.mainCamera.GetComponent<CameraScrolling>();
		Assert.Same(player, cam.target);
		// Load's camera must have the player as its target and an orthographic size of 8.
		Assert.Equal(8f, Camera.mainCamera.orthographicSize);

		Input.Press(KeyCode.D);
		Assert.True(Engine.RunUntil(() => cam.currentLimit == zone, 300));
		Assert.Equal(5f, cam.levelBounds.xMin);
		Input.Release(KeyCode.D);
		// After 150 frames the player must have stopped short of x 17, inside the zone.
		Engine.Frames(150);
		Assert.True(player.position.x < 17);
		// An orthographic camera's half width is size × aspect, so a camera held at the limit's
		// left edge centres at 5 + 8 × aspect. At 16:9 that is about 19.2.
		Assert.Equal(5 + 8 * Camera.mainCamera.aspect, cam.transform.position.x, 1);
		Input.Press(KeyCode.D);
		// Leaving the zone by its far side must clear the limit and bring back the level bounds.
		Assert.True(Engine.RunUntil(() => cam.currentLimit == null, 300));
		Assert.Equal(-50f, cam.levelBounds.xMin);
		Input.Release(KeyCode.D);
		Engine.Frames(100);
		// Once free, the camera must centre on the player again, compared to the nearest unit.
		Assert.Equal(player.position.x, cam.transform.position.x, 0);

		// Two nav points at x 40 and 50 are joined both ways under a tracker of speed 5 and built
		// inactive. Activated next to a CameraCenter, the camera must take the centre as its
		// target, and after 50 frames the centre must be at the midpoint, 45.
		GameObject track = new GameObject("Track");
		track.SetActive(false);
		NavPoint from = PlayerLevel.Child(track, "A").AddComponent<NavPoint>();
		NavPoint to = PlayerLevel.Child(track, "B").AddComponent<NavPoint>();
		from.transform.position = new Vector3(40, 1, 0);
		to.transform.position = new Vector3(50, 1, 0);
		from.nextNavPoint = to;
		to.preNavPoint = from;
		track.AddComponent<CameraTracker>().speed = 5;
		Transform center = new GameObject("Camera Center").AddComponent<CameraCenter>().transform;
		track.SetActive(true);
		Engine.Frames(50);
		Assert.Same(center, cam.target);
		Assert.Equal(45f, center.position.x, 1);
		NoErrors();
	}

	[Fact]
	public void AnAttackMetInTheDashStartsHuanShaAndItsQteInSlowMotion()
	{
		GameObject huansha = Engine.NewPrefab("Test/HuanSha");
		// The HuanSha prefab carries an AttackProperty child, whose father and position the test
		// checks once it is spawned.
		PlayerLevel.Child(huansha, "Cut").AddComponent<AttackProperty>();
		PlayerLevel.Load(GameMode.Single, p =>
		{
			// The first graph on the prefab is Hun's, since BuildPlayer adds Hun's graph before
			// Shang's.
			PlayMakerFSM fsm = p.GetComponents<PlayMakerFSM>()[0];
			fsm.Fsm.AddState("QTE",
				new HuanShaAction { huanshaGameObject = huansha, enemy = fsm.FsmVariables.GetFsmGameObject("HuanShaGameObject") },
				new QTEAction { type = QTEAction.QTEType.SingleButton, buttonName1 = "Attack", timeScale = 0.3f, time = 1f, timeSpan = 0.5f,
					storeResult = new FsmInt(), successEvent = new FsmEvent("Kill"), failedEvent = new FsmEvent("Miss") });
			fsm.Fsm.AddState("Kill");
			// HuanSha's FINISHED leads into QTE. The QTE action's success event Kill leads to the
			// Kill state.
			fsm.Fsm.AddTransition("HuanSha", "FINISHED", "QTE");
			fsm.Fsm.AddTransition("QTE", "Kill", "Kill");
		});
		PlatformerController c = PlayerLevel.Controller;
		Input.Press(KeyCode.U);
		Input.Press(KeyCode.D);
		Engine.Frames(2);
		Input.Release(KeyCode.U);
		Input.Release(KeyCode.D);
		Assert.Equal("Dash", PlayerLevel.Hun.ActiveStateName);

		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(3, 1, 0);
		// The attack's father is an enemy at x 3. Meeting the attack during the dash must start
		// HuanSha instead of taking HP. The cut must spawn at the enemy's x, owned by the player,
		// under a time scale of 0.3.
		EnemyAttack(c.transform.position, 100).father = enemy;
		Engine.Frames(3);
		Assert.Equal("QTE", PlayerLevel.Hun.ActiveStateName);
		Assert.Same(enemy, PlayerLevel.Hun.FsmVariables.GetFsmGameObject("HuanShaGameObject").Value);
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		AttackProperty cut = GameObject.Find("HuanSha(Clone)").GetComponentInChildren<AttackProperty>();
		Assert.Same(PlayerLevel.Player, cut.father);
		Assert.Equal(3f, cut.transform.position.x);
		Assert.Equal(0.3f, Time.timeScale);
		GameObject button = GameObject.Find("QTEWindow2").GetComponent<QTEButtonWindow>().singleButton;
		Assert.True(button.activeSelf);
		// The single button's picture must show "keys_j", the key tapped next to succeed.
		Assert.Equal("keys_j", button.GetComponent<QTEButton>().buttonOnePic.GetComponent<UISprite>().spriteName);

		Input.Tap(KeyCode.J);
		Engine.Frames(2);
		// The QTE is won: the button must hide, god mode must end, and the time scale must climb
		// back to 1 within 200 frames.
		Assert.Equal("Kill", PlayerLevel.Hun.ActiveStateName);
		Assert.False(button.activeSelf);
		Assert.False(c.hunStatus.isGod);
		Assert.True(Engine.RunUntil(() => Time.timeScale == 1, 200));
		NoErrors();
	}

	[Fact]
	public void TheHudShowsHitsOnBothSidesTheComboMeterAndTheBossBar()
	{
		UnitEnemy enemy = null, boss = null;
		PlayerHpBar bar = null;
		PlayerLevel.Load(GameMode.Single, p =>
		{
			AttackProperty slash = p.transform.Find("Hun/attack0").GetComponent<AttackProperty>();
			slash.minPower = 60;
			slash.sp_add = 100;
		}, scene: () =>
		{
			// The enemy at x 0.8 is in reach of attack0. The second enemy far off at x 30 only
			// feeds the second boss bar.
			enemy = PlayerLevel.Enemy(new Vector3(0.8f, 1, 0), 1000);
			boss = PlayerLevel.Enemy(new Vector3(30, 1, 0), 800);
			bar = PlayerLevel.Window<PlayerHpBar>("HunHpBar", b =>
			{
				b.kfAise.AddComponent<ParticleSystem>();
				b.kfBurst.AddComponent<AudioSource>();
			});
			GameMain.Instance.UI.bossHp = PlayerLevel.Window<BossHP>("BossHP", b =>
			{
				b.boss1HP.AddComponent<PlayMakerFSM>();
				b.boss2HP.AddComponent<PlayMakerFSM>();
				b.HpBar1.foreground = b.HpBar1.transform;
				b.HpBar1.gameObject.AddComponent<UISlicedSprite>();
				b.HpBar2.foreground = b.HpBar2.transform;
				b.HpBar2.gameObject.AddComponent<UISlicedSprite>();
			});
		});
		int full = enemy.curHp;
		PlatformerController c = PlayerLevel.Controller;
		c.transform.Find("Hun").GetComponent<SpriteAnimation>().FireEvent("AttackStart", 0);
		Engine.Frames(3);

		int damage = full - enemy.curHp;
		// The test accepts a hit of either 120 or 240 from attack0's power of 60.
		Assert.True(damage == 120 || damage == 240);
		DamageNum number = Object.FindObjectOfType<DamageNum>();
		// The damage number is checked within ±5% of damage × 14, so a 120 hit must print between
		// 1596 and 1764.
		Assert.InRange(int.Parse(number.font.text), damage * 14 * 95 / 100, damage * 14 * 105 / 100);
		EnemyHpBar enemyBar = Object.FindObjectOfType<EnemyHpBar>();
		Assert.Equal((float)enemy.curHp / full, enemyBar.LifeBar.sliderValue);
		UIComboQuality combo = GameMain.Instance.UI.comboQuality;
		// The combo meter must read between 59 and 60 with rank E, and sp_add 100 must fill the
		// killing gauge to 0.1.
		Assert.InRange(combo.comboQuality, 59f, 60f);
		Assert.Equal(ComboRank.RankE, combo.curRank);
		Assert.Equal(0.1f, bar.killingSprite.fillAmount);

		// A boss shown with its own head picture keeps its bar when a second boss is shown.
		BossHP bossHp = GameMain.Instance.UI.bossHp;
		bossHp.ShowTargetHPEX(enemy.gameObject, "head");
		bossHp.ShowTargetHP(boss.gameObject);
		Engine.Frames(2);
		// Each boss bar must show the HP left within its current 500-HP segment. For example, 1000
		// - 120 = 880 gives 380 / 500 = 0.76, and the untouched 800 gives 300 / 500 = 0.6.
		Assert.Equal(enemy.curHp % 500 / 500f, bossHp.HpBar1.sliderValue);
		Assert.Equal("head", bossHp.headSprite1.spriteName);
		Assert.Equal(boss.curHp % 500 / 500f, bossHp.HpBar2.sliderValue);

		EnemyAttack(c.transform.position, 100);
		Engine.Frames(2);
		// A power-100 hit leaves 350 of 400, so Hun's own bar must read 0.875.
		Assert.Equal(350 / 400f, bar.LifeBar.sliderValue);
		NoErrors();
	}

	/// <summary>A pick-up prefab: the script, the FSM that starts its flight and its particles.</summary>
	static GameObject PickUp<T>(string path) where T : Component
	{
		// The particle emitter is capped at 10; the pick-ups below hand it to their particle field
		// themselves.
		GameObject prefab = Engine.NewPrefab(path);
		prefab.AddComponent<PlayMakerFSM>();
		prefab.AddComponent<ParticleEmitter>().maxEmission = 10;
		prefab.AddComponent<T>();
		return prefab;
	}

	[Fact]
	public void AKillDropsHunPointsAndAHealthOrbThatFlyIntoThePlayer()
	{
		HunPoint point = PickUp<HunPoint>("GameItem/HunPoint0").GetComponent<HunPoint>();
		point.particle = point.GetComponent<ParticleEmitter>();
		point.absorbEffictHun = Engine.NewPrefab("Test/Absorb");
		HealthPoint orb = PickUp<HealthPoint>("Test/HealthPoint").GetComponent<HealthPoint>();
		orb.particle = orb.GetComponent<ParticleEmitter>();
		orb.effect = Engine.NewPrefab("Test/Heal");
		// HealthPointPer 10 and an orb ratio of 1 make the orb's drop certain. The heal asserted
		// later is 40 HP.
		orb.HealthPointPer = 10;
		PlayerLevel.Load(GameMode.Single, p => p.transform.Find("Hun/attack0").GetComponent<AttackProperty>().minPower = 60, scene: () =>
		{
			ItemLoot loot = PlayerLevel.Enemy(new Vector3(0.8f, 1, 0), 10).gameObject.AddComponent<ItemLoot>();
			loot.hunPointNum = 3;
			loot.healthPoint = orb.gameObject;
			loot.healthPointRatio = 1;
		});
		PlatformerController c = PlayerLevel.Controller;
		// A hit is placed one unit left, and walking left into it first takes HP to 350, so the
		// orb's heal has room to show.
		EnemyAttack(c.transform.position + Vector3.left, 100);
		Input.Press(KeyCode.A);
		Engine.Frames(5);
		Input.Release(KeyCode.A);
		Engine.Frames(20);
		Assert.Equal(350, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));

		// attack0's power of 60 is enough for the 10-HP enemy, whose loot must drop three hun
		// points.
		c.transform.Find("Hun").GetComponent<SpriteAnimation>().FireEvent("AttackStart", 0);
		Engine.Frames(20);
		HunPoint[] points = Object.FindObjectsOfType<HunPoint>();
		Assert.Equal(3, points.Length);
		// SetStart starts each pick-up's flight. RunUntil then waits up to 300 frames for all of
		// them to be absorbed and gone.
		foreach (HunPoint p in points) p.SetStart();
		Object.FindObjectOfType<HealthPoint>().SetStart();
		Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<HunPoint>().Length == 0 && Object.FindObjectOfType<HealthPoint>() == null, 300));
		Assert.Equal(3, DataManager.Instance.player.GetPoint(CurPlayer.Hun));
		// 350 plus the orb's 40 gives 390.
		Assert.Equal(390, DataManager.Instance.player.GetCurHP(CurPlayer.Hun));
		NoErrors();
	}

	[Fact]
	public void ShangSummonsAttacksAndDefendsWithSwordsAndSpendsKillingForceOnSkills()
	{
		// Set before Load, so the first prefab is built with Shang shown and in control.
		DataManager.Instance.player.curPlayer = CurPlayer.Shang;
		DataManager.Instance.player.shangData.playerdata.cur_killingforce = 150;
		PlayerLevel.Load(GameMode.Single, p =>
		{
			AttackProperty skill = p.transform.Find("Shang/spAttack1").GetComponent<AttackProperty>();
			skill.skillID = 21;
			skill.sp_use = 100;
		});
		Shang_attack shang = PlayerLevel.Player.GetComponentInChildren<Shang_attack>();
		ShangSwordGroup group = shang.swordGroup;
		// Take on Shang's graph must have handed the sword group made by SpawnPoints to
		// Shang_attack. The group must be the object held in the graph's SwordGroup variable.
		Assert.Same(PlayerLevel.Shang.FsmVariables.GetFsmGameObject("SwordGroup").Value, group.gameObject);

		Input.Tap(KeyCode.U);
		Engine.Frames(3);
		// A tap of U must summon one light sword, the group's first. LightSword() then fires it,
		// and the stab sword's graph must get a waitTime of 0.2.
		Assert.Equal(1, group.numberOfLightSword);
		Assert.Same(group.lightSwords[0], group.ActivedLightSwordList[0]);
		shang.LightSword();
		Assert.Equal(0, group.numberOfLightSword);
		ShangSword stab = System.Array.Find(Object.FindObjectsOfType<ShangSword>(), s => s.type == ShangSword.SwordType.SwordAttack);
		Assert.Equal(0.2f, stab.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("waitTime").Value);

		Engine.Frames(50);
		Input.Press(KeyCode.U); // a long hold is no tap and summons nothing
		Engine.Frames(15);
		Input.Release(KeyCode.U);
		Engine.Frames(3);
		Assert.Equal(0, group.numberOfLightSword);
		Input.Tap(KeyCode.U);
		Engine.Frames(3);
		// A fresh tap summons one sword. Holding U with W must then switch the group to Defense
		// and turn that sword into a defence sword.
		Input.Press(KeyCode.U);
		Input.Press(KeyCode.W);
		Engine.Frames(15);
		Assert.Equal(ShangSwordGroup.ShangSwordMode.Defense, group.mode);
		Assert.Equal(ShangSword.SwordType.Defense, group.defenseList[0].GetComponent<ShangSword>().type);
		Input.Release(KeyCode.U);
		Input.Release(KeyCode.W);
		// Releasing both keys must bring the group back to Normal with its one light sword.
		Assert.True(Engine.RunUntil(() => group.mode == ShangSwordGroup.ShangSwordMode.Normal, 60));
		Assert.Equal(1, group.numberOfLightSword);

		// K must enter 0B and spend skill 21's 100 of the 150, leaving 50.
		Input.Tap(KeyCode.K);
		Engine.Frames(3);
		Assert.Equal("0B", PlayerLevel.Shang.ActiveStateName);
		Assert.Equal(50, DataManager.Instance.player.GetCurKillingforce(CurPlayer.Shang));
		NoErrors();
	}

	[Fact]
	public void InSwordDefenceAHitSpendsASwordAndOpensTheCounterInsteadOfTakingHp()
	{
		DataManager.Instance.player.curPlayer = CurPlayer.Shang;
		PlayerLevel.Load(GameMode.Single);
		ShangSwordGroup group = PlayerLevel.Player.GetComponentInChildren<Shang_attack>().swordGroup;
		GameObject button = GameObject.Find("QTEWindow2").GetComponent<QTEButtonWindow>().singleButton;
		Input.Tap(KeyCode.U);
		Engine.Frames(3);
		Input.Press(KeyCode.U);
		Input.Press(KeyCode.W);
		Assert.True(Engine.RunUntil(() => group.mode == ShangSwordGroup.ShangSwordMode.Defense, 20));
		// Exactly one sword guards, from the single tap.
		Assert.Single(group.defenseList);

		// A hit that can start a QTE must spend the guarding sword instead of HP, show the QTE
		// button and drop the group back to Normal.
		EnemyAttack(PlayerLevel.Controller.transform.position, 100).canBeQTE = true;
		Engine.Frames(2);
		Assert.Equal(400, DataManager.Instance.player.GetCurHP(CurPlayer.Shang));
		Assert.Empty(group.defenseList);
		Assert.True(button.activeSelf);
		Assert.Equal(ShangSwordGroup.ShangSwordMode.Normal, group.mode);

		Input.Release(KeyCode.U);
		Input.Release(KeyCode.W);
		// With no sword left and the keys released, the same hit must take HP.
		Engine.Frames(20);
		EnemyAttack(PlayerLevel.Controller.transform.position, 100).canBeQTE = true;
		Engine.Frames(2);
		Assert.True(DataManager.Instance.player.GetCurHP(CurPlayer.Shang) < 400);
		NoErrors();
	}

	[Fact]
	public void BuffsOnAnEnemyHealItAndDoubleItsAttackForTheirTime()
	{
		UnitEnemy enemy = null;
		PlayerLevel.Load(GameMode.Single, p => p.transform.Find("Hun/attack0").GetComponent<AttackProperty>().minPower = 60,
			scene: () => enemy = PlayerLevel.Enemy(new Vector3(0.8f, 1, 0), 1000));
		// One hit first, so the enemy is below its maximum and the heal can show.
		PlayerLevel.Player.transform.Find("Hun").GetComponent<SpriteAnimation>().FireEvent("AttackStart", 0);
		Engine.Frames(2);
		int hurt = enemy.curHp;
		float power = enemy.attackpower;
		BuffBox<Heal>(enemy.transform.position, BuffType.Heal, null, BuffProperty.BuffTarget.Enemy);
		BuffBox<DoubleAttack>(enemy.transform.position, BuffType.DoubleAttack, null, BuffProperty.BuffTarget.Enemy);
		Engine.Frames(3);
		// Each heal tick adds 14, three ticks in all. While the buffs last, attack power must be
		// doubled and the sprite tinted red. Both must return once the buffs are gone.
		Assert.Equal(hurt + 14, enemy.curHp);
		Assert.Equal(power * 2, enemy.attackpower);
		Assert.Equal(Color.red, enemy.GetComponent<SpriteRenderer>().color);
		Assert.True(Engine.RunUntil(() => enemy.GetComponentInChildren<Buff>() == null, 200));
		Assert.Equal(hurt + 3 * 14, enemy.curHp);
		Assert.Equal(power, enemy.attackpower);
		Assert.Equal(Color.white, enemy.GetComponent<SpriteRenderer>().color);
		NoErrors();
	}
}

/// <summary>
/// A scrolling level with a hand-built runner as its player, a case the platform prefab does not
/// cover.
/// </summary>
public class ScrollingPlayerTests : GameTest
{
	[Fact]
	public void JumpsThroughTheLogicFsmAndLandsBackOnTheGround()
	{
		// The runner's graph has only Run and Jump. The Jump event leads into Jump, whose
		// RisingMovement lifts by the vertex (0, 3, 0), and the Land event leads back to Run.
		GameObject runner = Engine.NewPrefab("Test/Runner");
		runner.tag = "Player";
		runner.AddComponent<CharacterController>();
		runner.AddComponent<exLayer>();
		PlayMakerFSM fsm = runner.AddComponent<PlayMakerFSM>();
		fsm.Fsm.AddState("Run");
		fsm.Fsm.AddState("Jump", new DidJump(), new RisingMovement { vetex = new Vector3(0, 3, 0) });
		fsm.Fsm.AddTransition("Run", "Jump", "Jump");
		fsm.Fsm.AddTransition("Jump", "Land", "Run");
		runner.AddComponent<ScrollingController>();
		// The runner is passed as the first player prefab, so Load uses it instead of BuildPlayer,
		// though it still builds the Shang prefab for player two.
		PlayerLevel.Load(GameMode.Single, null, runner, level: "Level_90115");
		Assert.Equal(LevelType.Scrolling, LevelManager.Instance.levelData.GetCurLevel().levelType);

		ScrollingController c = PlayerLevel.Player.GetComponent<ScrollingController>();
		float ground = c.transform.position.y;
		Assert.True(c.controller.isGrounded);
		Input.Tap(KeyCode.I);
		Engine.Frames(2);
		Assert.Equal("Jump", c.logicFSM.ActiveStateName);
		float top = ground;
		// The lambda tracks the highest y reached while waiting for the graph to return to Run,
		// since RunUntil itself returns only whether the condition came true.
		Assert.True(Engine.RunUntil(() => { top = Mathf.Max(top, c.transform.position.y); return c.logicFSM.ActiveStateName == "Run"; }, 300));
		Assert.True(top > ground + 1.5f);
		// The runner must land back at its starting height, compared to two decimal places.
		Assert.Equal(ground, c.transform.position.y, 2);
		// NoErrors is private to PlayerTests, so this class checks the error list directly.
		Assert.Empty(Debug.Errors);
	}
}
