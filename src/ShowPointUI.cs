using UnityEngine;

public class ShowPointUI : MonoBehaviour {

	public ParticleEmitter hunpoint;
	public ParticleEmitter shangpoint;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Exactly one emitter runs at a time: hunpoint when Hun is the current player, shangpoint
		// otherwise.
		if(DataManager.Instance.player.curPlayer == CurPlayer.Hun){
			hunpoint.emit = true;
			shangpoint.emit = false;
		}
		else{
			hunpoint.emit = false;
			shangpoint.emit = true;
		}
	
	
	}
}
