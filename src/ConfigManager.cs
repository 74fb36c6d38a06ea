/*
 * Keeps the player's settings in a ConfigData object, loaded from an XML file during Awake and
 * applied to the engine in Start, which runs after every Awake. Each property setter stores the
 * new value, applies it at once through Screen, QualitySettings, GameHandler or an event, and then
 * writes the whole file again.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {

	public ConfigData configData;
	
	// 讀取或存取的位置
	private static string xmlDIR = "GlobalSave";
	private static string xmlFile = "Config";
	private SaveLoadManager saveLoadManager;

	#region singleton
	private static ConfigManager s_Instance = null;
	public static ConfigManager Instance {
		get{
			return s_Instance;
		}
	}

	/// <summary>
	/// The constructor sets the singleton, so Instance is the most recently constructed component.
	/// </summary>
	public ConfigManager() {
		s_Instance = this;
	}
	#endregion

	// setter project setting stuff
	public bool isFullScreen {
		get{ return configData.isFullScreen; }
		set{ 
			// The stored width and height are passed again because SetResolution takes the
			// full-screen flag only together with a size.
			Screen.SetResolution( configData.resolutionWidth, configData.resolutionHeight, value );
			configData.isFullScreen = value;
			Save();
		}
	}

	public bool enableEnemyDamage {
		get{ return configData.showEnemyDamage; }
		set{ 
			configData.showEnemyDamage = value;
			Save();
		}
	}
	public bool enablePlayerDamage {
		get{ return configData.showPlayerDamage; }
		set{ 
			configData.showPlayerDamage = value;
			Save();
		}
	}
	public bool enableEnemyHPBar {
		get{ return configData.showEnemyHPBar; }
		set{ 
			configData.showEnemyHPBar = value;

			// Listeners of ToggleEnemyBar receive the new flag through the event args before the
			// file is written.
			BoolEventArgs e = new BoolEventArgs( configData.showEnemyHPBar );
			EventManager.Instance.PostEvent(EventDefine.ToggleEnemyBar, this, e);

			Save();
		}
	}

	/// <summary>
	/// This property has only a setter, so it cannot be read.
	/// </summary>
	public Resolution savedResolution{
		set{
			configData.resolutionWidth = value.width;
			configData.resolutionHeight = value.height;
			Screen.SetResolution( value.width, value.height, configData.isFullScreen );
			Save();
		}
	}
	
	public int savedQualityLevel{
		get{ return configData.qualityLevel; }
		set{ 
			configData.qualityLevel = value;
			QualitySettings.SetQualityLevel(value);
			Save();
		}
	}

	public float savedAudio{
		get{ return configData.audio; }
		set{ 
			configData.audio = value;
			GameHandler.Instance.ChangeGameAudio( value );
			Save();
		}
	}

	public float savedVoice{
		get{ return configData.voice; }
		set{ 
			configData.voice = value;
			GameHandler.Instance.chatVoice.volume = value;
			Save();
		}
	}

	void Awake(){
		Init();
	}

	// 讀進來就把參數設定進去，這樣才能保存使用者的設定
	void Start () {
		ApplayConfig();
	}

	public void ApplayConfig(){
		GameHandler.Instance.chatVoice.volume = configData.voice;
		// Debug builds leave resolution and quality alone, while the voice volume is applied in
		// every build.
		if( !Debug.isDebugBuild ){
			Screen.SetResolution( configData.resolutionWidth, configData.resolutionHeight, configData.isFullScreen );
			QualitySettings.SetQualityLevel(configData.qualityLevel);
		}
		Save();
	}

	public void Init(){
		saveLoadManager = new SaveLoadManager(xmlDIR, xmlFile, false);
		Load();
	}

	#region xml save data management
	public void Save(){
		Debug.Log("Save Config Data");
		saveLoadManager.SerializeObject(configData, typeof(ConfigData));
		saveLoadManager.CreateXML();
	}

	public void Load(){
		if(saveLoadManager.isXMLExit()){
			Debug.Log("Config Load from XML");
			saveLoadManager.LoadXML();
			configData = (ConfigData)saveLoadManager.DeserializeObject(typeof(ConfigData));
		}
		else{
			Debug.Log("Config Load from Asset");
			// With no file, a new ConfigData with its default field values is used; Start then
			// saves it, which creates the file.
			configData = new ConfigData();
		}
	}
	#endregion
}
