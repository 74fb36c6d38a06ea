using EasyMotion2D;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// A platform level as its scene holds it: ground, main camera, level bounds, the windows the player
/// code reaches, Shang's sword pools, and SpawnPoints with the player prefab (both heroes: logic FSMs,
/// status boxes, sprites with their attack scripts and attack boxes) and the sword group prefab.
/// SpawnPoints creates the player on the level's first frame.
/// </summary>
public static class PlayerLevel
{
	public const string Scene = "Level_90100";

	/// <summary>The moving states of a hero's logic FSM: each is reached from the others by the event of its name.</summary>
	static readonly string[] Moves = { "Stand", "Run", "RunStop", "Jump", "DoubleJump", "Fall", "Land" };
	/// <summary>The other states: each is reached from anywhere by the event of its name.</summary>
	static readonly string[] HeroStates = { "ChangeOut", "ChangeIn", "StartIn", "Respawn", "Die", "Dash", "DashDouble",
		"Attacked1", "Attacked2", "AttackedBlow", "AirAttacked", "HuanSha", "HuanShaQTE", "1A", "2A", "3A", "1B", "2B", "0B",
		"C", "AirC", "GhostB", "GhostBAir", "GhostAirA", "SwordRelease" };

	public static GameObject Player { get { return DataManager.Instance.player.playerObject; } }
	public static PlatformerController Controller { get { return Player.GetComponent<PlatformerController>(); } }
	public static PlayMakerFSM Hun { get { return Controller.behaviorLogicHun; } }
	public static PlayMakerFSM Shang { get { return Controller.behaviorLogicShang; } }

	static GameObject prefab1, prefab2;
	static System.Action extra;
	static string loading;

	/// <summary>Builds the player prefabs (the first with the hero in control of DataManager's player, the
	/// second with Shang) and lets the test set them as the editor would; loads the level in the given mode
	/// and runs until the player has started. scene adds what else the level holds; level is the scene loaded.</summary>
	public static void Load(GameMode mode, System.Action<GameObject> prefab = null, GameObject player = null, System.Action scene = null, string level = Scene)
	{
		extra = scene;
		loading = level;
		prefab1 = player ?? BuildPlayer("Test/Player", DataManager.Instance.player.curPlayer);
		prefab2 = BuildPlayer("Test/Player2", CurPlayer.Shang);
		if (prefab != null)
		{
			prefab(prefab1);
			prefab(prefab2);
		}
		GameMain.Instance.gameMode = mode;
		Engine.LevelLoaded += Build;
		Application.LoadLevel(level);
		Engine.Frames(3);
	}

	static void Build(string level)
	{
		if (level != loading) return;
		Engine.LevelLoaded -= Build;

		new GameObject("LevelAttributes").AddComponent<LevelAttributes>().bounds = new Rect(-50, -10, 100, 40);

		GameObject ground = new GameObject("Ground");
		ground.tag = "ground";
		ground.transform.position = new Vector3(0, -1, 0);
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 2, 10);

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographic = true;
		cam.AddComponent<exLayerMng>();
		cam.AddComponent<PlayMakerFSM>();
		cam.AddComponent<CameraScrolling>();
		CameraFocus focus = cam.AddComponent<CameraFocus>();
		focus.targets = new Transform[1];
		focus.cameraEnemy = Child(cam, "CameraEnemy").AddComponent<Camera>();
		focus.cameraFront = Child(cam, "CameraFront").AddComponent<Camera>();
		focus.cameraPlayer = Child(cam, "CameraPlayer").AddComponent<Camera>();

		Window<DieWindow>("DieWindow", w => w.gameObject.AddComponent<PlayMakerFSM>());
		Window<QTEButtonWindow>("QTEWindow2", w => w.singleButton.AddComponent<QTEButton>().buttonOnePic = Sprite(w.singleButton));
		Pools();

		GameObject points = new GameObject("SpawnPoints");
		points.SetActive(false);
		SpawnPoints spawn = points.AddComponent<SpawnPoints>();
		GameObject at = Child(points, "SpawnPoint0");
		at.transform.position = new Vector3(0, 1, 0);
		at.AddComponent<SpawnPoint>();
		spawn.spawnpoints = new[] { at };
		spawn.player = prefab1;
		spawn.player2 = prefab2;
		spawn.swordGroup = SwordGroup();
		spawn.playerActLayer = Child(points, "ActLayer");
		spawn.playerActLayer.AddComponent<exLayer>();
		points.SetActive(true);

		TelvoRioUI ui = GameMain.Instance.UI;
		ui.battleWindow = Window<BattleWindow>("BattleWindow", battle =>
		{
			battle.gameObject.AddComponent<PlayMakerFSM>();
			foreach (GameObject label in new[] { battle.Money, battle.SoulPoint, battle.Gold })
			{
				label.AddComponent<UILabel>();
				label.AddComponent<PlayMakerFSM>();
			}
			battle.bossHP1.AddComponent<PlayMakerFSM>();
			battle.bossHP2.AddComponent<PlayMakerFSM>();
			foreach (GameObject anim in new[] { battle.playerState, battle.HunPoint_UI, battle.ShangPoint_UI, battle.label_Kf.gameObject })
				anim.AddComponent<Animation>();
		});
		ui.comboQuality = Window<UIComboQuality>("ComboQuality", combo =>
		{
			foreach (GameObject rank in new[] { combo.rankA, combo.rankB, combo.rankC, combo.rankD, combo.rankE, combo.rankS })
				rank.AddComponent<Animation>();
		});
		if (extra != null) extra();
	}

	/// <summary>A window as the scene holds it: its script with the children its fields name, then what the
	/// job adds, awake once all is set.</summary>
	public static T Window<T>(string name, System.Action<T> wire) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T window = go.AddComponent<T>();
		Wire.Fill(window, 3);
		if (wire != null) wire(window);
		go.SetActive(true);
		return window;
	}

	static GameObject Sprite(GameObject parent)
	{
		GameObject pic = Child(parent, "Pic");
		pic.AddComponent<UISprite>();
		return pic;
	}

	/// <summary>The scene's SpawnPool with Shang's light and heavy sword pools.</summary>
	static void Pools()
	{
		GameObject go = new GameObject("SpawnPool");
		go.SetActive(false);
		SpawnPool pool = go.AddComponent<SpawnPool>();
		foreach (string name in new[] { "ShangLightSword", "ShangHeavySword" })
			pool.spawnDataPool.Add(new SpawnData { prefab = Sword(Engine.NewPrefab("Test/" + name), name == "ShangHeavySword"), preloadNumber = 6 });
		go.SetActive(true);
	}

	static GameObject Sword(GameObject go, bool heavy)
	{
		go.AddComponent<PlayMakerFSM>();
		go.AddComponent<SteeringBehaviour>();
		go.AddComponent<ShangSword>().swordType = heavy ? ShangSword.HeavyLight.HeavySword : ShangSword.HeavyLight.LightSword;
		return go;
	}

	/// <summary>The sword group prefab: the swords circling Shang, the defense effects and the attack poses.</summary>
	static GameObject SwordGroup()
	{
		GameObject go = Engine.NewPrefab("Test/SwordGroup");
		ShangSwordGroup group = go.AddComponent<ShangSwordGroup>();
		Wire.Fill(group, 1);
		group.buttonName1 = "Attack";
		group.defenseEffact.AddComponent<PlayMakerFSM>();
		group.heavyDefenseEffact.AddComponent<PlayMakerFSM>();
		for (int i = 0; i < group.lightSwords.Length; i++) group.lightSwords[i] = Sword(Child(go, "Light" + i), false);
		for (int i = 0; i < group.heavySwords.Length; i++) group.heavySwords[i] = Sword(Child(go, "Heavy" + i), true);
		foreach (GameObject[] poses in new[] { group.normalAttack, group.toAirAttack, group.toGroundAttack })
			for (int i = 0; i < poses.Length; i++) poses[i] = Child(go, "Pose");
		return go;
	}

	/// <summary>The player prefab: Hun and Shang on one object, the given one shown and in control.</summary>
	public static GameObject BuildPlayer(string path, CurPlayer first)
	{
		GameObject root = Engine.NewPrefab(path);
		root.tag = "Player";
		root.AddComponent<CharacterController>();
		root.AddComponent<exLayer>();
		foreach (CurPlayer hero in new[] { CurPlayer.Hun, CurPlayer.Shang })
		{
			PlayMakerFSM fsm = root.AddComponent<PlayMakerFSM>();
			fsm.FsmName = "LogicFSM" + hero;
			foreach (string state in Moves)
				fsm.Fsm.AddState(state, state == "Fall" ? new FsmStateAction[] { new Take(hero) } : new FsmStateAction[0]);
			foreach (string from in Moves)
				foreach (string to in Moves)
					fsm.Fsm.AddTransition(from, to, to);
			foreach (string state in HeroStates)
			{
				// A hero leaving hands over control and hides; one coming in (or back) takes it.
				FsmStateAction[] actions = state == "ChangeOut" || state == "Die" ? new FsmStateAction[] { new Control { value = false, hide = state == "ChangeOut" ? hero.ToString() : null } }
					: state == "ChangeIn" || state == "StartIn" || state == "Respawn" ? new FsmStateAction[] { new Control { value = true, show = hero.ToString() }, new Take(hero) }
					: new FsmStateAction[0];
				fsm.Fsm.AddState(state, actions);
				fsm.Fsm.AddGlobalTransition(state, state);
			}
			fsm.FsmVariables.GetFsmBool("CanControl").Value = hero == first;
		}
		PlatformerController controller = root.AddComponent<PlatformerController>();

		GameObject feet = Child(root, "MoveHelper");
		feet.transform.localPosition = new Vector3(0, -1, 0);
		BoxCollider feetBox = feet.AddComponent<BoxCollider>();
		feetBox.isTrigger = true;
		feetBox.size = new Vector3(0.8f, 0.2f, 1);
		feet.AddComponent<MoveHelper>().player = root;

		GameObject hun = Hero(root, controller, "Hun");
		Hun_attack hunAttack = hun.AddComponent<Hun_attack>();
		hunAttack.player = root;
		hunAttack.hunstatus = Status<HunStatus>(hun, root);
		hunAttack.attack = Boxes(hun, "attack", 13);
		hunAttack.spAttack = Boxes(hun, "spAttack", 59);
		hun.SetActive(first == CurPlayer.Hun);

		GameObject shang = Hero(root, controller, "Shang");
		Shang_attack shangAttack = shang.AddComponent<Shang_attack>();
		shangAttack.player = root;
		shangAttack.shangstatus = Status<ShangStatus>(shang, root);
		shangAttack.attack = Boxes(shang, "attack", 10);
		shangAttack.spAttack = Boxes(shang, "spAttack", 30);
		shangAttack.SwordAttPosFront = Child(shang, "SwordAttPosFront");
		shang.SetActive(first == CurPlayer.Shang);
		return root;
	}

	/// <summary>A hero's sprite: the animation that sends the attack events and carries the root motion.</summary>
	static GameObject Hero(GameObject root, PlatformerController controller, string name)
	{
		GameObject sprite = Child(root, name);
		sprite.AddComponent<SpriteRenderer>();
		sprite.AddComponent<SpriteAnimation>();
		sprite.AddComponent<exSpriteAnimation>();
		sprite.AddComponent<EM2DMoveHandler>().player = controller;
		return sprite;
	}

	static GameObject Status<T>(GameObject sprite, GameObject root) where T : MonoBehaviour
	{
		GameObject status = Child(sprite, typeof(T).Name);
		BoxCollider box = status.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1, 2, 1);
		T script = status.AddComponent<T>();
		typeof(T).GetField("player").SetValue(script, root);
		return status;
	}

	static GameObject[] Boxes(GameObject sprite, string name, int count)
	{
		GameObject[] boxes = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject box = Child(sprite, name + i);
			box.tag = "playerattack";
			box.AddComponent<BoxCollider>().isTrigger = true;
			box.AddComponent<AttackProperty>().father = sprite.transform.parent.gameObject;
			box.SetActive(false);
			boxes[i] = box;
		}
		return boxes;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		return Wire.Child(parent, name);
	}

	/// <summary>What the graphs' states do with the "CanControl" variable and the heroes' sprites.</summary>
	class Control : FsmStateAction
	{
		public bool value;
		public string show, hide;
		public override void OnEnter()
		{
			Fsm.Variables.GetFsmBool("CanControl").Value = value;
			if (show != null) Owner.transform.Find(show).gameObject.SetActive(true);
			if (hide != null) Owner.transform.Find(hide).gameObject.SetActive(false);
			Finish();
		}
	}

	/// <summary>Shang's graph hands the sword group SpawnPoints made to Shang_attack (CreatSwordGroup) once
	/// the hero is out.</summary>
	class Take : FsmStateAction
	{
		public CurPlayer hero;
		public Take() { }
		public Take(CurPlayer hero) { this.hero = hero; }
		public override void OnUpdate()
		{
			if (hero == CurPlayer.Shang) Owner.transform.Find("Shang").SendMessage("CreatSwordGroup");
			Finish();
		}
	}

	/// <summary>A goblin as a level holds it (AI off, open to hits): its logic and mind FSMs, controller, HP bar
	/// and damage numbers.</summary>
	public static UnitEnemy Enemy(Vector3 at, int hp)
	{
		if (GameObject.Find("DynamicLayerEnemy") == null) new GameObject("DynamicLayerEnemy").AddComponent<exLayer>();
		GameObject go = new GameObject("Goblin");
		go.SetActive(false);
		go.tag = "enemy";
		go.transform.position = at;
		go.AddComponent<CharacterController>();
		go.AddComponent<exLayer>();
		go.AddComponent<SpriteRenderer>();
		foreach (string name in new[] { "LogicFSM", "MindFSM" })
			go.AddComponent<PlayMakerFSM>().FsmName = name;
		go.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("Atkedable").Value = true;
		go.AddComponent<EnemyController>().moveableUnit = false;
		go.AddComponent<GoblinAI>();
		BattleInfo info = go.AddComponent<BattleInfo>();
		info.enemyHpBar = Engine.NewPrefab("Test/EnemyHpBar");
		Wire.Fill(info.enemyHpBar.AddComponent<EnemyHpBar>(), 1);
		info.damageNumber = Engine.NewPrefab("Test/DamageNum");
		info.damageNumber.AddComponent<Animation>();
		Wire.Fill(info.damageNumber.AddComponent<DamageNum>(), 1);
		UnitEnemy enemy = go.AddComponent<UnitEnemy>();
		enemy.MaxHp = hp;
		enemy.enemyID = 10101;
		enemy.testMode = true;
		go.SetActive(true);
		return enemy;
	}
}
