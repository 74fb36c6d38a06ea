/*
 * Sets up a level as it starts and handles respawn, restart and exit. Start spawns player one,
 * plus player two in Double or Fight mode. It registers the players with DataManager and GameMain,
 * points the cameras, sets the state to Play and numbers every spawn point by its array index.
 * DataManager's spawnpointid refers to those indices, so GetSpawnPoint and ResetMusic index the
 * array directly. Respawn, restart and exit set GameMain's next scene and then send an event to
 * the main camera's PlayMakerFSM.
 */
using UnityEngine;
using Holoville.HOTween;

public class SpawnPoints : MonoBehaviour
{

    public GameObject[] spawnpoints;
    public GameObject player;
    public GameObject player2;
    public GameObject swordGroup;
    public GameObject playerActLayer;
    public PlayMakerFSM fsm;


    void Awake()
    {
        if (GameMain.Instance == null)
        {
            Debug.Log("new GameMain!");
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Without a player prefab, no player is created and the game state is left alone, but
        // spawn point numbering and music still run.
        if (player)
        {
            GameObject playerCopy1 = (GameObject)Instantiate(player, new Vector3(999, 999, 0), transform.rotation);
            GameObject playerCopy2;
            // copy1 plays Hun as player1 and copy2 plays Shang as player2. copy2 gets its own
            // swordGroup instance through its Shang FSM variable, then its behaviorLogic is
            // switched to that FSM and sent StartIn.
            if (GameMain.Instance.gameMode == GameMode.Double)
            { 
                playerCopy1.GetComponent<PlatformerController>().thisPlayer = ThisPlayer.player1;
                playerCopy1.GetComponent<PlatformerController>().curPlayer = CurPlayer.Hun;
                playerCopy2 = (GameObject)Instantiate(player2, new Vector3(888, 888, 0), transform.rotation);
                playerCopy2.GetComponent<PlatformerController>().thisPlayer = ThisPlayer.player2;
                playerCopy2.GetComponent<PlatformerController>().curPlayer = CurPlayer.Shang;
                playerCopy2.GetComponent<exLayer>().parent = playerActLayer.GetComponent<exLayer>();
                //shanghas own swordGroup
                playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value = (GameObject)Instantiate(swordGroup);
                playerCopy2.GetComponent<PlatformerController>().behaviorLogic = playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang;
                playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang.SendEvent("StartIn");
                DataManager.Instance.player.player2Object = playerCopy2;
            }

            else if (GameMain.Instance.gameMode == GameMode.Fight)
            {
                // Fight mode repeats the Double setup. It also retags every AttackProperty on
                // player two as "playerattack2", including inactive children, and turns player two
                // to face -x.
                playerCopy1.GetComponent<PlatformerController>().thisPlayer = ThisPlayer.player1;
                playerCopy1.GetComponent<PlatformerController>().curPlayer = CurPlayer.Hun;
                playerCopy2 = (GameObject)Instantiate(player2, new Vector3(888, 888, 0), transform.rotation);
                playerCopy2.GetComponent<PlatformerController>().thisPlayer = ThisPlayer.player2;
                playerCopy2.GetComponent<PlatformerController>().curPlayer = CurPlayer.Shang;
                playerCopy2.GetComponent<exLayer>().parent = playerActLayer.GetComponent<exLayer>();
                //shanghas own swordGroup
                playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value = (GameObject)Instantiate(swordGroup);
                playerCopy2.GetComponent<PlatformerController>().behaviorLogic = playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang;
                playerCopy2.GetComponent<PlatformerController>().behaviorLogicShang.SendEvent("StartIn");
                foreach (AttackProperty ap in playerCopy2.GetComponentsInChildren<AttackProperty>(true))
                    ap.tag = "playerattack2";
                playerCopy2.GetComponent<PlatformerController>().movement.direction = new Vector3(-1, 0, 0);
                DataManager.Instance.player.player2Object = playerCopy2;
            }
            playerCopy1.GetComponent<exLayer>().parent = playerActLayer.GetComponent<exLayer>();
            // Scrolling levels skip the Fall event, the single-mode sword group and the camera
            // focus below.
            if(LevelManager.Instance.levelData.GetCurLevel().levelType != LevelType.Scrolling)
            {
                playerCopy1.GetComponent<PlatformerController>().behaviorLogic.SendEvent("Fall");

                //HunHas one SwordGroup
                if (playerCopy1.GetComponent<PlatformerController>()
                    && swordGroup != null
                    && GameMain.Instance.gameMode == GameMode.Single
                    && swordGroup != null)
                {
                    // In Single mode Hun gets a sword group instance, stored in the SwordGroup
                    // variable of behaviorLogicShang.
                    GameObject go = (GameObject)Instantiate(swordGroup);
                    playerCopy1.GetComponent<PlatformerController>().behaviorLogicShang.FsmVariables.GetFsmGameObject("SwordGroup").Value = go;
                }
            }
            
            // SpawnPoint.ChangeScene reads DataManager's player first and falls back to
            // GameMain's, so both are set.
            DataManager.Instance.player.playerObject = playerCopy1;
            GameMain.Instance.player = playerCopy1;
            if(LevelManager.Instance.levelData.GetCurLevel().levelType != LevelType.Scrolling)
            {
                Camera.mainCamera.GetComponent<CameraFocus>().SetFocusObject(playerCopy1, true);
            }
            
            Camera.mainCamera.GetComponent<exLayerMng>().AddDirtyLayer(Camera.mainCamera.GetComponent<exLayerMng>());
            // GetComponentsInChildren also returns the main camera itself, so it and every child
            // camera take the level's cameraSize.
            foreach (Camera camera in Camera.mainCamera.GetComponentsInChildren<Camera>())
            {
				camera.orthographicSize = LevelManager.Instance.levelData.GetCurLevel().cameraSize;
            }

            GameMain.Instance.gameState = GameState.Play;
        }

        // Overwrites any inspector spawnPointID with the array index, so the third element becomes
        // 2.
        for (int i = 0; i < spawnpoints.Length; i++)
        {
            spawnpoints[i].GetComponent<SpawnPoint>().spawnPointID = i;
        }


        fsm = GetComponent<PlayMakerFSM>();

        // Starts the looping track only when a clip is assigned and it is not already playing, so
        // a running track is not restarted.
        if (GameHandler.Instance.backGroundMusicLoop.clip != null && !GameHandler.Instance.backGroundMusicLoop.isPlaying)
        {
            GameHandler.Instance.backGroundMusicLoop.Play();
        }
    }


    public GameObject GetSpawnPoint(int ID)
    {
        // An ID equal to or past the array length logs an error and returns null.
        if (ID >= spawnpoints.Length)
        {
            Debug.Log("Error: SpawnPointID");
            return null;
        }
        return spawnpoints[ID];
    }

    public void RespawnPlayer()
    {
        // Respawn keeps the stored spawnpointid, so the music comes from the last saved point and
        // the current level ID is queued again.
        ResetMusic();
        GameMain.Instance.globalTimeScale = 1;
        GameMain.Instance.effectTimeScale = 1;
        GameMain.Instance.nextSceneID = LevelManager.Instance.levelData.GetCurLevelId();
        GameMain.Instance.UpdateLoadLevelInfo();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
        DataManager.Instance.ResetPlayer();
    }

    public void Restart()
    {
        // Unlike RespawnPlayer, this resets to spawn point 0 before ResetMusic, so the music comes
        // from the first point, and the pending tips index is cleared.
        DataManager.Instance.player.spawnpointid = 0;
        ResetMusic();
        GameMain.Instance.globalTimeScale = 1;
        GameMain.Instance.effectTimeScale = 1;
        GameMain.Instance.nextTipsIndex = -1;
        GameMain.Instance.nextSceneID = LevelManager.Instance.levelData.GetCurLevelId();
        GameMain.Instance.UpdateLoadLevelInfo();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
        DataManager.Instance.ResetPlayer();
    }

    public void ResetLevelData()
    {
        
    }

    public void ResetMusic()
    {
        // spawnpointid must be a valid index into spawnpoints. The clips and volumes read here are
        // those SpawnPoint.SaveData stored, or the inspector values if that point never saved.
        int spawnPointID = DataManager.Instance.player.spawnpointid;
        SpawnPoint sp = spawnpoints[spawnPointID].GetComponent<SpawnPoint>();
        GameMain.Instance.GetComponent<GameHandler>().backGroundMusicLoop.clip = sp.backGroundMusicLoop;
        GameMain.Instance.GetComponent<GameHandler>().backGroundMusicLoop.volume = sp.backGroundMusicLoopVolume;
        GameMain.Instance.GetComponent<GameHandler>().backGroundMusicIn.clip = sp.backGroundMusicIn;
        GameMain.Instance.GetComponent<GameHandler>().backGroundMusicIn.volume = sp.backGroundMusicInVolume;
    }

    public void FadeOutMusic()
    {
        // Skips the fade when GameHandler has no backGroundMusic object; otherwise FadeOut is left
        // to that object's FSM.
        if ((GameMain.Instance.GetComponent<GameHandler>().backGroundMusic != null))
        {
            GameMain.Instance.GetComponent<GameHandler>().backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeOut");
        }
    }

    private static void ResetData()
    {
        #region nextID
        // Picks the scene to return to from fixed groups of current level IDs. IDs outside all
        // three groups go to scene 0.
        if (LevelManager.Instance.curLevelID == 90100 || LevelManager.Instance.curLevelID == 0 || LevelManager.Instance.curLevelID == 90105 || LevelManager.Instance.curLevelID == 90104)
        {
            GameMain.Instance.nextSceneID = 90102;
        }
        else if (LevelManager.Instance.curLevelID == 10804 || LevelManager.Instance.curLevelID == 10805 || LevelManager.Instance.curLevelID == 10806 || LevelManager.Instance.curLevelID == 10807 || LevelManager.Instance.curLevelID == 10809)
        {
            GameMain.Instance.nextSceneID = 90104;
        }
        else if (LevelManager.Instance.curLevelID == 10800 || LevelManager.Instance.curLevelID == 10801 || LevelManager.Instance.curLevelID == 10802 || LevelManager.Instance.curLevelID == 10803 || LevelManager.Instance.curLevelID == 10808)
        {
            GameMain.Instance.nextSceneID = 90105;
        }
        else
        {
            GameMain.Instance.nextSceneID = 0;
        }
        #endregion


        // Exiting also resets the spawn point to 0 and the time scales to 1, clears tips, and
        // restores both characters to full HP, normal status and zero killing force.
        DataManager.Instance.player.spawnpointid = 0;
        GameMain.Instance.globalTimeScale = 1;
        GameMain.Instance.effectTimeScale = 1;
        GameMain.Instance.UpdateLoadLevelInfo();
        GameMain.Instance.nextTipsIndex = -1;
        //Init Player
        DataManager.Instance.player.hunData.playerdata.cur_hp = DataManager.Instance.player.GetMAXHP();
        DataManager.Instance.player.hunData.playerdata.status = PlayerStatus.Normal;
        DataManager.Instance.player.hunData.playerdata.cur_killingforce = 0;
        DataManager.Instance.player.shangData.playerdata.cur_hp = DataManager.Instance.player.GetMAXHP();
        DataManager.Instance.player.shangData.playerdata.status = PlayerStatus.Normal;
        DataManager.Instance.player.shangData.playerdata.cur_killingforce = 0;
    }
    public static void ExitFromMenu()
    {
        // ExitFromMenu and ExitGame share ResetData and differ only in the camera FSM event:
        // "ExitGame" here, "ChangeScene" below.
        ResetData();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ExitGame");
    }

    public static void ExitGame()
    {
        ResetData();
        Camera.mainCamera.GetComponent<PlayMakerFSM>().SendEvent("ChangeScene");
    }

    public void ReloadCurLevel()
    {
        // Reloads the active Unity scene by name instead of going through the camera FSM like the
        // other methods.
        Application.LoadLevel(Application.loadedLevelName);
    }


}
