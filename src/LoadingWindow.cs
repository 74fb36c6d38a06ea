/*
 * Loads scene "Level_01_2": asynchronously at Start, and synchronously on every frame while
 * isLoadOver is true.
 */
using UnityEngine;
using System.Collections;

public class LoadingWindow : MonoBehaviour {
    public bool isLoadOver = false;
    public GameObject backGroundPic;

    public void StartLoadLevel()
    {
        GlobalSystemData.SetActive(backGroundPic, true);
    }
	IEnumerator Start ()
    {
        Debug.Log("start Loading");
        AsyncOperation async = Application.LoadLevelAsync("Level_01_2");
        // Yielding the operation resumes the coroutine only after the async load finishes.
        yield return async;
        Debug.Log("Loading complete");
	}
	
	// Update is called once per frame
	void Update () {

        if (isLoadOver == true)
        {
            Application.LoadLevel("Level_01_2");
        }

	}
}
