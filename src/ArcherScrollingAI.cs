/*
 * Spawns arrows for an archer in side-scrolling levels. Unlike the elite archer, it chooses no
 * actions of its own, and its Update is empty. Shoot and ScatteringShot read the facing from the
 * scrolling controller at the moment they are called, build each arrow's direction as a vector on
 * the x axis, and pick an ArrowScrolling init code from that facing and the sign of currentY.
 * Defence always returns false.
 */
using UnityEngine;

public class ArcherScrollingAI : EnemyAI , Shooter 
{

    public bool god;

    protected int shotflag;
    public GameObject Arrow;
    private float arrowAttackAngle;
    private float arrowAttackDirection;
    private float currentY;
    private bool shot;
    public float shotAngle = 70;
    public float attackAngle = 45;

    /// <summary>
    /// Found on this object in Start. Both shot methods dereference it, so neither may run before
    /// Start.
    /// </summary>
    private EnemyScrollingController enemyController;
	
    void Start ()
    {
        enemyController = this.gameObject.GetComponent<EnemyScrollingController>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void Shoot()
    {
        // heading is a float here, so only a single x value reaches the arrow as its direction.
        arrowAttackDirection =enemyController.movement.heading;

        GameObject shot = Instantiate(Arrow, this.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
        shot.GetComponentInChildren<ArrowScrolling>().direction = new Vector3(arrowAttackDirection, 0, 0);
        shot.GetComponentInChildren<ArrowScrolling>().angle = Mathf.Abs(arrowAttackAngle);
        shot.GetComponentInChildren<AttackProperty>().father = this.gameObject;
        // Chooses the init code: a negative heading with negative currentY gives 1, a negative
        // heading otherwise gives 3, a zero or positive heading with negative currentY gives 2,
        // and anything else gives 4.
        if (arrowAttackDirection < 0)
        {
            if (currentY < 0)
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(1);
            }
            else
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(3);
            }
        }
        else
        {
            if (currentY < 0)
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(2);
            }
            else
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(4);
            }
        }
    }

    public void ScatteringShot()
    {
		arrowAttackDirection =enemyController.movement.heading;

        // All three arrows start 2 units above the archer, whereas Shoot spawns its arrow at the
        // archer's position.
        GameObject shot = Instantiate(Arrow, this.transform.position+new Vector3(0,2,0), new Quaternion(0, 0, 0, 0)) as GameObject;
        GameObject shot1 = Instantiate(Arrow, this.transform.position + new Vector3(0, 2, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
        GameObject shot2 = Instantiate(Arrow, this.transform.position + new Vector3(0, 2, 0), new Quaternion(0, 0, 0, 0)) as GameObject;

        shot.GetComponentInChildren<ArrowScrolling>().direction = new Vector3(arrowAttackDirection, 0, 0);
        // Makes a fan of three angles: the stored angle's absolute value minus 20, unchanged, and
        // plus 20. A stored angle of 30 gives 10, 30 and 50.
        shot.GetComponentInChildren<ArrowScrolling>().angle = Mathf.Abs(arrowAttackAngle) - 20;
        shot.GetComponentInChildren<AttackProperty>().father = this.gameObject;
         
        shot1.GetComponentInChildren<ArrowScrolling>().direction = new Vector3(arrowAttackDirection, 0, 0);
        shot1.GetComponentInChildren<ArrowScrolling>().angle = Mathf.Abs(arrowAttackAngle);
        shot1.GetComponentInChildren<AttackProperty>().father = this.gameObject;
        
        shot2.GetComponentInChildren<ArrowScrolling>().direction = new Vector3(arrowAttackDirection, 0, 0);
        shot2.GetComponentInChildren<ArrowScrolling>().angle = Mathf.Abs(arrowAttackAngle) + 20;
        shot2.GetComponentInChildren<AttackProperty>().father = this.gameObject;

        // All three arrows share one init code, chosen as in Shoot, so only their angles spread
        // them apart.
        if (arrowAttackDirection < 0)
        {
            if (currentY < 0)
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(1);
                shot1.GetComponentInChildren<ArrowScrolling>().ArrowInit(1);
                shot2.GetComponentInChildren<ArrowScrolling>().ArrowInit(1);
            }
            else
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(3);
                shot1.GetComponentInChildren<ArrowScrolling>().ArrowInit(3);
                shot2.GetComponentInChildren<ArrowScrolling>().ArrowInit(3);
            }
        }
        else
        {
            if (currentY < 0)
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(2);
                shot1.GetComponentInChildren<ArrowScrolling>().ArrowInit(2);
                shot2.GetComponentInChildren<ArrowScrolling>().ArrowInit(2);
            }
            else
            {
                shot.GetComponentInChildren<ArrowScrolling>().ArrowInit(4);
                shot1.GetComponentInChildren<ArrowScrolling>().ArrowInit(4);
                shot2.GetComponentInChildren<ArrowScrolling>().ArrowInit(4);
            }
        }

    }

    public void SetType(int type)
    {
        shotflag = type;
    }

    public override bool Defence(AttackProperty attpropety)
    {
        return false;
    }
}
