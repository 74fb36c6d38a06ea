using UnityEngine;

public class AttackTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider tagged enemy must also carry EnemyInfo, or GetComponent returns null here.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag=="enemy"){
			Debug.Log("hit:"+other.name);
			other.GetComponent<EnemyInfo>().IsHit();
		}
	}
}
