/*
 * Schedules the boss's summons with a timer loop. StartShot records pattern, interval, count and
 * two arguments. Update fires one shot at once and then one per elapsed interval, and Shot picks
 * the spawner from shotType until count is reached. For patterns 3 and 6, StartShot also fixes an
 * anchor point and facing, so later shots keep them even if the boss turns. Spawns go through the
 * KidneyLordAI_P2 cached in OnEnable, with the boss passed as both owner arguments.
 */
using UnityEngine;

public class KidneyShotGroup_P2 : MonoBehaviour
{
    public GameObject kidneyLord;

    public GameObject voidgap;
    public GameObject voidgrab;
    public GameObject flywheel;
    public GameObject voidgapcycle;
    public GameObject voidtrap;
    public GameObject voidSword;
    public GameObject voidWheelSword;
    public GameObject voidWheelSword2;

    public GameObject point_voidgap;
    public GameObject line_flywheel;
    public GameObject point_voidsword;
    public GameObject line_trap;
    public GameObject point_wheelsword;
    public GameObject point_wheelsword2;

    /// <summary>
    /// StartShot reads this for patterns 3 and 6, so it must not be called before OnEnable has run.
    /// </summary>
    private KidneyLordAI_P2 kidneyLordAI;

    private int shotType;
    private float shot_interval;
    private int shot_index;
    private int shotCount;
    private float shot_arg;
    private float shot_arg2;

    private bool startShot = false;
    private bool delayed = false;

    /// <summary>
    /// Set only by StartShot for patterns 3 and 6; other patterns leave the values from the last
    /// such call.
    /// </summary>
    private Vector3 basePoint;
    private int baseDir;

    private float timer;

    void OnEnable()
    {
        shotType = 0;
        startShot = false;
        delayed = false;
        kidneyLordAI = kidneyLord.GetComponent<KidneyLordAI_P2>();
    }

    void Update()
    {
        if (startShot)
        {
            startShot = false;
            delayed = true;
            timer = 0f;
            Shot();
        }

        if (delayed)
        {
            timer += Time.deltaTime;
            if (timer > shot_interval)
            {
                timer = 0f;
                Shot();
            }
        }
    }

    public void StartShot(int type, float interval, int count, float arg1, float arg2)
    {
        shotType = type;
        shot_interval = interval;
        shotCount = count;
        shot_arg = arg1;
        shot_arg2 = arg2;
        shot_index = 0;
        startShot = true;
        delayed = false;

        // Facing is sampled once here rather than per shot, so the whole volley keeps one
        // direction.
        if (shotType == 3)
        {
            basePoint = new Vector3(shot_arg, line_flywheel.transform.position.y, 0f);
            baseDir = (int)kidneyLordAI.enemyController.movement.direction.x;
        }
        else if (shotType == 6)
        {
            baseDir = (int)kidneyLordAI.enemyController.movement.direction.x;
            basePoint = new Vector3(point_voidsword.transform.position.x, point_voidsword.transform.position.y, 0);
        }
    }

    /// <summary>
    /// With this overload shot_arg2 becomes 0, which only VoidSword2 reads, as its y.
    /// </summary>
    public void StartShot(int type, float interval, int count, float arg)
    {
        StartShot(type, interval, count, arg, 0f);
    }

    private void Shot()
    {
        // A count of 0 ends the volley on the first tick with nothing spawned.
        if (shot_index >= shotCount)
        {
            delayed = false;
            return;
        }
        switch (shotType)
        {
            case 1: VoidGap(); break;
            case 2: VoidGrab(); break;
            case 3: FlyWheel(); break;
            case 4: VoidGapCycle(); break;
            case 5: VoidTrap(); break;
            case 6: VoidSword(); break;
            case 7: VoidWheelSword(); break;
            case 8: VoidSword2(); break;
        }
        ++shot_index;
    }
    //case 1 虚空裂隙攻击
    private void VoidGap()
    {
        GameObject obj = kidneyLordAI.CreateGameObject(voidgap, point_voidgap.transform.position, new Quaternion());
        obj.GetComponent<KidneyLordVoidGap>().Init(kidneyLord, kidneyLord, false, (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
    }
    //case 2 虚空扼杀
    private void VoidGrab()
    {
        int dir = (int)kidneyLordAI.enemyController.movement.direction.x;
        Vector3 point = kidneyLordAI.player.transform.position;
        // The grab lands 2 units past the player in the boss's facing direction: facing 1 with the
        // player at x 5 gives x 7. Its attack direction is set opposite the facing.
        point += new Vector3(dir * 2, 0f, 0f);
        GameObject obj = kidneyLordAI.CreateGameObject(voidgrab, point, new Quaternion());
        obj.GetComponent<KidneyLordVoidGrab>().Init(kidneyLord, kidneyLord, false, (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
        obj.GetComponent<KidneyLordVoidGrab>().SetAttackDirection(-(int)kidneyLordAI.enemyController.movement.direction.x);
    }
    //case 3 虚空风火轮
    private void FlyWheel()
    {
        float offset_x = 10f;
        float offset_y = 2f;
        float angle = 45f;

        // Offsets within ±10 and ±2 and an angle within ±45 are drawn fresh for each wheel around
        // the fixed basePoint.
        Vector3 offset_p = new Vector3(Random.Range(-offset_x, offset_x), Random.Range(-offset_y, offset_y), 0f);

        float angle_a = Random.Range(-angle, angle);

        GameObject obj = kidneyLordAI.CreateGameObject(flywheel, basePoint + offset_p, new Quaternion());

        obj.GetComponent<KidneyLordFlyWheel>().Init(kidneyLord, kidneyLord, baseDir, angle_a);
    }
    //case 4虚空裂隙连续攻击
    private void VoidGapCycle()
    {
        // The cycle spawns at this group's own position rather than at a marker.
        GameObject obj = kidneyLordAI.CreateGameObject(voidgapcycle, gameObject.transform.position, new Quaternion());
        obj.GetComponent<KidneyLordVoidGapCycle>().Init(kidneyLord, kidneyLord, false, (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
    }
    //case 5虚空陷阱
    private void VoidTrap()
    {
        GameObject obj = kidneyLordAI.CreateGameObject(voidtrap, line_trap.transform.position, new Quaternion());
        obj.GetComponent<KidneyLordVoidTrap>().Init(kidneyLord, kidneyLord, false, (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
    }
    //case 6 虚空威能
    private void VoidSword()
    {
        // The wheel sword spawns only with the first shot. Each shot then adds a sword stepped 6
        // units along baseDir: with baseDir -1 and basePoint x 30, shots 0, 1 and 2 land at 30, 24
        // and 18.
        if (shot_index == 0)
        {
            GameObject obj_w = kidneyLordAI.CreateGameObject(voidWheelSword, point_wheelsword.transform.position, new Quaternion());
            obj_w.GetComponent<KidneyLordFlyWheelSword>().Init(kidneyLord, kidneyLord, (int)kidneyLordAI.enemyController.movement.direction.x, 0f);
        }
        Vector3 point = basePoint + new Vector3(baseDir * shot_index * 6f, 0f, 0f);
        GameObject obj = kidneyLordAI.CreateGameObject(voidSword, point, new Quaternion());
        obj.GetComponent<KidneyLordVoidSword>().Init(kidneyLord, kidneyLord, true, baseDir, 0f);
    }
    //case 8 虚空威能2
    private void VoidSword2()
    {
        int dir = (int)kidneyLordAI.enemyController.movement.direction.x;
        // Swords step 3 units against the current facing from (shot_arg, shot_arg2); facing 1 with
        // shot_arg 10 gives x 10, 7 and 4. Facing is read per shot here, unlike pattern 6.
        Vector3 point = new Vector3(shot_arg + dir * shot_index * -3f, shot_arg2, 0);
        GameObject obj = kidneyLordAI.CreateGameObject(voidSword, point, new Quaternion());
        obj.GetComponent<KidneyLordVoidSword>().Init(kidneyLord, kidneyLord, false, dir, 0f);
    }

    private void VoidWheelSword()
    {
        GameObject obj = kidneyLordAI.CreateGameObject(voidWheelSword2, point_wheelsword2.transform.position, new Quaternion());
        // Passes a fixed -28 where the wheel patterns pass a random angle.
        obj.GetComponent<KidneyLordFlyWheelSword2>().Init(kidneyLord, kidneyLord, (int)kidneyLordAI.enemyController.movement.direction.x, -28f);
    }
}
