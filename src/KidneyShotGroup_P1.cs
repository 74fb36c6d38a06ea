/*
 * Schedules projectile volleys for the boss on kidneyLord. StartShot stores a pattern, interval,
 * count and argument and raises startShot. Update fires the first shot on the next frame, then
 * another each time the timer passes the interval, and Shot ends the sequence after count shots.
 * Pattern 1 scatters wheels around a point on line_flywheel. Pattern 2 places swords at random
 * spots in a box beside the boss. Pattern 3 lays swords in a row one unit apart. All spawning goes
 * through the KidneyLordAI_P1 cached in OnEnable.
 */
using UnityEngine;

public class KidneyShotGroup_P1 : MonoBehaviour
{
    public GameObject kidneyLord;

    public GameObject flywheel;

    //flysword
    public GameObject flysword;
    /// <summary>
    /// Box given relative to the boss. FlySword mirrors it to the side the boss faces, and
    /// OnDrawGizmos draws the left-facing placement in red.
    /// </summary>
    public Rect area_flysword;
    private Rect area_real;

    public GameObject line_flywheel;


    public GameObject flysword_toground;
    public GameObject line_flysword_toground;

    private KidneyLordAI_P1 kidneyLordAI;

    private int shotType;
    private float shot_interval;
    private int shot_index;
    private int shotCount;
    private float shot_arg;

    private bool startShot = false;
    private bool delayed = false;

    private float timer;

    void OnDrawGizmos()
    {
        Rect a = new Rect();
        // Left-facing placement: the box ends area_flysword.x to the left of the boss. With boss x
        // 10, x 2 and width 6, it spans 2 to 8.
        a.x = kidneyLord.transform.position.x - (area_flysword.width + area_flysword.x);
        a.y = kidneyLord.transform.position.y + area_flysword.y;
        a.width = area_flysword.width;
        a.height = area_flysword.height;
        Gizmos.color = Color.red;
        Vector3 p1 = new Vector3(a.xMin, a.yMax, 0);
        Vector3 p2 = new Vector3(a.xMin, a.yMin, 0);
        Vector3 p3 = new Vector3(a.xMax, a.yMax, 0);
        Vector3 p4 = new Vector3(a.xMax, a.yMin, 0);
        Gizmos.DrawLine(p1, p2);
        Gizmos.DrawLine(p2, p4);
        Gizmos.DrawLine(p4, p3);
        Gizmos.DrawLine(p3, p1);
    }

    void OnEnable()
    {
        shotType = 0;
        startShot = false;
        delayed = false;
        kidneyLordAI = kidneyLord.GetComponent<KidneyLordAI_P1>();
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

        // startShot is handled before delayed, so a StartShot during a running volley restarts it
        // with an immediate shot.
        if (delayed)
        {
            timer += Time.deltaTime;
            // A shot fires once timer exceeds the interval, so interval 0 fires one shot per
            // frame. The tick after the last shot only clears delayed.
            if (timer > shot_interval)
            {
                timer = 0f;
                Shot();
            }
        }
    }

    /// <summary>
    /// Only records the request; nothing spawns until the next Update, and count 0 spawns nothing.
    /// </summary>
    public void StartShot(int type, float interval, int count, float arg)
    {
        shotType = type;
        shot_interval = interval;
        shotCount = count;
        shot_arg = arg;
        shot_index = 0;
        startShot = true;
        delayed = false;
    }

    private void Shot()
    {
        // Reaching shotCount ends the volley by clearing delayed. An unknown type still advances
        // shot_index without spawning.
        if (shot_index >= shotCount)
        {
            delayed = false;
            return;
        }
        switch (shotType)
        {
            case 1: FlyWheel(); break;
            case 2: FlySword(); break;
            case 3: FlySword_Toground(); break;
        }
        ++shot_index;
    }

    private void FlyWheel()
    {
        // Each wheel lands within ±10 horizontally and ±2 vertically of (shot_arg, line height),
        // with its own random angle within ±45.
        float offset_x = 10f;
        float offset_y = 2f;
        float angle = 45f;

        Vector3 po = new Vector3(shot_arg, line_flywheel.transform.position.y, 0f);

        Vector3 offset_p = new Vector3(Random.Range(-offset_x, offset_x), Random.Range(-offset_y, offset_y), 0f);

        float angle_a = Random.Range(-angle, angle);

        GameObject obj = kidneyLordAI.CreateGameObject(flywheel, po + offset_p, new Quaternion());

        // The int cast truncates the facing, so any direction.x strictly between -1 and 1 becomes
        // 0.
        obj.GetComponent<KidneyLordFlyWheel>().Init(kidneyLord, kidneyLord, (int)kidneyLordAI.enemyController.movement.direction.x, angle_a);
    }

    private void FlySword()
    {
        area_real = new Rect();
        area_real.width = area_flysword.width;
        area_real.height = area_flysword.height;
        if (kidneyLordAI.enemyController.movement.direction.x < 0)
        {
            area_real.x = kidneyLord.transform.position.x - (area_flysword.width + area_flysword.x);
        }
        else
        {
            area_real.x = kidneyLord.transform.position.x + area_flysword.x;
        }
        area_real.y = kidneyLord.transform.position.y + area_flysword.y;

        float po_x = Random.Range(area_real.xMin, area_real.xMax);
        float po_y = Random.Range(area_real.yMin, area_real.yMax);

        float dirangle = 30f;

        // The ±30 range is shifted by -10, giving angles from -40 to 20.
        float angle = Random.Range(-dirangle-10f, dirangle-10f);

        Vector3 po = new Vector3(po_x, po_y, 0f);

        GameObject obj = kidneyLordAI.CreateGameObject(flysword, po, new Quaternion());

        obj.GetComponent<KidneyLordFlySword>().Init(kidneyLord, kidneyLord, (int)kidneyLordAI.enemyController.movement.direction.x, angle);
    }

    private void FlySword_Toground()
    {
        // Swords line up one unit apart, starting 5 below shot_arg in x; with shot_arg 20, the
        // first three land at 15, 16 and 17.
        float x = shot_arg - 5f + shot_index * 1f;
        Vector3 po = new Vector3(x, line_flywheel.transform.position.y, 0);

        GameObject obj = kidneyLordAI.CreateGameObject(flysword_toground, po, new Quaternion());

        obj.GetComponent<KidneyLordFlySword2>().Init(kidneyLord, kidneyLord, (int)kidneyLordAI.enemyController.movement.direction.x, 0);
    }
}
