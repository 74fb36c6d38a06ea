/*
 * Plays the PlayerEnter animation clip when a collider tagged "Player" enters this trigger and
 * PlayerExit when it leaves, but only while the combo rank is not S.
 */
using UnityEngine;

public class AutoAlpha : MonoBehaviour {
	public string PlayerEnter = "AutoAlpha";
	public string PlayerExit = "AutoAlphaUp";

	// Use this for initialization
	void Start () {
	}

	void Awake(){
	
	}
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){


		// Both trigger handlers check the rank, so at rank S neither clip plays and the object
		// stays in its current animated state.
		if( GameMain.Instance.UI.comboQuality.curRank != ComboRank.RankS && other.tag == "Player")
		{
			GetComponent<Animation>().Play(PlayerEnter);
		}



	}
	
	

	void OnTriggerExit(Collider other){
		if( GameMain.Instance.UI.comboQuality.curRank != ComboRank.RankS && other.tag == "Player")
		{

			GetComponent<Animation>().Play(PlayerExit);
		}
	}
}
