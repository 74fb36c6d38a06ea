/*
 * Moves a single arrow. ArrowInit places and rotates it from a direction code, Update flies it
 * along its own axes until a player attack deflects it, and a collision with a ground or wall tag
 * stops it in place. Awake captures the starting speeds and local position, and OnDisable restores
 * the speeds, hit flag and collider, so a disabled and re-enabled arrow starts again from its
 * initial values.
 */
using UnityEngine;

public class Arrow : MonoBehaviour 
{
    public float hSpeed = 20;

    public Vector3 direction;
    public float angle;
    public float vSpeed;
    public float rotation;

    private float saveHSpeed;
    private float saveVSpeed;
    private Vector3 startPos;
    
    private bool isHit;

    void Awake()
    {
        saveHSpeed = hSpeed;
        saveVSpeed = vSpeed;

        // The local start position that ArrowInit resets the arrow to before each rotation.
        startPos = transform.localPosition;
    }
	void Start () 
    {
       
    }

    void OnDisable()
    {
        hSpeed = saveHSpeed;
        vSpeed = saveVSpeed;
        isHit = false;
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    //use in spawn,set its direction
    public void ArrowInit(int dir)
    {
        transform.localPosition = startPos;
        this.transform.localRotation = Quaternion.identity;
        switch (dir)
        {
            // This RotateAround overload takes radians, hence the conversion. With angle 45, codes
            // 1 to 4 turn the arrow by 45, 135, -45 and 225 degrees about the back axis.
            case 1: transform.RotateAround(Vector3.back, angle *Mathf.PI / 180); break;
            case 2: transform.RotateAround(Vector3.back, Mathf.PI - angle * Mathf.PI / 180); break;
            case 3: transform.RotateAround(Vector3.back, -angle * Mathf.PI / 180); break;
            case 4: transform.RotateAround(Vector3.back, Mathf.PI + angle * Mathf.PI / 180); break;
        }
        GameObject layer = GameObject.Find("DynamicLayer");
        // Puts the arrow at index 0 of the DynamicLayer exLayer and marks that layer dirty.
        layer.GetComponent<exLayer>().InsertAt(0, this.gameObject.GetComponent<exLayer>());
        layer.GetComponent<exLayer>().Dirty();
        GetComponentInChildren<AttackProperty>().dir = dir;
    }
	void Update () 
    {
        if (!isHit)
        {
            Vector4 a = new Vector4(transform.position.x, transform.position.y, transform.position.z,1);
            // Converting to local space and back moves the arrow along its own negative x and y
            // axes, so the rotation set by ArrowInit decides its flight path.
            a = transform.worldToLocalMatrix * a;
            a.x -= Time.deltaTime * hSpeed;
            a.y -= Time.deltaTime * vSpeed;
            a = transform.localToWorldMatrix * a;
            transform.position=new Vector3(a.x,a.y,a.z);
            
        }
        else
        {
            float playerDir=(DataManager.Instance.player.playerObject.transform.position-transform.position).x;
            // Reduces the x distance to the player to a sign of 1 or -1.
            playerDir/=Mathf.Abs(playerDir);

            Vector3 tmp = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            // After RotatedToGround has negated hSpeed, the default speed of 20 becomes -20 here,
            // so the deflected arrow travels away from the player while falling at vSpeed.
            tmp.x += Time.deltaTime * hSpeed*playerDir;
            tmp.y -= Time.deltaTime * vSpeed;
            transform.position = new Vector3(tmp.x, tmp.y, tmp.z);

            transform.RotateAroundLocal(Vector3.back, rotation * Mathf.PI / 180);
        } 
	}
    
    void OnTriggerEnter(Collider other)
    {
        // Player attacks deflect arrows only outside scrolling levels. The effect plays on every
        // such hit, but the deflection starts only on the first one.
        if (other.tag == "playerattack" && LevelManager.Instance.levelData.GetCurLevel().levelType != LevelType.Scrolling)
        {
            attackEffect(other.GetComponent<AttackProperty>());
            if (!isHit)
            {
                RotatedToGround();
            }
        }
        if (other.tag == "ground"||other.tag=="floor2"||other.tag=="wall1"||other.tag=="wall2")
        {
            // Hitting ground or a wall tag turns off the collider and zeroes speed and spin,
            // leaving the arrow where it struck.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            vSpeed = 0;
            hSpeed = 0;
            rotation = 0;
        }
    }
    private void RotatedToGround()
    {
        isHit = true;
         vSpeed=10;
         hSpeed = -hSpeed;
         rotation = 20;
         
    }
    //deal with attack effect
	public void attackEffect(AttackProperty attpropety)
    {
        EffectManager.Instance.CommonAttackEffect(attpropety);
        //instantiate all the particles
        if (attpropety.defenseEffect.PsEffect != null)
        {
            foreach (GameObject obj1 in attpropety.defenseEffect.PsEffect)
            {
                GameObject.Instantiate(obj1, transform.position+new Vector3(0,0,-0.1f), new Quaternion(0, 0, 0, 0));
            }
        }
        foreach (AttackedEffict effect in attpropety.defenseEffect.attackedEffect)
        {
            // Reseeds the random generator for each effect from the frame count and x position,
            // before placing that effect at a random point and rotation.
            Random.seed = Time.frameCount + (int)transform.position.x;
            GameObject.Instantiate(effect.attackedEffict, effect.RandCircle(transform.position), effect.RandRotion(transform.rotation));
        }

    }
    
}
