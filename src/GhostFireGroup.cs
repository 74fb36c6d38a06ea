/*
 * Spawns a ring of ghost fires around this object and later launches them one by one for the
 * LadyHong enemy. StartInitGhostFire and StartShotGhostFire only set flags and timers. Update
 * counts down the init delay and then spreads the fires over an arc centred straight up. After
 * that it counts down the shot delay and fires each cell in array order, one every shotInterval.
 * Fires stay parented here until GhostFireCell.initFire moves them to DynamicLayerEnemy.
 */
using UnityEngine;

public class GhostFireGroup : MonoBehaviour {

	private int num = 1;
	private int degree = 360;
	public float radius = 2;
	public int useDegree = 180;
	public Vector3 offset = Vector3.zero;

	private bool startInit;
	private bool startShot;
	private float actionDelay;
	private float shotDelay;
	private int initAmount;
	private float shotInterval;
	private float shotSpeed;
	private int shotDirection;
	private int startDegree;
	private bool shoting;
	private float shotTimer;
	private int shotIndex;

	public GameObject fire;
	public GameObject ladyHong;
	private GameObject[] fires;
	private LadyHongAI ladyHongAI;
	
	void OnDrawGizmos()
	{
		Color c = new Color(1,0,0,1);

		Vector3 pos = transform.position;
		pos += offset;
		Gizmos.color = c;
		Gizmos.DrawWireSphere(pos, radius);		
	}
	
	void OnEnable () {
		startInit = false;
		startShot = false;
		ladyHongAI = ladyHong.GetComponent<LadyHongAI>();
	}
	
	// Update is called once per frame
	void Update () {
		if (startInit) {
			actionDelay -= Time.deltaTime;
			if (actionDelay < 0.001f) {
				InitGhostFire(initAmount);
				startInit = false;
				actionDelay = shotDelay;
			}
		} else if (startShot) {
			if (!shoting) {
				actionDelay -= Time.deltaTime;
				if (actionDelay < 0.001f) {
					shoting = true;
					shotIndex = 0;
				}
			} else {
				// When every slot has been tried, the volley ends and shotTimer is preset to
				// shotInterval. The next volley's first fire then leaves one frame after its
				// delay, while the very first volley waits a full interval.
				if (shotIndex >= fires.Length) {
					shoting = false;
					startShot = false;
					shotTimer = shotInterval;
					return;
				}
				shotTimer += Time.deltaTime;
				if (shotTimer > shotInterval) {
					ShotGhostFire();
					shotTimer = 0;
					shotIndex++;
				}
			}
		}
	}
	
	public void StartInitGhostFire(int amount, float delay) {
		startInit = true;
		initAmount = amount;
		actionDelay = delay;
	}
	
	public void StartShotGhostFire(float interval, float speed, float delay) {
		startShot = true;
		shoting = false;
		shotInterval = interval;
		shotSpeed = speed;
		// A shot asked for while an init is pending waits for the init, then its own delay runs.
		shotDelay = delay;
		if (!startInit)
			actionDelay = delay;
		// The cast truncates, so a facing x smaller than 1 in size gives 0, which GhostFireCell
		// does not mirror.
		shotDirection = (int)ladyHong.GetComponent<EnemyController>().movement.direction.x;
	}

	private void InitGhostFire(int amount) {
		clearFire();
		int startDegree;
		
		// amount must be at least 2, since 1 makes this divide by zero.
		int interval = useDegree / (amount - 1);

		// With interval 60, startDegree is 60, and CreateFire spreads the fires over those 60
		// degrees, centred straight up: four sit at 60, 80, 100 and 120 degrees.
		startDegree = 90 - interval / 2;
		
		FireSetting(amount, startDegree, interval);
		CreateFire();
		foreach (GameObject fire in fires) {
			fire.GetComponent<GhostFireCell>().SetAtkFather(ladyHong);
		}
	}
	
	private void ShotGhostFire() {
		float angle;
		if (ladyHongAI.space.Equals("air")) {
			// The air stance launches at about 40 degrees and the ground stance at about 20, each
			// jittered by up to 5 either way.
			angle = 40 + Random.Range(-5f, 5f);
		} else {
			angle = 20 + Random.Range(-5f, 5f);
		}
		// A slot emptied by pooling or destruction is skipped but still advances shotIndex.
		if (fires[shotIndex] != null) {
			fires[shotIndex].GetComponent<GhostFireCell>().initFire(Mathf.Abs(angle), shotSpeed, shotDirection);
		}
	}
	
	private void FireSetting(int num, int startDegree, int degree) {
		this.num = num;
		this.startDegree = startDegree;
		this.degree = degree;
	}
	
	private GameObject[] CreateFire() {
		fires = new GameObject[num];
		GameObject dynamicLayer = GameObject.Find("DynamicLayerEnemy");
		for (int i = 0; i < num; i++) {
			fires[i] = Instantiate(fire, transform.position + offset, transform.rotation) as GameObject;
			dynamicLayer.GetComponent<exLayer>().InsertAt(0, fires[i].GetComponent<exLayer>());
			dynamicLayer.GetComponent<exLayer>().Dirty();
			fires[i].transform.parent = gameObject.transform;
		}
		// degree holds the interval from InitGhostFire, so it is divided again. Example with
		// useDegree 180 and three fires: interval 90, startDegree 45, step 45, giving fires at 45,
		// 90 and 135 degrees.
		int interval = degree / (num - 1);
		for (int i = 0; i < num; i++) {
			SetFirePosition(fires[i], i, interval);
		}
		
		return fires;
	}
	
	private void SetFirePosition(GameObject fire, int i, int interval) {
		Vector3 move = Vector3.zero;
		
		int degree = startDegree + i * interval;
		if (degree > 360) {
			degree -= 360;
		}

		float c = Mathf.Cos(degree * (Mathf.PI / 180));
		float s = Mathf.Sin(degree * (Mathf.PI / 180));

		move.x = c * radius;
		move.y = s * radius;
		move.z = 0;
		
		// Adds to the spawn point plus offset, so each fire ends up radius away from it on the
		// circle.
		fires[i].transform.position += move;
	}
	
	/// <summary>
	/// Pooled fires go back to ResourceManager and others are destroyed; CreateFire then replaces
	/// the array.
	/// </summary>
	public void clearFire() {
		if (fires != null) {
			for (int i = 0; i < fires.Length; i++) {
				if (fires[i] != null) {
					if (ResourceManager.Instance.CheckPool(fires[i].name))
						ResourceManager.Instance.ReturnResource(fires[i], fires[i].name, false);
					else
						Destroy(fires[i]);
				}
			}
		}
	}
}
