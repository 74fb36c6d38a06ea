using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// A level scene for the enemy jobs, built as the editor would have: camera, HUD, layers, the
/// scene's SpawnPoints with a player prefab, and the loot prefabs. The test boots, loads
/// Level_90100 and lets SpawnPoints bring the player in.
/// </summary>
public abstract class EnemyTest : GameTest
{
	protected const string Level = "Level_90100";
	protected GameObject Player;

	protected EnemyTest()
	{
		foreach (string p in new[] { "HunPoint0", "HunPoint1", "HunPoint2", "ShangPoint0", "ShangPoint1", "ShangPoint2" })
		{
			GameObject point = Engine.NewPrefab("GameItem/" + p);
			point.AddComponent<PlayMakerFSM>();
			point.AddComponent<HunPoint>().particle = point.AddComponent<ParticleEmitter>();
		}
		foreach (string p in new[] { "UICoinAnim", "UIGoldAnim" })
		{
			GameObject coin = Engine.NewPrefab("GameItem/" + p);
			coin.AddComponent<Animation>();
			UICoinAnim anim = coin.AddComponent<UICoinAnim>();
			anim.coinType = p == "UICoinAnim" ? UICoinAnim.type.Coin : UICoinAnim.type.Gold;
			anim.animationSpeed = 24;
		}
		Game.UI.comboQuality = Wire.Window<UIComboQuality>("ComboQuality");
		Game.UI.comboQuality.windowFsm.Fsm.AddState("Hide");

		Engine.LevelLoaded += BuildLevel;
		Application.LoadLevel(Level);
		Engine.Frames(2);
		Player = DataManager.Instance.player.playerObject;
	}

	void BuildLevel(string level)
	{
		if (level != Level) return;
		GameObject ground = new GameObject("Ground");
		ground.tag = "ground";
		ground.transform.position = new Vector3(0, -1.5f, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 10);
		new GameObject("LevelAttributes").AddComponent<LevelAttributes>().bounds = new Rect(-50, -10, 100, 40);
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<exLayerMng>();
		camera.AddComponent<CameraFocus>().targets = new Transform[2];
		camera.AddComponent<CameraScrolling>();
		camera.AddComponent<PlayMakerFSM>();
		new GameObject("UICamera").AddComponent<Camera>();
		new GameObject("Sprite (money2)").transform.position = new Vector3(100, 100, 0);
		new GameObject("Sprite (gold)").transform.position = new Vector3(100, 100, 0);
		new GameObject("DynamicLayerEnemy").AddComponent<exLayer>();
		new GameObject("DynamicLayer").AddComponent<exLayer>();

		GameObject spawn = new GameObject("SpawnPoints");
		spawn.SetActive(false);
		SpawnPoints points = spawn.AddComponent<SpawnPoints>();
		points.spawnpoints = new[] { Wire.Child(spawn, "SpawnPoint0") };
		points.spawnpoints[0].AddComponent<SpawnPoint>();
		points.playerActLayer = Wire.Child(spawn, "PlayerLayer");
		points.playerActLayer.AddComponent<exLayer>();
		points.player = PlayerPrefab();
		spawn.SetActive(true);
	}

	static GameObject PlayerPrefab()
	{
		GameObject player = Engine.NewPrefab("Player");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<exLayer>();
		player.AddComponent<PlayMakerFSM>().FsmName = "LogicFSMHun";
		player.AddComponent<PlayMakerFSM>().FsmName = "LogicFSMShang";
		GameObject hun = Wire.Child(player, "Hun");
		hun.AddComponent<BoxCollider>();
		hun.AddComponent<HunStatus>().player = player;
		GameObject shang = Wire.Child(player, "Shang");
		shang.AddComponent<BoxCollider>();
		shang.AddComponent<ShangStatus>().player = player;
		Wire.Child(player, "MoveHelper").AddComponent<MoveHelper>();
		player.AddComponent<PlatformerController>();
		return player;
	}

	/// <summary>
	/// An enemy prefab as the editor makes them: body, layer, the LogicFSM and MindFSM (a "ground
	/// stand" state, Atkedable, on the ground), HP bar and damage numbers, controller, the enemy and
	/// its AI, loot, and the ground sensor.
	/// </summary>
	protected static GameObject EnemyPrefab<TEnemy, TAI>(string path, int maxHp) where TEnemy : Enemy where TAI : EnemyAI
	{
		GameObject enemy = Engine.NewPrefab(path);
		enemy.tag = "enemy";
		enemy.AddComponent<CharacterController>();
		enemy.AddComponent<exLayer>();
		PlayMakerFSM logic = enemy.AddComponent<PlayMakerFSM>();
		logic.FsmName = "LogicFSM";
		logic.Fsm.AddState("ground stand", new OnGround());
		logic.FsmVariables.GetFsmBool("Atkedable").Value = true;
		logic.FsmVariables.GetFsmBool("Moveable").Value = true;
		PlayMakerFSM mind = enemy.AddComponent<PlayMakerFSM>();
		mind.FsmName = "MindFSM";
		mind.Fsm.AddState("wait");
		BattleInfo info = enemy.AddComponent<BattleInfo>();
		info.enemyHpBar = Engine.NewPrefab(path + "HpBar");
		Wire.Fill(info.enemyHpBar.AddComponent<EnemyHpBar>(), 1);
		info.damageNumber = Engine.NewPrefab(path + "DamageNum");
		info.damageNumber.AddComponent<Animation>();
		Wire.Fill(info.damageNumber.AddComponent<DamageNum>(), 1);
		enemy.AddComponent<EnemyController>();
		TEnemy body = enemy.AddComponent<TEnemy>();
		body.MaxHp = maxHp;
		body.CanHurt = true;
		body.dynamicCreated = true;
		enemy.AddComponent<TAI>().skillcd = new SkillCD[0];
		enemy.AddComponent<ItemLoot>();
		Wire.Child(enemy, "MoveStateHelper").AddComponent<EnemyMoveStateHelper>();
		return enemy;
	}

	protected static T Spawn<T>(GameObject prefab, Vector3 at) where T : Component
	{
		return ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<T>();
	}

	/// <summary>An attack box of the player: tag playerattack, its AttackProperty fathered by the player.</summary>
	protected AttackProperty PlayerAttack(float minPower, Vector3 at)
	{
		GameObject box = new GameObject("Attack");
		box.SetActive(false);
		box.tag = "playerattack";
		box.transform.position = at;
		box.AddComponent<BoxCollider>().isTrigger = true;
		AttackProperty attack = box.AddComponent<AttackProperty>();
		attack.father = Player;
		attack.minPower = minPower;
		return attack;
	}
}

/// <summary>What the logic FSM's ground states do in the editor's graphs: Space = "ground", every frame.</summary>
public class OnGround : FsmStateAction
{
	public override void OnEnter() { OnUpdate(); }
	public override void OnUpdate() { Fsm.Variables.GetFsmString("Space").Value = "ground"; }
}
