/*
 * Keeps a single player's data for two characters, hun and shang, and saves it to or loads it from
 * two XML files in the same save directory. Awake runs Init, which builds a fresh Player and one
 * SaveLoadManager per file, then calls Load to replace the defaults with saved data. Save writes
 * both files, and ResetPlayer restores the current stats and re-enables the status colliders.
 */
using UnityEngine;
using System.Xml.Serialization;

public class DataManager : MonoBehaviour {

    public Player player;

    private static DataManager s_Instance = null;

    private SaveLoadManager hunSaveLoadManager;
    private SaveLoadManager shangSaveLoadManager;

    public DataManager()
    {
        // Instance points to the most recently constructed DataManager. It is set before Awake, so
        // player and the managers are still null until Init runs.
        s_Instance = this;
    }

    private static string xmlDIR = "Save";
    private static string xmlFile1 = "HunSave";
    private static string xmlFile2 = "ShangSave";

    void Awake(){
        Init ();
    }
       
    public void Init ()
    {
        player = new Player ();
        hunSaveLoadManager = new SaveLoadManager(xmlDIR, xmlFile1, true);
        shangSaveLoadManager = new SaveLoadManager(xmlDIR, xmlFile2, true);
        // Load must come after both managers exist because it reads through them.
        Load ();
    }

    public void UpdateEquipment ()
    {
        player.hunData.UpdateEquip ();
        player.shangData.UpdateEquip ();
    }

    public static DataManager Instance
    {
        get
        {
            return s_Instance;
        }
    }

    public void Save ()
    {
        Debug.Log ("Save Player");

        hunSaveLoadManager.SerializeObject (player.hunData, typeof(HunData));
        hunSaveLoadManager.CreateXML ();

        shangSaveLoadManager.SerializeObject (player.shangData, typeof(ShangData));
        shangSaveLoadManager.CreateXML ();
    }

    public void Load ()
    {
        // Saved data is loaded only when both files exist. If either file is missing, neither is
        // read, so the new Player's data from Init stays and saved and default data are never
        // mixed.
        if (hunSaveLoadManager.isXMLExit () && shangSaveLoadManager.isXMLExit ()) {
            Debug.Log ("Player Load from XML");

            hunSaveLoadManager.LoadXML ();
            player.hunData = (HunData)hunSaveLoadManager.DeserializeObject (typeof(HunData));

            shangSaveLoadManager.LoadXML ();
            player.shangData = (ShangData)shangSaveLoadManager.DeserializeObject (typeof(ShangData));

        } else {

            Debug.Log ("Player Load from Asset");
        }

    }

    public void ResetPlayer ()
    {
        // Hp is refilled to each character's own maximum from GetMAXHP.
        player.hunData.playerdata.cur_hp = player.GetMAXHP (CurPlayer.Hun);
        player.hunData.playerdata.cur_killingforce = 0;
        player.hunData.playerdata.status = PlayerStatus.Normal;
        player.shangData.playerdata.cur_hp = player.GetMAXHP (CurPlayer.Shang);
        player.shangData.playerdata.cur_killingforce = 0;
        player.shangData.playerdata.status = PlayerStatus.Normal;

        if (player.playerObject != null) {
            player.playerObject.GetComponent<PlatformerController> ().shangStatus.GetComponent<BoxCollider> ().enabled = true;
            player.playerObject.GetComponent<PlatformerController> ().hunStatus.GetComponent<BoxCollider> ().enabled = true;    

            // In Double or Fight mode, player2Object's shang collider is re-enabled as well, but
            // its hun collider is left as it is.
            if (GameMain.Instance.gameMode == GameMode.Double || GameMain.Instance.gameMode == GameMode.Fight) {
                player.player2Object.GetComponent<PlatformerController> ().shangStatus.GetComponent<BoxCollider> ().enabled = true;
            }
        }    
          
    }
}
