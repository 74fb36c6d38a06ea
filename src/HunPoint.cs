/*
 * Drives a pickup that flies to the player's active body after SetStart. When its fade ends, it
 * adds hunPointNum points to that player and plays an absorb effect. Unlike HealthPoint, the
 * target player is set on the object and passed to the FSM in Awake. Start caches the
 * PlatformerController for the body lookups and the final reward.
 */
using UnityEngine;

public class HunPoint : MonoBehaviour
{


    //物品要去往的目标，暂时写的是Player 可以修改为要去往的其他目标
    public GameObject player;

    [System.NonSerialized]
    public PlayMakerFSM logicFSM;

    //吸收物品后的特效
    
    public new ParticleEmitter particle;

    //运动速度
    public int speed = 3;

    //销毁花费的时间
    public float destorytime = 0.5f;

    //获取Hun点数
    [System.NonSerialized]
    public int hunPointNum = 0;

    //控制开始往Player移动
    public bool startMoveToPlayer;

	
	//吸收魂魄点后玩家的动画
	public GameObject absorbEffictHun;
	public GameObject absorbEffictShang;

	
    float destorystarttime = 0;

    //每个player的点数
    float particlenum;

    //附着的状态
    bool destorystart = false;

    GameObject hunBody;

    GameObject shangBody;

    Vector3 targetPos;

    PlatformerController controller;
    void Awake()
    {
        logicFSM = GetComponent<PlayMakerFSM>();
        // player must be assigned before this component wakes, since Start also reads it.
        logicFSM.FsmVariables.GetFsmGameObject("Player").Value = player;
    }

    // Use this for initialization
    void Start()
    {
        controller = player.GetComponent<PlatformerController>();
        particlenum = particle.maxEmission;

        hunBody = controller.hunStatus.gameObject;
        shangBody = controller.shangStatus.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (startMoveToPlayer == true)
        {
            StartMoveToPlayer();
        }
    }

	//生成物品后i用
	
    public void SetStart()
    {
        startMoveToPlayer = true;
    }

    //物品的移动控制,物体先沿一定曲线向Player移动，到一定距离后自动快速靠近Player
    public void StartMoveToPlayer()
    {

        // During the fade, emission shrinks linearly to zero over destorytime seconds after
        // DistroySelf.
        if (destorystarttime != 0)
        {
            particle.minEmission = particlenum * (1 - (Time.time - destorystarttime) / destorytime);
            particle.maxEmission = particlenum * (1 - (Time.time - destorystarttime) / destorytime);
            if (Time.time - destorystarttime > destorytime)
            {
				// The absorb effect spawns at the player's position, moved 0.1 along -z.
				Vector3 pos = new Vector3(player.transform.position.x, player.transform.position.y, player.transform.position.z - 0.1f);
				
				// Points are added only while the player is not dead, but the absorb effect still
				// plays.
				if(DataManager.Instance.player.GetStatus() != PlayerStatus.Die)
				{
                	DataManager.Instance.player.AddPoint(hunPointNum, controller.curPlayer);
				}
				if(controller.curPlayer == CurPlayer.Hun)
				{
					Instantiate(absorbEffictHun, pos, player.transform.rotation);			
				}
				else
				{
					Instantiate(absorbEffictShang, pos, player.transform.rotation);			
				}
                GameObject.Destroy(gameObject);
            }
        }

        if (controller.curPlayer == CurPlayer.Hun)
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
            // Uses the same curved approach as HealthPoint: one unit of x toward the target and a
            // y step equal to the signed arctangent of the slope, both scaled by deltaTime and
            // speed.
            if (transform.position.x > targetPos.x)
            {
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
            transform.position = targetPos;
        }
        // Within 0.3 units the fade starts; unlike HealthPoint, no effect is spawned at this
        // point.
        if (Mathf.Pow(Mathf.Pow(movedVector.x, 2) + Mathf.Pow(movedVector.y, 2), 0.5f) < 0.3f)
        {
            DistroySelf();
        }
    }

    //销毁自己
    public void DistroySelf()
    {

        // Calls after the first do nothing, so the fade keeps its original start time.
        if (!destorystart)
        {
            destorystarttime = Time.time;
            destorystart = true;
        }

    }
}
