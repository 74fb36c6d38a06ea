/*
 * Decides once at Start whether this animation button is unlocked, hiding the lock sprite if so,
 * otherwise disabling its FSM event and swapping click sounds to the reject clip.
 */
using UnityEngine;

public class UIAnimation : MonoBehaviour {

	public int animationId;
	public int achievementID = -1;
	public UISprite aniamtionLock;
	public AudioClip audioClipReject;

	// Use this for initialization
	void Start () {
		bool unlocked;
		// Animation 9 unlocks when all levels are defeated; others when achievementID is -1 or
		// that achievement is enabled.
		if (animationId == 9) {
			unlocked = AchievementManager.Instance.achievementData.isAllLevelDefeated();
		} else {
			unlocked = achievementID == -1 || AchievementManager.Instance.achievementData.GetAchievementInfo(achievementID).enable;
		}
		if(unlocked){
			aniamtionLock.enabled = false;
		}
		else{
			GetComponent<UIButtonSendFsmEvent>().enabled = false;
			
			UIButtonSound[] temp =  GetComponents<UIButtonSound>();
			foreach(UIButtonSound effect in temp){
				if(effect.trigger == UIButtonSound.Trigger.OnClick)
				{
					effect.audioClip = audioClipReject;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
