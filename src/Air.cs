/*
 * Level actions that find the scene object named "SpawnPoints" and ask its SpawnPoints component
 * to fade out or reset the music, then finish at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Level)]
public class MusicFadeOut : FsmStateAction {
    public override void OnEnter()
    {
        GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>().FadeOutMusic();
        Finish();
    }
}

[ActionCategory(ActionCategory.Level)]
public class ResetMusic : FsmStateAction
{
    public override void OnEnter()
    {
        GameObject.Find("SpawnPoints").GetComponent<SpawnPoints>().ResetMusic();
        Finish();
    }
}
