/*
 * Spawns a row of thorn prefabs under this object at start, registers each in its exLayer, and in
 * Update keeps the group FSM and the spawned thorns in line with its enable flag.
 */
using UnityEngine;

public class ThornGroup : InteractObject{

	[System.Serializable]
	public class GroupType{
		public string name;
		public float waitTime=0f;
		public float standTime=0f;
		public int sequenceCount=0;
		public float interval=0f;
		public int groupCount=0;
	}
	public int typeIndex=0;
	public GroupType[] types=null;
	public GameObject thorn;
	[System.NonSerialized]
	public GameObject[] thorns=null;
	public int amount;
	public float intervalX;
	PlayMakerFSM logicFSM;
	void Awake(){

	}
	
	void Start () {
		logicFSM= GetComponent<PlayMakerFSM>();
        thorns = new GameObject[amount];
		// Thorn i sits intervalX*i along x from this object; for example x=10, intervalX=1.5 and
		// amount=3 give 10, 11.5 and 13.
		for(int i = 0; i<amount;i++){
			GameObject aThorn = (GameObject)Instantiate(thorn, new Vector3(transform.position.x + intervalX*i,
			                                                               transform.position.y,
			                                                               transform.position.z),Quaternion.identity);
			aThorn.transform.parent = transform;
			thorns[i] = aThorn;
			//因具体排列不同，所以这里需重新排列
			gameObject.GetComponent<exLayer>().InsertAt(i,aThorn.GetComponent<exLayer>());
		}
		gameObject.GetComponent<exLayer>().Dirty(); //重新排序层深		
	}
	void Update () {
		// While disabled, this sends Inactive and switches off every spawned thorn each frame;
		// once enabled, an FSM sitting in inactive is sent Active.
		if(!enable){
			logicFSM.SendEvent("Inactive");
			foreach(GameObject i in thorns)
				i.GetComponent<InteractObject>().enable=false;
			return;
		}
		if(logicFSM.ActiveStateName=="inactive"){
			logicFSM.SendEvent("Active");	
		}
		
	}
}
