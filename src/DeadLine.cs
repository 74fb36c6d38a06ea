/*
 * Trigger area that kills any non-trap enemy entering it and damages the player, scaled by
 * difficulty. A PlayMaker FSM on the same object receives "Enter"; further player hits are ignored
 * until the FSM reaches "end" or "move to spawn point". If the player's HP is then zero or below,
 * DeadLineKill is posted with this object.
 */
using UnityEngine;

public class DeadLine : MonoBehaviour {    
    //-----on inspector------
    public int loseHP;
    
    //-----on runtime-----
    bool triggerEnter;
    PlayMakerFSM fsm;
    /// <summary>
    /// Damage multiplier from difficulty; any difficulty not listed in Awake keeps 1.
    /// </summary>
    float atk_multi;
    
    Rect bounds;
    BoxCollider selfCollider;
    
    #region Unity Methods
    
    void Awake() {
        triggerEnter = false;
        fsm = GetComponent<PlayMakerFSM>();
        atk_multi = 1;
        switch(GameMain.Instance.gameDifficult) {
            case GameDifficult.Level1:
                atk_multi = 0.5f;
                break;
            case GameDifficult.Level2:
                atk_multi = 2;
                break;
            case GameDifficult.Level3:
                atk_multi = 4;
                break;
            case GameDifficult.Level4:
                atk_multi = 8;
                break;
        }
    }

    void Update() {
        // Polls the FSM state name every frame to re-arm the player hit once the FSM's sequence
        // has finished.
        if (fsm.ActiveStateName.Equals("end") || fsm.ActiveStateName.Equals("move to spawn point")) {
            triggerEnter = false;
        }
    }

    // Draw the bounds in the editor window.
    void OnDrawGizmos() {
        selfCollider = GetComponent<BoxCollider>();
        // As in the helper components, only position and size are used here, not the collider
        // center.
        bounds.x = gameObject.transform.position.x - selfCollider.size.x / 2;
        bounds.y = gameObject.transform.position.y - selfCollider.size.y / 2;
        bounds.width = selfCollider.size.x;
        bounds.height = selfCollider.size.y;
        
        Gizmos.color = new Color(0f, 125f, 255f, 1f);
        
        Vector3 tl = new Vector3(bounds.xMin, bounds.yMin, 0);
        Vector3 bl = new Vector3(bounds.xMin, bounds.yMax, 0);
        Vector3 tr = new Vector3(bounds.xMax, bounds.yMin, 0);
        Vector3 br = new Vector3(bounds.xMax, bounds.yMax, 0);
        if(gameObject.transform.localRotation.eulerAngles.z != 0) {
            tl = calEuler(tl);
            bl = calEuler(bl);
            tr = calEuler(tr);
            br = calEuler(br);
        }
        
        Gizmos.DrawLine(tl, bl);
        Gizmos.DrawLine(bl, br);
        Gizmos.DrawLine(br, tr);
        Gizmos.DrawLine(tr, tl);
    }
    
    // when trigger the player, hp will be deceased and start dying
    void OnTriggerEnter(Collider other) {
        if(other.tag == "enemy") {
            // The Enemy component may sit on the collider's own object or on its direct parent.
            if(other.gameObject.GetComponent<Enemy>()) {
                Enemy enemy = other.gameObject.GetComponent<Enemy>();
                if(enemy.type != Enemy.EnemyType.Trap) {
                    enemy.InstantDeath(false);
                }
            } else if(other.gameObject.transform.parent != null && other.gameObject.transform.parent.GetComponent<Enemy>()) {
                Enemy enemy = other.gameObject.transform.parent.GetComponent<Enemy>();
                if(enemy.type != Enemy.EnemyType.Trap) {
                    enemy.InstantDeath(false);
                }
            }
        } else if(other.tag == "Player" && !triggerEnter) {
            triggerEnter = true;
            
            // E.g. loseHP 10 at Level2 gives -20; the int cast truncates toward zero, so loseHP 3
            // at Level1 gives -1.5, which becomes -1.
            float hpChange = -atk_multi * loseHP;
            DataManager.Instance.player.ChangeHp((int)hpChange);

            GetComponent<PlayMakerFSM>().SendEvent("Enter");

            // Checked after ChangeHp, so it sees the reduced HP.
            if (DataManager.Instance.player.GetCurHP() <= 0) {
                EventManager.Instance.PostEvent(EventDefine.DeadLineKill, gameObject);
            }
        }
    }

    #endregion
    
    #region Functions
    
    public Vector3 calEuler(Vector3 point) {
        Vector3 local = point - gameObject.transform.position;
        local = Quaternion.Euler(0, 0, gameObject.transform.localRotation.eulerAngles.z) * local;

        return local + gameObject.transform.position;
    }

    #endregion
}
