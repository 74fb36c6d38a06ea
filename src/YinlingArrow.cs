/*
 * Moves one arrow. ArrowInit puts it back at its saved local start, aims it, spawns a start effect
 * and registers it with the DynamicLayer, and only after that does Update move it. Update flies it
 * along its own rotated axes until a player attack deflects it, after which it drifts away from
 * the player and spins. Hitting ground or a wall stops it, and after disappearTime it is returned
 * to the ResourceManager pool or destroyed. OnDisable restores the saved speeds and flags so that
 * a reused arrow starts from its inspector values.
 */
using UnityEngine;

public class YinlingArrow : MonoBehaviour
{
	
	//개시물 이펙트
	public GameObject initEffect;

	//공격 오브젝트
	public GameObject attack;
	
	//수평 비행 속도 저장
	protected float saveHSpeed;
	
	//수직 비행 속도
	protected float saveVSpeed;
	
	//실은 비행 속도
	public float hSpeed = 20.0f;
	
    //수직속도
	[System.NonSerialized] public float vSpeed;

	//회전 각도
	[System.NonSerialized] public float angle;
	
	//회전속도
	[System.NonSerialized] public float rotation;

	//개시 점
	protected Vector3 startPos;
	
	//충돌체 플래그
	protected bool isHit;

	//시작 플래그
	protected bool startShot;

	//시작 숨김
	protected bool startHidden;

	//타이머
	protected float timer;

	//소멸 시간
	public float disappearTime = 1.0f;


	void Awake()
	{
		// Captures the inspector speeds and the local start position once, for OnDisable and
		// ArrowInit to restore.
		saveHSpeed = hSpeed;
		saveVSpeed = vSpeed;
		startPos = transform.localPosition;
	}


	// Use this for initialization
	void Start () {
	
	}

	//공격 속성, 주인 설정
	public void SetAttackFather(GameObject father)
	{
		attack.GetComponent<AttackProperty>().father = father;
	}
	
	//복원
	void OnEnable()
	{
		GlobalSystemData.SetActiveRecursively (attack,true);
	}

	
	//데이터 재설정
	void OnDisable()
	{
		hSpeed = saveHSpeed;
		vSpeed = saveVSpeed;
		isHit = false;
		startShot = false;
		startHidden = false;
		gameObject.GetComponent<BoxCollider> ().enabled = true;
	}

	
	//개시
	public void ArrowInit(int direction, float angle)
	{
		transform.localPosition = startPos;
		GameObject initEffect1 = (GameObject)Instantiate(initEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());

		transform.localRotation = Quaternion.identity;
		initEffect1.transform.localRotation = Quaternion.identity;
		// A positive direction mirrors the arrow and its effect by 180 degrees about Y. A
		// direction of 0 is then treated as 1 for both the rotation and the attack's dir.
		if (direction > 0)
		{
			transform.localRotation = new Quaternion (0, 180, 0, 0);
			initEffect1.transform.localRotation = new Quaternion (0, 180, 0, 0);
		}

		if (direction == 0)
			direction = 1;
		// Degrees are converted to radians. For example, angle 30 with direction -1 rotates by +30
		// degrees (0.5236 radians).
		transform.RotateAround(Vector3.back, -1 * direction * angle * Mathf.PI / 180);
		initEffect1.transform.RotateAround (Vector3.back, -1 * direction * angle * Mathf.PI / 180);

		GameObject exlayerObject = GameObject.Find("DynamicLayer");
		// The arrow's layer is inserted at index 0 of the DynamicLayer object's exLayer, which is
		// then marked dirty.
		exlayerObject.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
		exlayerObject.GetComponent<exLayer>().Dirty();

		// The effect is moved again so it sits just in front of the arrow's final position.
		initEffect1.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
		attack.GetComponent<AttackProperty>().dir = direction;

		startShot = true;
	}
	
	//개시
	public void ArrowInit(int dir)
	{
		transform.localPosition = startPos;
		transform.localRotation = Quaternion.identity;
		GameObject initEffect1 = (GameObject)Instantiate(initEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());
		initEffect1.transform.localRotation = Quaternion.identity;
		// Uses the angle field instead of a parameter. Cases 2 and 4 add or subtract it from a
		// half turn and mirror the effect, and any other dir leaves the arrow unrotated.
		switch (dir) {
		case 1:
			transform.RotateAround (Vector3.back, angle * Mathf.PI / 180);
			initEffect1.transform.RotateAround (Vector3.back, angle * Mathf.PI / 180);
			break;
		case 2:
			transform.RotateAround (Vector3.back, Mathf.PI - angle * Mathf.PI / 180);
			initEffect1.transform.localRotation = new Quaternion (0, 180, 0, 0);
			initEffect1.transform.RotateAround (Vector3.back, -angle * Mathf.PI / 180);
			break;
		case 3:
			transform.RotateAround (Vector3.back, -angle * Mathf.PI / 180);
			initEffect1.transform.RotateAround (Vector3.back, -angle * Mathf.PI / 180);
			break;
		case 4:
			transform.RotateAround (Vector3.back, Mathf.PI + angle * Mathf.PI / 180);
			initEffect1.transform.localRotation = new Quaternion (0, 180, 0, 0);
			initEffect1.transform.RotateAround (Vector3.back, angle * Mathf.PI / 180);
			break;
		}

		GameObject exlayerObject = GameObject.Find("DynamicLayer");
		exlayerObject.GetComponent<exLayer>().InsertAt(0, gameObject.GetComponent<exLayer>());
		exlayerObject.GetComponent<exLayer>().Dirty();

		startShot = true;
	}
	

	// Update is called once per frame
	void Update () {


		if (startShot) {

			//소멸 폭파
			if (startHidden) {
				// The timer counts only after a landing, which sets it to 0 before startHidden.
				timer += Time.deltaTime;
				if (timer > disappearTime) {
					if(ResourceManager.Instance.CheckPool(this.name))
					{
						ResourceManager.Instance.ReturnResource(gameObject, this.name, false);
					}
					else
						Destroy(gameObject);
				}



			}


			if (!isHit) {
				Vector4 vec = new Vector4 (transform.position.x, transform.position.y, transform.position.z, 1);

				//localTransform을 얻는다.
				vec = transform.worldToLocalMatrix * vec;

				// The step happens in local space, so the arrow travels along its rotated axis. At
				// hSpeed 20 and 60 frames per second, it moves about 0.33 units per frame along
				// local -x.
				vec.x -= Time.deltaTime * hSpeed;
				vec.y -= Time.deltaTime * vSpeed;


				//localPosition으로 돌아간다.
				vec = transform.localToWorldMatrix * vec;

				transform.position = new Vector3 (vec.x, vec.y, vec.z);
			} else {

				// After a deflection, hSpeed has been negated. With hSpeed 20 and the player to
				// the right (direction +1), x falls by 20 per second, so the arrow moves away from
				// the player while vSpeed 10 drops it.
				float direction = (DataManager.Instance.player.playerObject.transform.position - this.transform.position).x;
				direction = direction / Mathf.Abs (direction);
				Vector3 vec = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				vec.x += Time.deltaTime * hSpeed * direction;
				vec.y -= Time.deltaTime * vSpeed;

				transform.position = new Vector3 (vec.x, vec.y, vec.z);

				transform.RotateAroundLocal (Vector3.back, rotation * Mathf.PI / 180);
			}
		}
	}

	
	//충돌체킹 쿨리
	void OnTriggerEnter(Collider other)
	{
		// A player attack switches off the arrow's attack object and spawns hit effects, except in
		// scrolling levels. It is knocked away only on the first hit.
		if(other.tag == "playerattack" && LevelManager.Instance.levelData.GetCurLevel().levelType != LevelType.Scrolling)
		{
			GlobalSystemData.SetActiveRecursively (attack, false);

			attackEffect(other.GetComponent<AttackProperty>());

			if(!isHit)
				RotatedToGround();
		}

		if (other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2") {
			// Landing disables the collider and the attack, stops all motion and starts the
			// disappear timer.
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			GlobalSystemData.SetActiveRecursively (attack, false);
			vSpeed = 0;
			hSpeed = 0;
			rotation = 0;
			timer = 0;
			startHidden = true;
		}
	}

	//지면과 회전
	public void RotatedToGround()
	{
		isHit = true;
		vSpeed = 10;
		hSpeed = -hSpeed;
		rotation = 20;
	}

	//효과 처리
	public void attackEffect(AttackProperty attpropety)
	{
		EffectManager.Instance.CommonAttackEffect (attpropety);
		
		//공격 면제 방어 특수 효과 있음, 공격 근원에 특수 효과 방출.
		if (attpropety.defenseEffect.PsEffect != null)
		{
			foreach (GameObject a in attpropety.defenseEffect.PsEffect)
			{
				
				GameObject effect = (GameObject)Instantiate(a, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());
			}
		}
		
		//공격 특별 효과
		foreach (AttackedEffict k in attpropety.defenseEffect.attackedEffect)
		{
			Random.seed = (int)Time.frameCount + (int)(transform.position.x);
			Instantiate(k.attackedEffict, k.RandCircle(this.transform.position), k.RandRotion(this.transform.rotation));
		}
	}
}
