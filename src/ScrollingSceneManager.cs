/*
 * Builds an endless scrolling backdrop from a set of scene prefabs. Start sums the weights and
 * lines up MAX_SCENES_ONSCREEN segments end to end. Update slides every on-screen segment left.
 * When the player enters any segment after the first, the oldest segment goes back to
 * ResourceManager and a new one is appended after the last. sceneOnScreen stays ordered oldest to
 * newest, and the positioning depends on that order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollingSceneManager : MonoBehaviour
{
    public enum GenerateType
    {
        RandomGenerate,
        SequenceGenerate
    }

    public GenerateType type = GenerateType.SequenceGenerate;
    public float scrollingSpeed = 10.0f;
    public List<GameObject> sceneList = new List<GameObject>();             //存储所有可以生成名字的List
    /// <summary>
    /// weight[i] pairs with sceneList[i] and is read only in RandomGenerate mode.
    /// </summary>
    public List<int> weight = new List<int>();                               //每个场景的权值
    private int totalWeight = 0;                                               //List中权值总和
    public int totalScenes = 15;
    public int MAX_SCENES_ONSCREEN = 4;
    public GameObject houseLayer;                                           
    public GameObject cameraCenter;
    public Vector3 offset = Vector3.zero;
    public List<GameObject> sceneOnScreen = new List<GameObject>();

    void Awake()
    {
    }

    /// <summary>
    /// Each scene is positioned right after it is added, so with an initially empty list, index i
    /// is the newest entry and i-1 is the one before it.
    /// </summary>
    private void InitScene()
    {
        for (int i = 0; i < MAX_SCENES_ONSCREEN; i++)
        {
            AddNextScene();
            UpdateScenePosition(i);
        }
    }

    // Use this for initialization
    void Start()
    {
        totalWeight = 0;
        for (int i = 0; i < weight.Count; i++)
        {
            totalWeight += weight[i];
        }

        InitScene();
    }
    
    // Update is called once per frame
    void Update()
    {
        SceneScrolling();
    }

    private void SceneScrolling()
    {
        foreach (GameObject scene in sceneOnScreen)
        {
            // At scrollingSpeed 10 and a 0.02 s frame, each segment moves 0.2 units left.
            scene.transform.position -= new Vector3(scrollingSpeed * Time.deltaTime, 0, 0); 
        }
    }

    public void AddNextScene(string sceneName)
    {
        GameObject scene = ResourceManager.Instance.RequestResource(sceneName);
        scene.transform.parent = houseLayer.transform;
        scene.transform.localPosition = new Vector3(0, 0, 0);
        GlobalSystemData.SetActiveRecursively(scene, true);
        sceneOnScreen.Add(scene);
    }

    public void AddNextScene()
    {
        if (type == GenerateType.RandomGenerate)
        {
            // The roll runs from 0 to totalWeight-1 and is matched against consecutive weight
            // bands. With weights 2, 5, 3 (total 10) and a roll of 6, the first band fails and
            // leaves 4, which is under 5, so sceneList[1] is chosen.
            int random = Random.Range(0, totalWeight);
            for (int i = 0; i < weight.Count; i++)
            {
                if (random < weight[i])
                {
                    AddNextScene(sceneList[i].name);

                    break;
                }
                else
                {
                    random -= weight[i];
                }
            }
        }
        else if (type == GenerateType.SequenceGenerate)
        {
            // Sequence mode takes the head of sceneList on each call and moves it to the end.
            GameObject next = sceneList[0];
            AddNextScene(next.name);
            sceneList.RemoveAt(0);
            sceneList.Add(next);
        }
    }

    public void DeleteOldestScene()
    {
        // The head is read before it is removed, so the oldest segment is the one handed back.
        ResourceManager.Instance.ReturnResource(sceneOnScreen[0], sceneOnScreen[0].name, false);
        sceneOnScreen.RemoveAt(0);
    }

    public void UpdateScene(GameObject scene)
    {
        int index =  sceneOnScreen.IndexOf(scene);
        // An index of 0 or not found does nothing. Reaching the second or later segment keeps the
        // count constant by dropping one segment and adding one.
        if (index >= 1)
        {
            DeleteOldestScene();
            AddNextScene();
            UpdateScenePosition(sceneOnScreen.Count - 1);
        }
    }

    public void UpdateScenePosition(int i)
    {
        sceneOnScreen[i].transform.position = offset + new Vector3(cameraCenter.transform.position.x, cameraCenter.transform.position.y, houseLayer.transform.position.z);
        if (i > 0)
        {
            // Places the segment so the edges touch. A previous segment at x 0 with length 20 and
            // this one with length 10 give x = 0 + 10 + 5 = 15.
            float x = sceneOnScreen[i - 1].transform.position.x + (sceneOnScreen[i - 1].GetComponent<ScrollingScene>().length / 2) + (sceneOnScreen[i].GetComponent<ScrollingScene>().length / 2);
            sceneOnScreen[i].transform.position = new Vector3(x, offset.y + cameraCenter.transform.position.y, offset.z + houseLayer.transform.position.z); 
        }
    }
}
