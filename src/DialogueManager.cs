/*
 * Keeps the most recently constructed DialogueManager in a static field for Instance. On Awake it
 * loads the StringTable asset from Resources at a fixed path.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    private static DialogueManager s_Instance;
    public DialogueManager()
    {
        s_Instance = this;
    }

    static string dir = "GameData/DialogueData";

    public StringTable stringTable;

    void Awake()
    {
        Init();
    }
    public void Init()
    {
        stringTable = Resources.Load(dir, typeof (StringTable)) as StringTable;
    }

    public static DialogueManager Instance
    {
        get { return s_Instance; }
    }
}
