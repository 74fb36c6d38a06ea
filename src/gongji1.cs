using UnityEngine;

public class gongji1 : MonoBehaviour {

	public	GameObject gongji1box;//攻击盒子

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Opens the attack box; it stays active until Attack1End closes it.
	/// </summary>
	void Attack1Start(){
		GlobalSystemData.SetActive(gongji1box,true);//打开攻击盒子
		
	}

	void Attack1End(){
		GlobalSystemData.SetActive(gongji1box,false);//关闭攻击盒子
		
	}
}
