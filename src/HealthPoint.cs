/*
 * Drives a healing pickup that flies toward its owner's active body once SetStart is called, fades
 * its particles on arrival, then heals that player. Start resolves the owner, hands it to the
 * PlayMaker FSM and caches both bodies. Each Update steers toward the hun or shang body. Within
 * 0.3 units, DistroySelf starts a fade lasting destorytime, after which the heal is applied and
 * the object destroyed.
 */
using UnityEngine;

public class HealthPoint : MonoBehaviour
{


    //物品要去往的目标，暂时写的是Player 可以修改为要去往的其他目标
    [System.NonSerialized]
    public GameObject player;

    [System.NonSerialized]
    public PlayMakerFSM logicFSM;

    //吸收物品后的特效
    
    public new ParticleEmitter particle;

    //运动速度
    public int speed = 3;

    //销毁花费的时间
    public float destorytime = 0.5f;

    //每个RedBall吸收回血百分比,保护现场用
    public int HealthPointPer = 0;

    //控制开始往Player移动，怪物死后移动
    public bool startMoveToPlayer;

    public GameObject effect;

    float destorystarttime = 0;

    //每个player的点数
    float particlenum;

    //附着的状态
    bool destorystart = false;

    GameObject hunBody;

    GameObject shangBody;

    Vector3 targetPos;
    public ThisPlayer playerOwner = ThisPlayer.player1;
    void Awake()
    {
        logicFSM = GetComponent<PlayMakerFSM>();
    }

    // Use this for initialization
    void Start()
    {
		if(playerOwner == ThisPlayer.player1)
		{
        	player = DataManager.Instance.player.playerObject;	
		}
		else
		{
        	player = DataManager.Instance.player.player2Object;		
		}
		// Falls back to GameMain's player when the owner's object is not set.
		if(player == null)
		{
			player = GameMain.Instance.player;
		}
		
        logicFSM.FsmVariables.GetFsmGameObject("Player").Value = player;

        particlenum = particle.maxEmission;

        hunBody = player.GetComponent<PlatformerController>().hunStatus.gameObject;
        shangBody = player.GetComponent<PlatformerController>().shangStatus.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (startMoveToPlayer == true)
        {
            StartMoveToPlayer();
        }
    }

	//生成物品后开始执行
	
    public void SetStart()
    {
        startMoveToPlayer = true;
    }

    //Move Way
    //物品的移动控制,物体先沿一定曲线向Player移动，到一定距离后自动快速靠近Player
    public void StartMoveToPlayer()
    {
        // A nonzero start time marks an active fade, and emission falls linearly. With destorytime
        // 0.5, it is at half the starting rate 0.25 seconds in.
        if (destorystarttime != 0)
        {
            particle.minEmission = particlenum * (1 - (Time.time - destorystarttime) / destorytime);
            particle.maxEmission = particlenum * (1 - (Time.time - destorystarttime) / destorytime);
            if (Time.time - destorystarttime > destorytime)
            {
                // Heals HealthPointPer percent of max HP, truncated to int: 5 percent of a max HP
                // of 1000 gives 50.
                float healthpercent = DataManager.Instance.player.GetMAXHP() * HealthPointPer / 100f;
            
                if (DataManager.Instance.player.GetStatus(player.GetComponent<PlatformerController>().curPlayer) != PlayerStatus.Die)
                {
                    DataManager.Instance.player.ChangeHp((int)healthpercent, player.GetComponent<PlatformerController>().curPlayer);
                }
                GameObject.Destroy(gameObject);
            }
        }

        // The target follows whichever body is current, keeping this object's own z.
        if (player.GetComponent<PlatformerController>().curPlayer == CurPlayer.Hun)
        {
            targetPos = new Vector3(hunBody.transform.position.x, hunBody.transform.position.y, transform.position.z);
        }
        else 
        {
            targetPos = new Vector3(shangBody.transform.position.x, shangBody.transform.position.y, transform.position.z);
        }

        Vector3 movedVector = new Vector3(targetPos.x - transform.position.x, targetPos.y - transform.position.y, 0);

        if (!destorystart)
        {
            Vector3 vector;
            if (transform.position.x > targetPos.x)
            {
                // x steps one unit toward the target, and y steps by the arctangent of the slope,
                // signed to point toward the target. A dx of 2 and dy of 2 give (1, about 0.785)
                // before scaling.
                vector = new Vector3(-1, -Mathf.Atan(movedVector.y / movedVector.x), 0);
            }
            else
            {
                vector = new Vector3(1, Mathf.Atan(movedVector.y / movedVector.x), 0);
            }
            transform.position = transform.position + vector * Time.deltaTime * speed;
        }
        else
        {
            // Once the fade starts, the pickup sticks to the target.
            transform.position = targetPos;
        }
        if (Mathf.Pow(Mathf.Pow(movedVector.x, 2) + Mathf.Pow(movedVector.y, 2), 0.5f) < 0.3f)
        {
            DistroySelf();
        }
    }

    //销毁自己
    public void DistroySelf()
    {

        // Only the first call records the time and spawns the effect.
        if (!destorystart)
        {
            destorystarttime = Time.time;
            destorystart = true;
            Instantiate(effect, targetPos, new Quaternion());
        }

    }
}
