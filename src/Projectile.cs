/*
 * Flies a lobbed shot from its position toward where the player stood when it was enabled, and
 * passes the explosion to its PlayMaker FSM on contact. On the first Update after enabling, Init
 * builds a parabola through a vertex raised by the launch angle, or uses plain gravity fall for
 * short throws. UpdateMovement then advances the shot each frame. initProjectile replaces the
 * endpoints and direction, but OnEnable overwrites them, so it must run after enabling and before
 * the first Update. OnDisable restores the speeds and clears isInit, so a reused projectile
 * recomputes its path.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

    private enum ProjectileMoveMode
    {
        Curve,
        Falling
    }
    private ProjectileMoveMode movementMode;

    //移动方向，1向右，-1向左
    public float direction = 1;
    //移动速度
    public float speed = 15;
    //垂直移动初始速度
    private float speedY = 5;
    //重力
    private float gravity = 40;
    //垂直位移
    public float vertexY = 0;

    //抛射角度
    public float luanchAngel = 45;
    //坐标转换门槛值
    public float threshValue = 20;

    //二次函数的系数 
    private float curveFunctionA;

    private PlayMakerFSM fsm;

    //初始坐标
    private Vector3 startPos = Vector3.zero;
    //终点坐标
    private Vector3 endPos = Vector3.zero;
    //curve顶点坐标
    private Vector3 vertex = Vector3.zero;

    //数据保存
    private float saveSpeed;
    private float saveSpeedY;
    private float saveGravity;
    private bool isInit;

    /// <summary>
    /// Draws the two legs start–vertex and vertex–end, the triangle the curve is built from.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(startPos, vertex);
        Gizmos.DrawLine(endPos, vertex);
    }

    /// <summary>
    /// Stores the starting speeds and gravity so OnDisable can restore what a hit zeroed.
    /// </summary>
    void Awake()
    {
        fsm = GetComponent<PlayMakerFSM>();
        isInit = false;
        saveSpeed = speed;
        saveSpeedY = speedY;
        saveGravity = gravity;
    }

    void OnEnable()
    {
        startPos = transform.position;
        // Without a player object, the target is the start point itself.
        if (DataManager.Instance.player.playerObject != null)
        {
            endPos = DataManager.Instance.player.playerObject.transform.position;
        }
        else
        {
            endPos = transform.position;
        }
        direction = (endPos - startPos).x;
        // Reduced to ±1 from the horizontal offset; for example, an offset of -8 gives -1.
        direction = direction / Mathf.Abs(direction);
    }

    void OnDisable()
    {
        speed = saveSpeed;
        speedY = saveSpeedY;
        gravity = saveGravity;
        isInit = false;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }
    public void initProjectile(Vector3 startPoint, Vector3 endPoint, float dir)
    {
        direction = dir;
        startPos = startPoint;
        endPos = endPoint;
    }
    //初始化曲线抛物线所有数据
    private void Init()
    {
        isInit = true;

        float tanAngel = Mathf.Tan(Mathf.Deg2Rad * luanchAngel);
        // Half the horizontal span. With launch angle 45, tan is 1, so a span of 30 gives dst 15
        // and a vertex 15 above the start, at the midpoint.
        float dst = Mathf.Abs(endPos.x - startPos.x) / 2;
        vertexY = tanAngel * dst;

        vertex.y = startPos.y + vertexY;
        vertex.x = (startPos.x + endPos.x) / 2;
        GameDifficult diff = GameMain.Instance.gameDifficult;
        // Moves the vertex in +x by a random amount: up to 4 at Level1 down to up to 1 at Level4.
        // Other difficulties add nothing.
        if (diff == GameDifficult.Level1)
        {
            vertex.x += Random.Range(0f, 4f);
        }
        else if (diff == GameDifficult.Level2)
        {
            vertex.x += Random.Range(0f, 3f);
        }
        else if (diff == GameDifficult.Level3)
        {
            vertex.x += Random.Range(0f, 2f);
        }
        else if (diff == GameDifficult.Level4)
        {
            vertex.x += Random.Range(0f, 1f);
        }
        vertex.z = endPos.z;
        // The coefficient a in y = a(x − vertex.x)² + vertex.y, which UpdateMovement uses,
        // computed from the start point and the vertex.
        curveFunctionA = AIUtil.CalCurveFunctionA(startPos, vertex);
        // A full span above threshValue uses the curve: with threshValue 20, a span of 30 is Curve
        // and 16 is Falling.
        if (dst * 2 > threshValue)
        {
            movementMode = ProjectileMoveMode.Curve;
        }
        else
        {
            movementMode = ProjectileMoveMode.Falling;
        }
    }

    void Update()
    {
        // Set-up runs lazily, so the path uses whatever endpoints OnEnable or initProjectile left.
        if (!isInit)
            Init();

        UpdateMovement();
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "playerattack" || other.tag == "Player" || other.tag == "ground" || other.tag == "floor2" || other.tag == "wall1" || other.tag == "wall2")
        {
            // Zeroing every speed freezes the shot in both modes; the disabled collider stops
            // repeat triggers while the FSM explodes it.
            speed = 0;
            speedY = 0;
            gravity = 0;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            fsm.SendEvent("Explode");
        }
    }
    private void UpdateAttack()
    {
        float attackXdirection = (DataManager.Instance.player.playerObject.transform.position - transform.position).x;
        attackXdirection = attackXdirection / Mathf.Abs(attackXdirection);
        GetComponentInChildren<AttackProperty>().movementX = attackXdirection * Mathf.Abs(GetComponentInChildren<AttackProperty>().movementX);
    }
    private void UpdateMovement()
    {
        if (movementMode == ProjectileMoveMode.Curve)
        {
            Vector3 curvePos = Vector3.zero;
            // x advances at a constant rate and y is read off the parabola, so the shot stays
            // exactly on the curve at any frame time.
            curvePos.x = transform.position.x + direction * speed * Time.deltaTime;
            curvePos.y = curveFunctionA * (curvePos.x - vertex.x) * (curvePos.x - vertex.x) + vertex.y;
            curvePos.z = transform.position.z;
            transform.position = curvePos;
        }
        else if (movementMode == ProjectileMoveMode.Falling)
        {
            Vector3 fallingPos = Vector3.zero;
            fallingPos.x = transform.position.x + direction * speed * Time.deltaTime;
            // Velocity is updated before position. From speedY 5 with gravity 40 and a 0.02 s
            // frame, speedY becomes 4.2 and y rises 0.084.
            speedY = speedY - gravity * Time.deltaTime;

            fallingPos.y = transform.position.y + speedY * Time.deltaTime;
            fallingPos.z = transform.position.z;
            transform.position = fallingPos;
        }
    }
}
