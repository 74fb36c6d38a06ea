/*
 * Builds and scrolls a list or grid of UI entries cloned from the template newItem, parents each
 * clone under this object and keeps them in item in insertion order. Most Add methods write an ID
 * into a component on the template before Instantiate so the clone carries it, then wire the
 * clone's button messages. BuildList or BuildSquare must run after the adds to place entries and
 * link keyboard navigation. The Update* methods only move the target despos, which Update eases
 * toward every frame; Init or Clear destroy the entries and reset the target.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ItemList : MonoBehaviour {

	/// <summary>
	/// Handlers for OnScrollUp/OnScrollDown; they are invoked directly, so both must be assigned
	/// before a scroll message arrives.
	/// </summary>
	public delegate void OnScroll();
	public OnScroll ScrollUp;
	public OnScroll ScrollDown;


	/// <summary>
	/// Template for every Add method; its BoxCollider size is also the cell size used by layout and
	/// every scroll step, so entries are expected to share that size.
	/// </summary>
	public GameObject newItem;
	public List<GameObject> item;

	/// <summary>
	/// Target local position; scrolling only changes this value and Update moves the transform
	/// toward it.
	/// </summary>
	public Vector3 despos;
	public ListDir listDir;

	/// <summary>
	/// An int, so spacing/2 in the scroll methods is integer division: with spacing 1 it adds 0.
	/// </summary>
	public int spacing = 1;
	public int speed = 8;

	/// <summary>
	/// Last realtimeSinceStartup sample; real time keeps the easing running when Time.timeScale is
	/// 0.
	/// </summary>
	float mTime = 0f;
	
	public string saveDir = string.Empty;

	public Color redColor = new Color(1,0.3f,0.3f);
	public bool isDirty;

	public void OnScrollUp()
	{
		ScrollUp();
	}
	
	public void OnScrollDown()
	{
		ScrollDown();
	}

	void Awake(){
		mTime = Time.realtimeSinceStartup;
	}


	void Update () {
		// t = frame delta * speed: at 60 fps with speed 8, t is about 0.13, so each frame covers
		// about 13% of the remaining distance; Lerp clamps t at 1, so a frame longer than 1/speed
		// seconds snaps to despos.
		transform.localPosition = Vector3.Lerp (transform.localPosition, despos, UpdateRealTimeDelta () * speed);
	}

	float UpdateRealTimeDelta ()
	{
		float now = Time.realtimeSinceStartup;
		float delta = Mathf.Max (0f, now - mTime);
		mTime = now;
		return delta;
	}

	/// <summary>
	/// Unlike Clear, this leaves transform.localPosition where it is, so the content eases back to
	/// zero.
	/// </summary>
	public void Init(){
	
		despos = Vector3.zero;
		if (item == null)
			item = new List<GameObject> ();
		else {
			foreach(GameObject tmp in item){
				DestroyImmediate(tmp);
			}
			item.Clear();
		}
	}
	/// <summary>
	/// Points any scroll-triggered UIButtonMessage on the entry at this object's
	/// OnScrollUp/OnScrollDown, so scrolling over an entry reaches the delegates.
	/// </summary>
	public void SetUpButtonScroll(GameObject button){
		UIButtonMessage[] comp = button.GetComponents<UIButtonMessage>();
		foreach(UIButtonMessage com in comp){
			if(com.trigger == UIButtonMessage.Trigger.OnScrollUp){
				com.target = this.gameObject;
				com.functionName = "OnScrollUp";
			}
			else if(com.trigger == UIButtonMessage.Trigger.OnScrollDown){
				com.target = this.gameObject;
				com.functionName = "OnScrollDown";
			}
		}
	}
	
	
//------------------------------------Add




	public void AddSaveItem(int itemID,string funtion,GameObject father){
		// Written on the template, not the clone, so the template keeps the last ID given.
		newItem.GetComponent<UISave> ().saveId = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.transform.parent = transform;

		itemChild.transform.localScale = new Vector3 (0.9f, 0.9f,1);


		UIButtonMessage[] comp = itemChild.GetComponents<UIButtonMessage> ();
		// Only the first OnClick message component is retargeted to father/funtion; the break
		// leaves any later ones untouched.
		foreach(UIButtonMessage com in comp){
			if(com.trigger == UIButtonMessage.Trigger.OnClick){
				com.target = father;
				com.functionName = funtion;
				break;
			}
		}

		SetUpButtonScroll (itemChild);
		// Inserting at item.Count appends, so list order is the order of the Add calls.
		item.Insert (item.Count, itemChild);


	}
	/// <summary>
	/// number is the entry's index at creation time.
	/// </summary>
	public void AddEyeItem(int itemID){

		newItem.GetComponent<UIEye> ().ID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIEye> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);


		
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}
	public void AddBookItem(int itemID,PlayMakerFSM _fsm){
		
		newItem.GetComponent<UIEye> ().ID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIEye> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);

		// Clicking the book entry sends "NextStep" to the given FSM.
		itemChild.GetComponent<UIButtonSendFsmEvent> ().fsm = _fsm;
		itemChild.GetComponent<UIButtonSendFsmEvent> ().eventName = "NextStep";

		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}
	/// <summary>
	/// pos must lie between 0 and item.Count; later entries shift up one index, but their number
	/// fields stay as they were.
	/// </summary>
	public void AddItem(int itemID,int pos){
		

		newItem.GetComponent<UIItem> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIItem> ().number = pos;
		itemChild.transform.parent = transform;

		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		
		
		SetUpButtonScroll (itemChild);
		item.Insert (pos, itemChild);
	}

	public void AddMerchandise(int itemID){
		
		
		newItem.GetComponent<UIItem> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIItem> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		// Only purchasable entries, or those with a next level point above zero, are routed to the
		// store's PurchaseItem; others keep the template's message target.
		if (itemChild.GetComponent<UIItem> ().IsMerchandise () || itemChild.GetComponent<UIItem> ().NextLevelPoint () > 0) {
			itemChild.GetComponent<UIButtonMessage> ().target = GameMain.Instance.UI.storeWindow.gameObject;
			itemChild.GetComponent<UIButtonMessage> ().functionName = "PurchaseItem";
		} 
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}
	public void AddMallItem(int itemID){
		
		
		newItem.GetComponent<UIMall> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIMall> ().number = item.Count;
		itemChild.transform.parent = transform;

		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);

		itemChild.GetComponent<UIButtonMessage> ().target = GameMain.Instance.UI.mallWindow.gameObject;
		itemChild.GetComponent<UIButtonMessage> ().functionName = "AddToCart";
		
		
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddCartItem(int itemID){
		
		
		newItem.GetComponent<UIMall> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIMall> ().number = item.Count;
		itemChild.transform.parent = transform;

		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		// The remove action sits on the item_escape child, not on the entry's own button.
		itemChild.GetComponent<UIMall> ().item_escape.GetComponent<UIButtonMessage> ().target = GameMain.Instance.UI.mallWindow.gameObject;
		itemChild.GetComponent<UIMall> ().item_escape.GetComponent<UIButtonMessage> ().functionName = "RemoveFromCart";


		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddPackageItem(int itemID){
		
		
		newItem.GetComponent<UIItem> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIItem> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		
		// The target is looked up by object name on each call.
		itemChild.GetComponent<UIButtonMessage> ().target = GameObject.Find ("PackageWindow");
		Color pressedColor = itemChild.GetComponent<UIButtonColor> ().pressed;
		// Non-equipment and already equipped items get functionName "None" and a hover colour
		// equal to pressed, so they look pressed and do nothing; unequipped equipment gets
		// "Confirm".
		if (!ItemManager.Instance.itemData.item [itemID].isEquipment) {
			itemChild.GetComponent<UIButtonColor> ().hover = pressedColor;
			itemChild.GetComponent<UIButtonMessage> ().functionName = "None";
		} 
		else {
			if(ItemManager.Instance.itemData.item [itemID].equipState != Item.EquipmentState.None){
			
				itemChild.GetComponent<UIButtonColor> ().hover = pressedColor;
				itemChild.GetComponent<UIButtonMessage> ().functionName = "None";
		}
			else{
				itemChild.GetComponent<UIButtonMessage> ().functionName = "Confirm";
				
			}
		}
		
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddPlayerItem(int itemID){

		newItem.GetComponent<UIItem> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIItem> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);

		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddAchievement(int itemID){

		newItem.GetComponent<UIAchievement> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}
	
	public void AddResolution(string res,string name,
	                          GameObject parent){
		
		
		// Uses no ID: the label shows res, the object is named name, and clicks go to parent.
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		itemChild.name = name;

		itemChild.GetComponentInChildren<UILabel> ().text = res;
		itemChild.GetComponent<UIButtonMessage> ().target = parent;
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddItem(int itemID){

		
		newItem.GetComponent<UIItem> ().itemID = itemID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UIItem> ().number = item.Count;
		itemChild.transform.parent = transform;

		itemChild.transform.localScale = new Vector3 (1, 1, 1);

		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

	public void AddSkill(int skillID){
		
		newItem.GetComponent<UISkill> ().skillID = skillID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.GetComponent<UISkill> ().number = item.Count;
		itemChild.transform.parent = transform;
		
		itemChild.transform.localScale = new Vector3 (1, 1, 1);
		
		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);

	}
	

	public void AddSkillStore(int skillID){
		
		newItem.GetComponent<UISkill> ().skillID = skillID;
		GameObject itemChild = (GameObject)Instantiate (newItem);
		itemChild.transform.parent = transform;

		itemChild.transform.localScale = new Vector3 (1, 1, 1);

		// skillID is written on both template and clone.
		UISkill skillItem = itemChild.GetComponent<UISkill>();
		skillItem.number = item.Count;
		skillItem.skillID = skillID;

		UIButtonMessage temp = itemChild.GetComponent<UIButtonMessage>();
		temp.target = GameMain.Instance.UI.skillWindow.gameObject;
		temp.functionName = "LearnSkill";

		SetUpButtonScroll (itemChild);
		item.Insert (item.Count, itemChild);
	}

//----------------build--------------
	public void BuildSquare(){
		//第一个东西的大小决定了sqare
		float size_y = newItem.GetComponent<BoxCollider>().size.y; 
		// Lays entries in a 4-column grid; e.g. c = 5 gives i = 1, j = 1, so x = size_x/2 + size_x
		// + spacing and y = -(size_y + spacing). Left/right link linearly, so the end of a row
		// leads to the start of the next; up/down link to c ± 4.
		float size_x = newItem.GetComponent<BoxCollider> ().size.x;
		int i = 0;
		int j = 0;
		for (int c = 0; c < item.Count; c++) {
			if(c>0){
				item[c].GetComponent<UIButtonKeys> ().selectOnLeft = item[c - 1].GetComponent<UIButtonKeys> ();	
			}
			if(c<item.Count-1){
				item[c].GetComponent<UIButtonKeys> ().selectOnRight = item[c + 1].GetComponent<UIButtonKeys> ();	
			}
			if(c>3){
				item[c].GetComponent<UIButtonKeys> ().selectOnUp = item[c - 4].GetComponent<UIButtonKeys> ();
			}
			if(c<item.Count-4){
				item[c].GetComponent<UIButtonKeys> ().selectOnDown = item[c + 4].GetComponent<UIButtonKeys> ();		
			}
			item [c].transform.localPosition = new Vector3 (size_x / 2f + j * size_x + spacing, -(i * size_y + spacing), 0);
			j++;
			if(j>3){
				i ++;
				j = 0;
			}
		}

		// Entries in the last four indexes have no down neighbour yet and point down at the last
		// entry; the last entry therefore points to itself.
		for(int i1=0;i1<item.Count;i1++){
			if(item[i1].GetComponent<UIButtonKeys> ().selectOnDown == null){
				item[i1].GetComponent<UIButtonKeys> ().selectOnDown = item[item.Count-1].GetComponent<UIButtonKeys> ();
			}
		}
		// Needs at least one entry.
		GameMain.Instance.UI.SetDefaultTarget(item[0]);
		item[0].GetComponent<UIButtonKeys> ().startsSelected = true;
	}
	
	
	public void BuildList(){
		//第一个东西的大小决定了list
		float size_y = newItem.GetComponent<BoxCollider>().size.y; 
		float size_x = newItem.GetComponent<BoxCollider> ().size.x;
		// The first entry sits half a cell plus spacing from the origin, except TowardBottom,
		// which starts at -spacing. Navigation follows the growth direction: for TowardTop, up
		// moves to the next index.
		for(int c=0;c<item.Count;c++){
			if(listDir == ListDir.TowardTop){
				if(c<item.Count-1){
					item[c].GetComponent<UIButtonKeys> ().selectOnUp = item[c + 1].GetComponent<UIButtonKeys> ();	
				}
				if(c>=1){
					item[c].GetComponent<UIButtonKeys> ().selectOnDown = item[c - 1].GetComponent<UIButtonKeys> ();	
				}
				item[c].transform.localPosition = new Vector3 (0, size_y / 2f + c * size_y + spacing, 0);
			}
			else if(listDir == ListDir.TowardBottom){
				if(c>=1){
					item[c].GetComponent<UIButtonKeys> ().selectOnUp = item[c - 1].GetComponent<UIButtonKeys> ();	
				}
				if(c<item.Count-1){
					item[c].GetComponent<UIButtonKeys> ().selectOnDown = item[c + 1].GetComponent<UIButtonKeys> ();	
				}
				item[c].transform.localPosition = new Vector3 (0,  -c * size_y - spacing, 0);
				
			}
			else if(listDir == ListDir.TowardLeft){
				if(c<item.Count-1){
					item[c].GetComponent<UIButtonKeys> ().selectOnLeft = item[c + 1].GetComponent<UIButtonKeys> ();			
				}
				if(c>=1){
					item[c].GetComponent<UIButtonKeys> ().selectOnRight = item[c - 1].GetComponent<UIButtonKeys> ();	
				}
				item[c].transform.localPosition = new Vector3 ( - size_x / 2f - c * size_x - spacing, 0 , 0);
				
			}
			else if(listDir == ListDir.TowardRight){
				if(c>=1){
					item[c].GetComponent<UIButtonKeys> ().selectOnLeft = item[c-1].GetComponent<UIButtonKeys> ();			
				}
				if(c<item.Count-1){
					item[c].GetComponent<UIButtonKeys> ().selectOnRight = item[c + 1].GetComponent<UIButtonKeys> ();	
				}
				item[c].transform.localPosition = new Vector3 (size_x / 2f + c * size_x + spacing, 0 , 0);
				// Leaves colliders on indices 0 to 4 only, so five entries take input;
				// UpdateSquarePosLeft/Right move that window.
				if(item.Count>4){
					for(int i=5;i<item.Count;i++){
						item[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
				
			}
		}
		if(item.Count>0){
			GameMain.Instance.UI.SetDefaultTarget(item[0]);
			// Only set when the first entry has a UIButtonKeys.
			if(item[0].GetComponent<UIButtonKeys> ())
				item[0].GetComponent<UIButtonKeys> ().startsSelected = true;
		}
	}
	public void SetOnSelectedItem(int i){
		// i must be a valid index.
		GameMain.Instance.UI.SetDefaultTarget(item[i]);
	}

	
	
	//-----------------Update
	
	public void UpdateSquarePosDown(int num = 1){
		float sizeY = newItem.GetComponent<BoxCollider>().size.y; 
		// Moves content up by whole rows to show lower rows: sizeY 100, spacing 1, num 2, scale 1
		// gives +200. localScale.x scales the y step too.
		despos = despos + new Vector3 (0, (sizeY+spacing/2)*num, 0)*transform.localScale.x;
	}
	
	public void UpdateSquarePosUp(int num = 1){
		float sizeY = newItem.GetComponent<BoxCollider>().size.y; 
		despos = despos - new Vector3 (0, (sizeY+spacing/2)*num, 0)*transform.localScale.x;
	}
	
	public void UpdateSquarePosLeft(){
		float sizeX = newItem.GetComponent<BoxCollider>().size.x; 
		// Step of one cell left. E.g. step 100, 8 entries, despos.x 0 goes to -100, v = -1:
		// item[0]'s collider is turned off and item[5]'s turned on, shifting the five-entry
		// window.
		despos = despos - new Vector3 (sizeX + spacing/2, 0, 0);
		int v = (int)(despos.x/(sizeX+spacing/2));
		if(despos.x>-(item.Count-5)*(sizeX + spacing/2)){
			
			item[Mathf.Abs(v)-1].GetComponent<BoxCollider>().enabled = false;
		}
		// The lower bound is -(Count-5) steps, -300 for 8 entries; with 5 or fewer entries the
		// bound is 0, so the content never moves.
		if(despos.x < Mathf.Min(0f, -(item.Count-5)*(sizeX + spacing/2))){
			despos.x = Mathf.Min(0f, -(item.Count-5)*(sizeX + spacing/2));
		} 
		else if(item.Count > Mathf.Abs(v)+4){
			item[Mathf.Abs(v)+4].GetComponent<BoxCollider>().enabled = true;
		}

	}

	public void UpdateSquarePosRight(){
		float sizeX = newItem.GetComponent<BoxCollider>().size.x; 
		// Reverses UpdateSquarePosLeft: from -300 with 8 entries, despos.x becomes -200, v = -2,
		// item[2] is turned on and item[7] off.
		despos = despos + new Vector3 (sizeX + spacing/2, 0, 0);
		int v = (int)(despos.x/(sizeX+spacing/2));
		if(despos.x <= 0){
			
			item[Mathf.Abs(v)].GetComponent<BoxCollider>().enabled = true;
		}
		// Clamps at 0, the start of the list.
		if(despos.x>0){

			despos.x = 0;
		}
		else if(item.Count > Mathf.Abs(v)+5){
			item[Mathf.Abs(v)+5].GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Finds the entry's index (0 if absent) and moves the content opposite to the layout direction
	/// by pos cells plus half a cell and spacing; TowardTop, sizeY 40, spacing 1, pos 3 gives
	/// despos.y = -20 - 120 - 1 = -141.
	/// </summary>
	public void UpdatePos(GameObject _item){
		//更新pos
		int pos = 0;
		for(int i=0;i<item.Count;i++){
			if(item[i]==_item){
				pos = i;
				break;
			}
		}
		float sizeY = newItem.GetComponent<BoxCollider>().size.y; 
		float sizeX = newItem.GetComponent<BoxCollider> ().size.x;
		if(listDir == ListDir.TowardTop){
			despos = new Vector3 (0, -sizeY / 2f - pos * sizeY-spacing, 0);
		}
		else if(listDir == ListDir.TowardBottom){
			despos = new Vector3 (0, sizeY / 2f + pos * sizeY+spacing, 0);
			
		}
		else if(listDir == ListDir.TowardLeft){
			despos = new Vector3 (sizeX / 2f + pos * sizeX+spacing, 0, 0);
			
		}
		else if(listDir == ListDir.TowardRight){
			despos = new Vector3 (-sizeX / 2f - pos * sizeX-spacing, 0, 0);

		}
	}
	/// <summary>
	/// Same as UpdatePos(GameObject), keyed on UICamera.selectedObject.
	/// </summary>
	public void UpdatePos(){
		//更新pos
		int pos = 0;
		for(int i=0;i<item.Count;i++){
			if(item[i]==UICamera.selectedObject){
				pos = i;
				break;
			}
		}
		float sizeY = newItem.GetComponent<BoxCollider>().size.y; 
		float sizeX = newItem.GetComponent<BoxCollider> ().size.x;
		if(listDir == ListDir.TowardTop){
			despos = new Vector3 (0, -sizeY / 2f - pos * sizeY-spacing, 0);
		}
		else if(listDir == ListDir.TowardBottom){
			despos = new Vector3 (0, sizeY / 2f + pos * sizeY+spacing, 0);

		}
		else if(listDir == ListDir.TowardLeft){
			despos = new Vector3 (sizeX / 2f + pos * sizeX+spacing, 0, 0);

		}
		else if(listDir == ListDir.TowardRight){
			despos = new Vector3 (-sizeX / 2f - pos * sizeX-spacing, 0, 0);

		}
	}
	
	/// <summary>
	/// pos is fixed at 0, so this returns to the offset of the first entry.
	/// </summary>
	public void UpdatePosBack(){
		//更新pos
		int pos = 0;
		float sizeY = newItem.GetComponent<BoxCollider>().size.y; 
		float sizeX = newItem.GetComponent<BoxCollider> ().size.x;
		if(listDir == ListDir.TowardTop){
			despos = new Vector3 (0, -sizeY / 2f - pos * sizeY-spacing, 0);
		}
		else if(listDir == ListDir.TowardBottom){
			despos = new Vector3 (0, sizeY / 2f + pos * sizeY+spacing, 0);
			
		}
		else if(listDir == ListDir.TowardLeft){
			despos = new Vector3 (sizeX / 2f + pos * sizeX+spacing, 0, 0);
			
		}
		else if(listDir == ListDir.TowardRight){
			despos = new Vector3 (-sizeX / 2f - pos * sizeX-spacing, 0, 0);
			
		}
	}

	
	//更新装备栏
	public void updatePackage(){
		// Re-applies entry states from equipState alone, and unequipped entries get redColor as
		// hover instead of the template's own.
		foreach(GameObject gameItem in item){
			int itemID = gameItem.GetComponent<UIItem>().itemID;
			
			if(ItemManager.Instance.GetItemInfo(itemID).equipState != Item.EquipmentState.None){
				
				Color pressedColor = gameItem.GetComponent<UIButtonColor> ().pressed;
				gameItem.GetComponent<UIButtonColor>().hover = pressedColor;
				gameItem.GetComponent<UIButtonMessage>().functionName = "None";
			}else{
				gameItem.GetComponent<UIButtonColor>().hover = redColor;
				gameItem.GetComponent<UIButtonMessage>().functionName = "Confirm";
				
			}
		}
	}

//----------------save
	public void Save(){
		// Only clears the flag.
		if (isDirty) {
			isDirty = false;
		}
	}
//----------------clear
	public void Clear(){
		isDirty = false;
		if (item != null) {
			foreach (GameObject itemChild in item) {
				DestroyImmediate (itemChild);
			}
		}
		item.Clear ();
		// Resetting both transform and despos makes the content jump to zero instead of easing.
		transform.localPosition = Vector3.zero;
		despos = Vector3.zero;
	}
	//----------------
}
