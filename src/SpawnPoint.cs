/*
 * A point in a level that both sends the player to the next scene and stores checkpoint data.
 * Entering its trigger changes scene unless NextSceneID is -1. SaveData, called by
 * LockScreenEvent, records play time, position, both characters' HP and killing force, and the
 * current background music on this component. SpawnPoints.ResetMusic later reads that music back.
 */
using UnityEngine;
using Holoville.HOTween;

public class SpawnPoint : MonoBehaviour
{
    public int spawnPointID;

    public int NextSceneID = -1;                //-1代表这是最后一个场景
    public int NextSceneSpawnPointID;
    public int nextTipsIndex = -1;

    public AudioClip backGroundMusicLoop;
    public AudioClip battleMusicLoop;
    public AudioClip backGroundMusicIn;
    public AudioClip battleMusicIn;

    public float backGroundMusicInVolume;
    public float backGroundMusicLoopVolume;
    public float battleMusicInVolume;
    public float battleMusicLoopVolume;

    //save data
    [System.NonSerialized]
    public bool isSaved = false;
    [System.NonSerialized]
    public int saveHunHP;
    [System.NonSerialized]
    public int saveShangHP;
    [System.NonSerialized]
    public int saveHunKF;
    [System.NonSerialized]
    public int saveShangKF;

    // Use this for initialization
    void Start ()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && NextSceneID != -1)
        {
            ChangeScene();
        }
    }

    public void SaveData(bool saveToDisk)
    {
        // isSaved lets each instance save only once, so entering the lock area again does not
        // overwrite the checkpoint.
        if (!isSaved)
        {
            isSaved = true;
            Debug.Log("Auto_Save");

            // Play time is added before lastTime is reset. For example, a lastTime of 100 with 160
            // seconds since startup adds 60 seconds.
            GameDataManager.Instance.AddPlayTime(Time.realtimeSinceStartup - GameDataManager.Instance.gameData.lastTime);
            GameDataManager.Instance.gameData.lastTime = Time.realtimeSinceStartup;

            if (saveToDisk)
            {
                SaveDataManager.Instance.AutoSave();
            }

            //Save position
            DataManager.Instance.player.spawnpointid = spawnPointID;

            saveHunHP = DataManager.Instance.player.hunData.playerdata.cur_hp;
            saveShangHP = DataManager.Instance.player.shangData.playerdata.cur_hp;

            saveHunKF = DataManager.Instance.player.hunData.playerdata.cur_killingforce;
            saveShangKF = DataManager.Instance.player.shangData.playerdata.cur_killingforce;

            // Only the background music is captured here; the battle clip and volume fields keep
            // their inspector values.
            backGroundMusicLoop = GameMain.Instance.GetComponent<GameHandler>().backGroundMusicLoop.clip;
            backGroundMusicLoopVolume = GameMain.Instance.GetComponent<GameHandler>().backGroundMusicLoop.volume;
            backGroundMusicIn = GameMain.Instance.GetComponent<GameHandler>().backGroundMusicIn.clip;
            backGroundMusicInVolume = GameMain.Instance.GetComponent<GameHandler>().backGroundMusicIn.volume;

            EventManager.Instance.PostEvent(EventDefine.Saving, GameMain.Instance.player.gameObject);
        }
    }


    public void ChangeScene()
    {
        // Falls back to GameMain's player when DataManager has none registered.
        GameObject player = DataManager.Instance.player.playerObject;
        if (player == null)
            player = GameMain.Instance.player;
        if (player.GetComponent<PlatformerController>())
        {
            player.GetComponent<PlatformerController>().spawnPointID = NextSceneSpawnPointID;
            DataManager.Instance.player.direction = player.GetComponent<PlatformerController>().movement.direction;
            DataManager.Instance.player.spawnpointid = NextSceneSpawnPointID;
        }
        else
        {
            // The non-platformer case expects a ScrollingController and always records a rightward
            // direction of (1, 0, 0).
            player.GetComponent<ScrollingController>().spawnPointID = NextSceneSpawnPointID;
            DataManager.Instance.player.direction = new Vector3(1, 0, 0);
            DataManager.Instance.player.spawnpointid = NextSceneSpawnPointID;

        }
        GameMain.Instance.nextTipsIndex = nextTipsIndex;
        GameMain.Instance.nextSceneID = NextSceneID;
        // Runs after both nextTipsIndex and nextSceneID are set, so the load info reflects this
        // transition. Control then passes to the main camera's FSM.
        GameMain.Instance.UpdateLoadLevelInfo();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
    }
}
