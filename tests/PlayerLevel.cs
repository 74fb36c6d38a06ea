using System.Collections.Generic;
using EasyMotion2D;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// A platform level as its scene holds it: ground, main camera, level bounds, the battle windows the
/// player code reaches, and SpawnPoints with the player prefab (both heroes: logic FSMs, status boxes,
/// sprites with their attack scripts and attack boxes). SpawnPoints creates the player on the level's
/// first frame.
/// </summary>
public static class PlayerLevel
{
	public const string Scene = "Level_90100";

	/// <summary>The moving states of a hero's logic FSM: each is reached from the others by the event of its name.</summary>
	static readonly string[] Moves = { "Stand", "Run", "RunStop", "Jump", "DoubleJump", "Fall", "Land" };
	/// <summary>The other states: each is reached from anywhere by the event of its name.</summary>
	static readonly string[] HeroStates = { "ChangeOut", "ChangeIn", "StartIn", "Respawn", "Die", "Dash", "DashDouble", "Attacked1", "Attacked2", "AttackedBlow",
		"AirAttacked", "HuanSha", "HuanShaQTE", "1A", "2A", "3A", "1B", "0B", "C", "AirC", "GhostB", "GhostBAir", "GhostAirA" };

	public static GameObject Player { get { return DataManager.Instance.player.playerObject; } }
	public static PlatformerController Controller { get { return Player.GetComponent<PlatformerController>(); } }
	public static PlayMakerFSM Hun { get { return Controller.behaviorLogicHun; } }
	public static PlayMakerFSM Shang { get { return Controller.behaviorLogicShang; } }

	static GameObject Prefab;

	/// <summary>Builds the player prefab (then lets the test set it as the editor would), loads the level in
	/// the given mode and runs until the player has started.</summary>
	public static void Load(GameMode mode, System.Action<GameObject> prefab = null, GameObject player = null)
	{
		Prefab = player ?? BuildPlayer("Test/Player");
		if (prefab != null) prefab(Prefab);
		GameMain.Instance.gameMode = mode;
		Engine.LevelLoaded += Build;
		Application.LoadLevel(Scene);
		Engine.Frames(3);
	}

	static void Build(string level)
	{
		if (level != Scene) return;
		Engine.LevelLoaded -= Build;

		GameObject bounds = new GameObject("LevelAttributes");
		bounds.AddComponent<LevelAttributes>().bounds = new Rect(-50, -10, 100, 40);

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

		GameObject die = new GameObject("DieWindow");
		die.AddComponent<PlayMakerFSM>();
		die.AddComponent<DieWindow>().itemLeft = Child(die, "ItemLeft").AddComponent<UILabel>();

		GameObject points = new GameObject("SpawnPoints");
		points.SetActive(false);
		SpawnPoints spawn = points.AddComponent<SpawnPoints>();
		GameObject at = Child(points, "SpawnPoint0");
		at.transform.position = new Vector3(0, 1, 0);
		at.AddComponent<SpawnPoint>();
		spawn.spawnpoints = new[] { at };
		spawn.player = Prefab;
		spawn.player2 = Prefab;
		spawn.playerActLayer = Child(points, "ActLayer");
		spawn.playerActLayer.AddComponent<exLayer>();
		points.SetActive(true);

		UI();
	}

	/// <summary>The battle windows of the UI root that the player code reaches.</summary>
	static void UI()
	{
		TelvoRioUI ui = GameMain.Instance.UI;
		ui.battleWindow = Window<BattleWindow>("BattleWindow", battle =>
		{
			battle.gameObject.AddComponent<PlayMakerFSM>();
			foreach (GameObject label in new[] { battle.Money, battle.SoulPoint, battle.Gold })
			{
				label.AddComponent<UILabel>();
				label.AddComponent<PlayMakerFSM>();
			}
			foreach (GameObject anim in new[] { battle.playerState, battle.HunPoint_UI, battle.ShangPoint_UI })
				anim.AddComponent<Animation>();
			battle.label_Kf.gameObject.AddComponent<Animation>();
		});
		ui.comboQuality = Window<UIComboQuality>("ComboQuality", null);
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

	/// <summary>The player prefab: Hun and Shang on one object, as Single mode plays them.</summary>
	public static GameObject BuildPlayer(string path)
	{
		GameObject root = Engine.NewPrefab(path);
		root.tag = "Player";
		root.AddComponent<CharacterController>();
		root.AddComponent<exLayer>();
		foreach (string fsmName in new[] { "LogicFSMHun", "LogicFSMShang" })
		{
			PlayMakerFSM fsm = root.AddComponent<PlayMakerFSM>();
			fsm.FsmName = fsmName;
			foreach (string state in Moves)
				fsm.Fsm.AddState(state);
			foreach (string from in Moves)
				foreach (string to in Moves)
					fsm.Fsm.AddTransition(from, to, to);
			foreach (string state in HeroStates)
			{
				// A hero leaving hands over control; one coming in (or back) takes it.
				bool? control = state == "ChangeOut" || state == "Die" ? false
					: state == "ChangeIn" || state == "StartIn" || state == "Respawn" ? true : (bool?)null;
				fsm.Fsm.AddState(state, control == null ? new FsmStateAction[0] : new FsmStateAction[] { new Control { value = control.Value } });
				fsm.Fsm.AddGlobalTransition(state, state);
			}
			fsm.FsmVariables.GetFsmBool("CanControl").Value = fsmName == "LogicFSMHun";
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

		GameObject shang = Hero(root, controller, "Shang");
		Shang_attack shangAttack = shang.AddComponent<Shang_attack>();
		shangAttack.player = root;
		shangAttack.shangstatus = Status<ShangStatus>(shang, root);
		shangAttack.attack = Boxes(shang, "attack", 10);
		shangAttack.spAttack = Boxes(shang, "spAttack", 30);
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

	/// <summary>What the graphs' states do with the "CanControl" variable.</summary>
	class Control : FsmStateAction
	{
		public bool value;
		public override void OnEnter()
		{
			Fsm.Variables.GetFsmBool("CanControl").Value = value;
			Finish();
		}
	}
}
