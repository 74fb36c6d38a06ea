/*
 * Labels one book, tutor or enemy entry by ID, showing "????" until that entry is enabled.
 */
using UnityEngine;

public class UIEye : MonoBehaviour {

	public EyeButtonType buttonType;
	
	public int number;
	
	public int ID;
	public UILabel buttonLabel;
	public UISprite back;

	void Awake(){
	}
	
	void OnEnable(){
	}
	
	public void SetButtonInfo(){
		buttonLabel.text = "????";
		if(buttonType == EyeButtonType.Book){
			// Writes shared data: a book or enemy not on the white list is disabled for every
			// reader.
			if(!GlobalSystemData.IsWhiteListBook(ID)){ 
				EyeDataManager.Instance.GetBookInfo(ID).isEnable = false;

			}
			if(EyeDataManager.Instance.GetBookInfo(ID).isEnable)
				buttonLabel.text = EyeDataManager.Instance.bookData.GetName(ID);
			
			
		}
		else if(buttonType == EyeButtonType.Tutor){
			// Tutor entries are always named, with no enable check.
			buttonLabel.text = EyeDataManager.Instance.tutorData.GetName(ID);
			
		}
		else if(buttonType == EyeButtonType.EnemyInfo){
			
			
			if(!GlobalSystemData.IsWhiteListEnemy(ID)){ 
				EyeDataManager.Instance.GetEnemyStat(ID).isEnable = false;

			}
			if(EyeDataManager.Instance.GetEnemyStat(ID).isEnable)
				buttonLabel.text = EyeDataManager.Instance.enemyData.GetName(ID);
		}
		
	}
	// Use this for initialization
	void Start () {
		// Called in Start, so the ID written to the template by ItemList before Instantiate is
		// already in place.
		SetButtonInfo ();
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void Reset(){
	}
	public enum EyeButtonType{
		None,
		Tutor,
		Book,
		EnemyInfo,
	}
}
