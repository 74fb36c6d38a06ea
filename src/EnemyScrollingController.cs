/*
 * Holds the shared state and helpers for a scrolling enemy. Awake caches the camera tracker, the
 * "LogicFSM" PlayMaker FSM, the EnemyScrolling and SteeringBehaviour components, and turns the
 * BoxCollider on. Start finds the player, with a fallback. Helpers turn the enemy toward the
 * player, cap vector length and pull a proposed move back inside the camera view.
 */
using UnityEngine;
using System;

public class EnemyScrollingController : MonoBehaviour
{
    public EnemyControllerMovenment movement;

    [NonSerialized]
    public bool atkable = false;
    [NonSerialized]
    public bool atkedable = false;
    [NonSerialized]
    public GameObject player;
    [NonSerialized]
    public EnemyScrolling enemy;
    [NonSerialized]
    public PlayMakerFSM logicFSM;
    [NonSerialized]
    public SteeringBehaviour steeringBehaviour;
    [NonSerialized]
    public CameraTracker cameraController;

    protected GameObject archerGroup;

    protected Vector3 avoidPos;
    protected Vector3 centerPos;

    protected float timer;

    /// <summary>
    /// In the editor, draws green spheres at avoidPos and centerPos.
    /// </summary>
    void OnDrawGizmos()
    {
        Color prevColor = new Color(0f, 1f, 0f, 1f);

        Gizmos.color = prevColor;
        Gizmos.DrawSphere(avoidPos, 0.4f);
        Gizmos.DrawSphere(centerPos, 0.4f);
    }

    #region MONO_BEHAVIOUR
    protected void Awake()
    {
        // Needs an object named "Camera Track" with a CameraTracker.
        cameraController = GameObject.Find("Camera Track").GetComponent<CameraTracker>();

        PlayMakerFSM[] FSMs = GetComponents<PlayMakerFSM>();
        foreach (PlayMakerFSM fsm in FSMs)
        {
            if (fsm.FsmName.Equals("LogicFSM"))
            {
                logicFSM = fsm;
                break;
            }
        }

        enemy = GetComponent<EnemyScrolling>();

        gameObject.GetComponent<BoxCollider>().enabled = true;

        steeringBehaviour = GetComponent<SteeringBehaviour>();
    }

    protected void Start()
    {
        player = DataManager.Instance.player.playerObject;

        // Falls back to GameMain's player when DataManager has none.
        if (player == null)
        {
            player = GameMain.Instance.player;
        }
    }
    
    protected virtual void Update()
    {
    }
    #endregion

    protected void OnDeath()
    {
    }

    /// <summary>
    /// Ignores collisions with every "ground02" and "ground" object that has a collider. Nothing
    /// here restores them.
    /// </summary>
    public void IgnoreAllCollision()
    {
        GameObject[] groundObject = GameObject.FindGameObjectsWithTag("ground02");

        foreach (GameObject ground in groundObject)
        {
            if (ground.GetComponent<Collider>() && ground != gameObject)
            {
                Physics.IgnoreCollision(gameObject.collider, ground.collider, true);
            }
        }


        groundObject = GameObject.FindGameObjectsWithTag("ground");

        foreach (GameObject ground in groundObject)
        {
            if (ground.GetComponent<Collider>() && ground != gameObject)
            {
                Physics.IgnoreCollision(gameObject.collider, ground.collider, true);
            }
        }

    }

    public void TurnToPlayer()
    {
        if (player == null || gameObject == null)
        {
            return;
        }
        else
        //player在右边
        if (player.transform.position.x > gameObject.transform.position.x)
        {
            ApplyTurn(1);
        }//player在左边
        else
            if (player.transform.position.x < gameObject.transform.position.x)
        {
            ApplyTurn(-1);
        }
    }

    public void ApplyTurn(int direct)
    {
    }

    public void TurnAround()
    {
    }

    public Vector3 Forward()
    {
        return movement.direction;
    }

    public Vector3 Velocity()
    {
        return movement.velocity;
    }

    protected Vector3 TruncateLength(Vector3 vector, float maxLength)
    {
        // Compares squared lengths so the square root is taken only when the vector must shrink.
        // Example: (6,8,0) with max 5 has length 10 and is scaled by 0.5 to (3,4,0).
        float maxLengthSq = maxLength * maxLength;
        float vecLengthSq = vector.sqrMagnitude;

        if (vecLengthSq <= maxLengthSq)
        {
            return vector;
        }

        return vector * (maxLength / Mathf.Sqrt(vecLengthSq));
    }

    public void Destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public Vector3 CheckBounding(Vector3 offset)
    {
        // Treats orthographicSize as half the view height and size·16/9 as half the width. Margins
        // are 5 at the top, 1 at the bottom and 0.5 at the sides.
        Vector3 newPos = transform.position + offset;

        float xOffset = 0.5f;
        float topOffset = 5.0f;
        float bottomOffset = 1.0f;

        float topBorder = Camera.mainCamera.transform.position.y + Camera.mainCamera.orthographicSize - topOffset;
        float bottomBorder = Camera.mainCamera.transform.position.y - Camera.mainCamera.orthographicSize + bottomOffset;
        float leftBorder = Camera.mainCamera.transform.position.x - Camera.mainCamera.orthographicSize / 9 * 16 + xOffset;
        float rightBorder = Camera.mainCamera.transform.position.x + Camera.mainCamera.orthographicSize / 9 * 16 - xOffset;

        if (newPos.y > topBorder)
        {
            // Each overshoot is subtracted so the new position lands on the border. Example:
            // camera y 0 and size 5 give a top border of 0; position -0.5 with offset.y 1 becomes
            // offset.y 0.5.
            offset.y = offset.y - (Mathf.Abs(newPos.y - topBorder));
        }

        if (newPos.y < bottomBorder)
        {
            offset.y = offset.y + (Mathf.Abs(newPos.y - bottomBorder));
        }

        if (newPos.x > rightBorder)
        {
            offset.x = offset.x - (Mathf.Abs(newPos.x - rightBorder));
        }

        if (newPos.x < leftBorder)
        {
            offset.x = offset.x + (Mathf.Abs(newPos.x - leftBorder));
        }

        return offset;
    }

    [Serializable]
    public class EnemyControllerMovenment
    {
        [NonSerialized]
        public float speed = 0.0f;
        [NonSerialized]
        public bool isMoving = false;
        [NonSerialized]
        public CollisionFlags collisionFlags;
        [NonSerialized]
        public float verticalSpeed = 0.0f;

        [NonSerialized]
        public MoveType moveType = MoveType.Flying;

        public float maxSpeed = 20.0f;
        public float offsetToCenter = 10.0f;

        [NonSerialized]
        public Vector3 direction = new Vector3(-1.0f, 0.0f, 0.0f);
        [NonSerialized]
        public float heading = -1.0f;
        public float space = 7.0f;
        
        [NonSerialized]
        public Vector3 velocity = Vector3.zero;
        public float horizontalSpeed = 10.0f;
        public float gravity = -19.8f;

        [NonSerialized]
        public Vector3 optimazationVector = Vector3.zero;
        public float optimazationFactor = 0.5f;
    }

    public enum MoveType
    {
        None,
        Flying,
        Falling,
        Evading,
        Attacking,
        Rushing
    }
}
