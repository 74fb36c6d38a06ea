/*
 * Shows one achievement's icon from AchievementManager data keyed by itemID, and spins its ring
 * while hovered.
 */
using UnityEngine;

public class UIAchievement : MonoBehaviour {

	[System.NonSerialized]
	public int number;
	
	public int itemID;
	public GameObject buttonLabel;
	public UISprite icon;
	public UISprite ring;

	/// <summary>
	/// Runs at Instantiate, so itemID must already be on the template; ItemList's AddAchievement
	/// sets it there.
	/// </summary>
	void Awake(){
		SetButtonInfo ();
	}

	public void SetButtonInfo(){
		// Writes to shared achievement data: any ID not on the white list becomes disabled for
		// every reader.
		if(!GlobalSystemData.IsWhiteListAchievement(itemID)){
			AchievementManager.Instance.achievementData.GetAchievementInfo(itemID).enable = false;
		}
		
		// The enable flag picks the real icon; a disabled achievement shows "askx".
		if(IsLocked ()){
		icon.spriteName = GetIcon();
		}
		else{
			icon.spriteName = "askx";
		}

		//解决局部图片未找到的问题
		if(icon.spriteName==string.Empty || icon.spriteName == "null"){
			// An empty name or the literal "null" falls back to "trophy_missing".
			icon.spriteName = "trophy_missing";
		}

		icon.MakePixelPerfect();
	}

	public bool IsLocked(){
		return AchievementManager.Instance.achievementData.GetAchievementInfo (itemID).enable;
	}

	public string GetIcon(){
		return AchievementManager.Instance.achievementData.GetAchievementInfo (itemID).picName;
	}

	public void OnHover(bool isOver){
		if(isOver){
			ring.spriteName = "ring_red";
			ring.GetComponent<AutoRotation>().enabled = true;
			
		}
		else{
			ring.spriteName = "ring";
			ring.GetComponent<AutoRotation>().enabled = false;
			ring.gameObject.transform.localEulerAngles = Vector3.zero;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
