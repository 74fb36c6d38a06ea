/*
 * Floating HP bar for an enemy. It starts as a child of the enemy, then detaches and follows it in
 * LateUpdate, placed at the top of its collider plus offSet. Its width is set once from MaxHp.
 * Each Update refreshes the front slider and eases the back one toward it. The ToggleEnemyBar
 * event, registered in Awake and removed in OnDestroy, shows or hides it.
 */
using UnityEngine;

public class EnemyHpBar : MonoBehaviour {
	
	GameObject go;
	Enemy enemy;
	[System.NonSerialized]
	public int hp = -1;
	[System.NonSerialized]
	public int cur_hp;
	public Vector3 offSet = new Vector3(0, 1.5f, 0);
	
	public UISlider LifeBar;
	public UISlider LifeBarBack;
	public UISlicedSprite hpBack;
	public UISlicedSprite hpFront;	
	public UISlicedSprite hpBarBack;
	public UISlicedSprite hpBarFront;
	
	public BoxCollider bodyBox;
	
	private Vector3 reletivePos = Vector3.zero;
	private bool isCreated = false;
	
	void Awake() {
		EventManager.Instance.RegisterEvent(EventDefine.ToggleEnemyBar, ToggleEnemyBar, ConfigManager.Instance);
	}
	
	void OnEnable() {
		if (isCreated) {
			//get target
			go = transform.parent.gameObject;
			
			if (go.GetComponent<BoxCollider>()) {
				// Offset to the top of the box: its center plus half its height.
				reletivePos = go.GetComponent<BoxCollider>().center + new Vector3(0, go.GetComponent<BoxCollider>().size.y/2, 0);
			}
			else {
				reletivePos = bodyBox.center + new Vector3(0, bodyBox.size.y/2, 0);
			}
			
			
			transform.parent = null;
			
			//attach event
			enemy = go.GetComponent<Enemy>();
			hp = enemy.MaxHp;
			cur_hp = enemy.curHp;
		}
	}
	
	void Start () {
		
		// Unity calls OnEnable before Start, while isCreated is still false, so the first setup
		// runs from here.
		if (!isCreated) {
			isCreated = true;
			OnEnable();
		}
		
		// For MaxHp 100 this gives 13 × 4.6 ≈ 59.9, truncated to 59, before ENEMY_HP_BACK_LENGTH
		// is taken off. The difference is added to every bar part and may be negative.
		float width = 13.0f * (Mathf.Log((float)enemy.MaxHp));
		int size = (int)width - GlobalSystemData.ENEMY_HP_BACK_LENGTH;
		
		hpBack.transform.localScale += new Vector3(size, 0, 0);
		hpFront.transform.localScale += new Vector3(size, 0, 0);
		hpBarBack.transform.localScale += new Vector3(size, 0, 0);
		hpBarFront.transform.localScale += new Vector3(size, 0, 0); 
		
		LifeBar.fullSize.x += size;
		LifeBarBack.fullSize.x += size;
		
		// Integer division, so a size of 7 moves these by 3.
		hpBack.transform.localPosition -= new Vector3(size/2, 0, 0);
		hpFront.transform.localPosition -= new Vector3(size/2, 0, 0);
		
		ToggleEnemyBar(ConfigManager.Instance.enableEnemyHPBar);
	}	
	
	
	public void ToggleEnemyBar(EventDefine eventName, System.Object sender, System.EventArgs arg) {
		// arg must be a BoolEventArgs.
		bool boolValue = (arg as BoolEventArgs).boolValue;
		
		ToggleEnemyBar(boolValue);
	}
	
	public void ToggleEnemyBar(bool _value) {
		if (_value) {
			Show();
		}
		else {
			Hide();
		}
	}
	
	void Show() {
		hpBack.alpha = 1.0f;
		hpFront.alpha = 1.0f;
		hpBarBack.alpha = 1.0f;
		hpBarFront.alpha = 1.0f;
	}
	
	void Hide() {
		hpBack.alpha = 0.0f;
		hpFront.alpha = 0.0f;
		hpBarBack.alpha = 0.0f;
		hpBarFront.alpha = 0.0f;
	}
	
	void Update () {
		if (go == null) {
			Object.Destroy(gameObject);
			return;
		}
		
		// Goes back under the enemy, refilled, and switches itself off; a later OnEnable runs the
		// setup again.
		if (!go.activeInHierarchy) {			
			transform.parent = go.transform;
			
			LifeBar.sliderValue = 1.0f;
			
			gameObject.SetActive(false);
			return;
		}
		
		//if Life chage
		if (cur_hp != enemy.curHp || hp != enemy.MaxHp) {
			hp = enemy.MaxHp;
			cur_hp = enemy.curHp;
			LifeBar.sliderValue = (float)cur_hp/(float)hp;
		}
		
		// The back bar closes 10% of the gap each frame: 1.0 toward 0.5 gives 0.95, then 0.905.
		LifeBarBack.sliderValue = Mathf.Lerp(LifeBarBack.sliderValue, LifeBar.sliderValue, 0.1f);
			
	}
	
	void LateUpdate() {
		if (go != null) {
			transform.position = go.transform.position + reletivePos + offSet;
		}
	}
	
	void OnDisable() {
	}
	
	void OnDestroy() {
		EventManager.Instance.UnregisterEvent(EventDefine.ToggleEnemyBar, ToggleEnemyBar, ConfigManager.Instance);
	}
}
