using UnityEngine;

public class GameMain : MonoBehaviour 
{
	static GameMain			s_Instance = null;
	
	//	Game State, for what are you doing
	public GameState		gameState;
	//	game language, english or chinese
	public GameLanguage		gameLanguage;
	//	game difficult, contorl by player choose
	public GameDifficult	s_gameDifficult;
	public GameDifficult	specialGameDifficult;

	//	game mode
	public GameMode			gameMode;
	
	public int				townLevel;

	//	set by player level options
	public float			bossRushTime;
	public bool				bossRushSwitch = false;
	//	player info
	public GameObject		player;
	
	//	element want to reset before loading next level
	public TelvoRioUI			UI;

	//	next level info
	public string			nextSceneName;
	public int				nextSceneID;
	public int				nextTipsIndex;
	public ActPlayer		nextScenePlayer;

	//	Quit game controler
	static bool				isDestroy;

	public string			gameVer;

	//	Global Timescale
	public float				globalTimeScale = 1f;
	public float				effectTimeScale = 1f;
	
	public GameMain()
	{
		
	}
	
	/// <summary>
	/// A duplicate GameMain destroys itself. The survivor persists across scenes and owns every
	/// manager.
	/// </summary>
	void Awake()
	{
		if( s_Instance != null )
		{
			Destroy( gameObject );
			return;
		}
		
		// Must be set before InitGlobalServers. AddComponent runs each manager's Awake at once,
		// and EffectManager.Awake reads GameMain.Instance.
		s_Instance = this;
		
		DontDestroyOnLoad( this );
		
		InitGlobalServers();
		InitGameSystem();

		townLevel = 0;
	}

	void Start()
	{
		Localization.instance.currentLanguage = gameLanguage.ToString ();
		Debug.Log (Localization.instance.currentLanguage);
	}

	void Update()
	{
		// Final speed is global × effect, e.g. 1 × 0.3 = 0.3.
		Time.timeScale = globalTimeScale * effectTimeScale;
	}

	
	
	//	init game data manager
	void InitGlobalServers()
	{
		// event management
		this.gameObject.AddComponent< EventManager >();
		
		// attr stat manager
		this.gameObject.AddComponent< DataManager >();
		
		// we need input for GUI, NPC talking and Player control
		this.gameObject.AddComponent< InputManager >();
		
		this.gameObject.AddComponent< ItemManager >();
		
		this.gameObject.AddComponent< SkillManager >();
		
		this.gameObject.AddComponent< ResourceManager >();
		
		this.gameObject.AddComponent< DialogueManager >();
		
		this.gameObject.AddComponent< LevelManager >();
		
		this.gameObject.AddComponent< AchievementManager >();
		
		this.gameObject.AddComponent< GameDataManager >();
		
		this.gameObject.AddComponent< MallManager >();
		
		this.gameObject.AddComponent< EffectManager >();
		
		this.gameObject.AddComponent< EyeDataManager >();
		
		this.gameObject.AddComponent< SaveDataManager >();
		
		this.gameObject.AddComponent< ConfigManager >();
	}

	void InitGameSystem()
	{
	}
	
	public void UpdateLoadLevelInfo()
	{
		nextSceneName = LevelManager.Instance.levelData.GetLevel( nextSceneID ).levelName;
		nextScenePlayer = LevelManager.Instance.levelData.GetLevel( nextSceneID ).actPlayer;

		// Other ActPlayer values keep the current player.
		if( nextScenePlayer == ActPlayer.HunOnly )			DataManager.Instance.player.curPlayer = CurPlayer.Hun;
		else if( nextScenePlayer == ActPlayer.ShangOnly )	DataManager.Instance.player.curPlayer = CurPlayer.Shang;
	}
	
	//	instance a game object, return this obj (destory setting)
	public GameObject InitGameObject( GameObject obj, Vector3 pos )
	{
		return ( GameObject ) Instantiate(obj,pos,new Quaternion());
	}
	
	//	write some global function here
	public static GameMain Instance
	{
		get
		{
			// Lazily spawns the GameMain prefab. Once a GameMain has been destroyed, isDestroy
			// stops recreation and null is returned.
			if( s_Instance == null && !isDestroy )
			{
				s_Instance = ( ( GameObject ) Instantiate( Resources.Load( "GameItem/GameMain" ) ) ).GetComponent< GameMain >();
				Debug.Log( "create GameMain!" );
			}

			return s_Instance;
		}
	}

	public void OnDestroy()
	{
		isDestroy = true;
	}

	public GameDifficult	gameDifficult
	{
		get
		{
			// For level IDs 90106–90113 and 90117–90126, specialGameDifficult replaces the
			// player's choice. The setter only changes the player's choice.
			if( ( LevelManager.Instance.curLevelID >= 90106 && LevelManager.Instance.curLevelID <= 90113 )
			   || ( LevelManager.Instance.curLevelID >= 90117 && LevelManager.Instance.curLevelID <= 90126 ) )
			{
				return specialGameDifficult;
			}

			return s_gameDifficult;
		}

		set{ s_gameDifficult = value;	}
	}


}
