/*
 * Moves a fired, poolable cannon shot along its own rotated axes and reacts to what it touches.
 * ArrowInit has to be called after the object is enabled: it resets position and rotation, spawns
 * the launch effect and sets startShot, and until then Update moves nothing. OnTriggerEnter
 * deflects the shot once on a player attack, splashes on water, and on a "wall2" contact stops it
 * and starts a short countdown. When that countdown ends, Update returns the shot to the
 * ResourceManager pool or destroys it. OnEnable and OnDisable restore the per-shot flags and
 * speeds, so a reused instance starts fresh.
 */
using UnityEngine;

public class LongzhouCannon : MonoBehaviour {

    [System.NonSerialized]
    public int direction = -1;
    [System.NonSerialized]
    public float angle = -30;

    [System.NonSerialized]
    public float hSpeed = 20;
    [System.NonSerialized]
    public float vSpeed;

    [System.NonSerialized]
    public float rotation;

    [System.NonSerialized]
    public PlayMakerFSM hitEventTarget;
    [System.NonSerialized]
    public string hitEventName;

    /// <summary>
    /// Extra turn, in degrees, applied once when a player attack deflects the shot.
    /// </summary>
    public float BackAngle;
    public GameObject initEffect;
    public GameObject attack;
    [System.NonSerialized]
    public GameObject father;

    /// <summary>
    /// Speeds captured in Awake from the inspector values, so OnDisable can undo the zeroing done
    /// on a wall hit.
    /// </summary>
    private float saveHSpeed;
    private float saveVSpeed;
    /// <summary>
    /// Local position at Awake; ArrowInit moves the shot back here before each launch.
    /// </summary>
    private Vector3 startPos;
    public GameObject waterEffect;
    public GameObject destroyEffect;

    /// <summary>
    /// isHit records a deflection and is read by OnDestroy; attacked blocks a second deflection
    /// until the next OnEnable.
    /// </summary>
    private bool isHit;
    private bool startShot;

    /// <summary>
    /// startHidden starts the removal countdown, which is kept in timer.
    /// </summary>
    private bool startHidden;
    private float timer;

    private bool attacked;

    void Awake()
    {
		isHit = false;
        saveHSpeed = hSpeed;
        saveVSpeed = vSpeed;
        startPos = transform.localPosition;
    }

	// Use this for initialization
	void Start () {

    }

    public void SetAttackFather(GameObject father)
    {
        attack.GetComponent<AttackProperty>().father = father;
    }
    private void OnEnable()
    {
		isHit = false;
        attacked = false;
        // Re-enables the damaging child that a deflection or a wall hit switched off.
        GlobalSystemData.SetActiveRecursively(attack, true);
    }

    private void OnDisable()
    {
        hSpeed = saveHSpeed;
        vSpeed = saveVSpeed;
        startShot = false;
        startHidden = false;
        attacked = false;
        // Undoes the collider disable from a wall hit, so the reused shot can trigger again.
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    public void ArrowInit(int direction,float angle)
    {
        this.transform.localPosition = startPos;
        GameObject obj=(GameObject)Instantiate(initEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z-0.1f), new Quaternion());
        transform.localRotation = Quaternion.identity;
        obj.transform.localRotation = Quaternion.identity;
        if (direction > 0)
        {
            transform.localRotation = new Quaternion(0, 180, 0, 0);
            obj.transform.localRotation = new Quaternion(0, 180, 0, 0);
        }
        // Zero becomes 1 only after the flip test, so it keeps the unflipped facing but takes the
        // tilt sign of a positive direction.
        if (direction == 0)
            direction = 1;

        // Tilts about the screen axis by the launch angle, converted from degrees to radians for
        // this overload. Direction -1 with angle 30 gives a +30 degree turn; direction 1 gives
        // -30.
        transform.RotateAround(Vector3.back, -1 * direction * angle * Mathf.PI / 180);
        obj.transform.RotateAround(Vector3.back, -1 * direction * angle * Mathf.PI / 180);
        // Puts the shot's exLayer first in the scene's DynamicLayer and marks the layer dirty so
        // its order is rebuilt.
        GameObject dynamicLayer=GameObject.Find("DynamicLayer");
        dynamicLayer.GetComponent<exLayer>().InsertAt(0,gameObject.GetComponent<exLayer>());
        dynamicLayer.GetComponent<exLayer>().Dirty();
        // Places the effect again after the rotation, so it sits at the shot's current position,
        // 0.1 lower in z.
        obj.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f);
        startShot = true;
    }
	// Update is called once per frame
	void Update () {
        if (startShot)
        {
            // After a wall hit both speeds are zero, so the shot stays still for 0.2 seconds
            // before it leaves.
            if (startHidden)
            {
                timer += Time.deltaTime;
                if (timer > 0.2f)
                {
                    // The shot goes back to the pool kept under its name if one exists; otherwise
                    // it is destroyed.
                    if (ResourceManager.Instance.CheckPool(name))
                    {
                        ResourceManager.Instance.ReturnResource(gameObject, name, false);
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                   
                }
            }
            // Steps in the object's own space: hSpeed 20 with a 0.02 s frame moves it 0.4 local
            // units along -x, so the path follows the tilt from ArrowInit and any deflection.
            Vector4 pos = new Vector4(transform.position.x, transform.position.y, transform.position.z, 1);
            pos = transform.worldToLocalMatrix * pos;
            pos.x -= Time.deltaTime * hSpeed;
            pos.y -= Time.deltaTime * vSpeed;
            pos = transform.localToWorldMatrix * pos;
            transform.position = new Vector3(pos.x, pos.y, pos.z);
            
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // A player attack deflects the shot only outside scrolling levels, and only once per
        // enable.
        if (other.tag == "playerattack"&&LevelManager.Instance.levelData.GetCurLevel().levelType!=LevelType.Scrolling&&!attacked)
        {
            GlobalSystemData.SetActiveRecursively(attack, false);
            AttackProperty atp = other.GetComponent<AttackProperty>();
            attackEffect(atp);
            // Because Update moves along the local axes, this turn changes the flight direction.
            transform.RotateAround(Vector3.back, BackAngle * Mathf.PI / 180);
            isHit = true;
            attacked = true;
        }
        if (other.tag == "Water")
        {
            Instantiate(waterEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z+0.1f), new Quaternion());
        }
        if (other.tag == "wall2")
        {
            // The listening FSM is told about the wall hit before the shot stops.
            if (hitEventTarget != null)
                hitEventTarget.SendEvent(hitEventName);
            gameObject.GetComponent<BoxCollider>().enabled = false;
            GlobalSystemData.SetActiveRecursively(attack, false);
            vSpeed = 0;
            hSpeed = 0;
            rotation = 0;
            timer = 0;
            // From here Update counts timer up to 0.2 s and then removes the object.
            startHidden = true;
            Instantiate(destroyEffect, new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f), new Quaternion());
        }
    }

    public void OnDestroy()
    {
        // Clears the listener's "Achivement" flag when the shot is destroyed without having been
        // deflected.
        if(!isHit && hitEventTarget != null)
          hitEventTarget.FsmVariables.GetFsmBool("Achivement").Value = false;
    }
    /// <summary>
    /// Builds hit feedback from the attacker's data: first the shared effect, then each particle
    /// effect 0.1 lower in z, then each attacked effect at the random point and rotation its own
    /// helpers return.
    /// </summary>
    public void attackEffect(AttackProperty attpropety)
    {
        

        EffectManager.Instance.CommonAttackEffect(attpropety);
        if (attpropety.defenseEffect.PsEffect != null)
        {
            foreach (GameObject ceff in attpropety.defenseEffect.PsEffect)
            {
                Instantiate(ceff, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), new Quaternion());
            }
        }
        foreach (AttackedEffict aeff in attpropety.defenseEffect.attackedEffect)
        {
            // The seed is the frame count plus the truncated x; for example, frame 300 at x 12.7
            // gives 312.
            Random.seed = Time.frameCount + (int)transform.position.x;
            Instantiate(aeff.attackedEffict, aeff.RandCircle(transform.position), aeff.RandRotion(transform.rotation));
        }
    }
}
