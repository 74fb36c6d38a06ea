/*
 * Drops a row of falling faces over the player in two timed steps. StartInitFaces schedules
 * creating amount faces and StartShotFaces schedules firing them. Update runs a pending init first
 * and the shot after it. The created faces are kept in an array that ShotFaces walks to start each
 * one falling.
 */
using UnityEngine;

public class FallingFaceGroup : MonoBehaviour {
	
	public GameObject facePrefeb;
	public float height = 8;
	public float interval = 5;

	public GameObject ladyBai;

	private GameObject[] faces;
	private LadyBaiAI ladyBaiAI;
	
	
	private bool startInit = false;
	private bool startShot = false;
	private float actionDelay;
	private float shotDelay;
	private int initAmount;
	private float shotSpeed;
	
	void OnEnable()
	{
		startInit = false;
		startShot = false;
		ladyBaiAI = ladyBai.GetComponent<LadyBaiAI>();
	}
	
	void Update()
	{
		if (startInit)
		{
			actionDelay -= Time.deltaTime;
			// Init and shot count down in turn; a shot waits until any pending init is done, then its own delay runs.
			if (actionDelay < 0.001f)
			{
				InitFaces(initAmount);
				startInit = false;
				actionDelay = shotDelay;
			}
		}
		else if (startShot)
		{
			actionDelay -= Time.deltaTime;
			if (actionDelay < 0.001f)
			{
				ShotFaces(shotSpeed);
				startShot = false;
			}
		}
	}

	public void StartInitFaces(int amount, float delay)
	{
		startInit = true;
		initAmount = amount;
		actionDelay = delay;
	}

	public void StartShotFaces(float speed, float delay)
	{
		startShot = true;
		shotSpeed = speed;
		shotDelay = delay;
		// If an init is pending, actionDelay is left to it, and shotDelay is applied only after
		// the faces exist.
		if (!startInit)
			actionDelay = delay;
	}
	
	private void InitFaces(int amount)
	{
		// Each init replaces the array, so a later shot fires only the newest row.
		faces = new GameObject[amount];
		
		GameObject playerObj = GameMain.Instance.player.gameObject;
		// Faces are centred on the player's x and placed height units above this object. For
		// example, amount 3 and interval 5 with the player at x 10 gives faces at 5, 10 and 15.
		float distanceSum = (amount - 1) * interval;

		float startpointX = playerObj.transform.position.x - distanceSum /2;

		GameObject enemyLayer = GameObject.Find("DynamicLayerEnemy");

		for (int i=0; i<amount; i++)
		{
			Vector3 pos = new Vector3(startpointX + i*interval, gameObject.transform.position.y + height, 0);
			faces[i] = (GameObject)GameObject.Instantiate(facePrefeb, pos, new Quaternion());
			enemyLayer.GetComponent<exLayer>().InsertAt(0, faces[i].GetComponent<exLayer>());
			enemyLayer.GetComponent<exLayer>().Dirty();
			faces[i].transform.parent = enemyLayer.transform;
			faces[i].GetComponent<FallingFace>().SetAtkFather(ladyBai);
		}
	}

	private void ShotFaces(float speed)
	{
		for (int i=0; i<faces.Length; i++)
		{
			faces[i].GetComponent<FallingFace>().initFire(shotSpeed);
		}
	}



}
