/*
 * Spawns a fixed total of boss enemies, keeping no more alive than maxAmount_firstwave has slots,
 * and shows a hit point bar for each. OnEnter counts the first wave against totalAmount and parses
 * the special and limited spawn tables. OnUpdate removes enemies that are gone, inactive or in the
 * "dead lie" state. It then spawns one weighted-random enemy whenever spawninterval passes and a
 * slot is free. The state fires finishEvent once nothing is alive or left to spawn.
 */
using System.Collections.Generic;
using System.Linq;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("TelvoRioBattle")]
    public class SpawnBossRandomEX : FsmStateAction
    {

        /// <summary>
        /// Counts the first wave: totalAmount 5 with two first-wave enemies leaves three to spawn.
        /// </summary>
        public int totalAmount; //怪物总数量
        public float spawninterval;
        /// <summary>
        /// The slot count, empty slots included, caps the live enemies; the non-null entries start
        /// the battle.
        /// </summary>
        public FsmGameObject[] maxAmount_firstwave;
        public UnityEngine.GameObject[] commonSpawnpoints;

        /// <summary>
        /// Passed to LevelSetting on each spawned enemy.
        /// </summary>
        public FsmInt level;

        /// <summary>
        /// When true, enemies come from ResourceManager by prefab name instead of Instantiate.
        /// </summary>
        public bool useResourceSystem;
        /// <summary>
        /// Paired by index with weights, from which GetRandomWeightedIndex picks the prefab.
        /// </summary>
        [CompoundArray("Enemys", "Enemy", "Weight")]
        public UnityEngine.GameObject[] enemys;
        [HasFloatSlider(0, 1)] // nice slider in the Unity inspector UI
        public FsmFloat[] weights;
       
        /// <summary>
        /// Comma-separated indices into commonSpawnpoints restricting where each listed type may
        /// appear.
        /// </summary>
        [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")] 
        public UnityEngine.GameObject[] enemyTypes; 
        public string[] specialIndex; 
        /// <summary>
        /// Like the special table, but each point holds only one live enemy of its type.
        /// </summary>
        [CompoundArray("LimitedSpawnPoints", "Enemy", "PointIndex")]
        public UnityEngine.GameObject[] limitEnemys; 
        public string[] limitedIndex;

        // event to send when Finished:
        public FsmEvent finishEvent;

        //---------------Variables for Character Creat-----------------------------

        private int remainAmount; //怪物总数量

        private int maxAmount; //敌人场上最大数量

        private Dictionary<string, UnityEngine.GameObject[]> specialPoints; //enemyPrefab和出生在特定点的对应关系

        /// <summary>
        /// Point list per limited type, matched by index with the slots in limits.
        /// </summary>
        private Dictionary<string, UnityEngine.GameObject[]> limitedPoints;

        private List<UnityEngine.GameObject> currentEnemy; //当前场上怪物List

        private Dictionary<string, UnityEngine.GameObject[]> limits; //当前限定生成点的情况（所有怪物类型先都创建null对象）
       
        // float timer, check time spent in the state
        private float timer;
        
        private bool goblinEventFinished;
        private int goblinSpawnIndex;
        /// <summary>
        /// The finish also waits while this is active.
        /// </summary>
        private UnityEngine.GameObject goblin;

        /// <summary>
        /// Leaves every inspector value unchanged.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Needs enemys; without it the state fires finishEvent and ends at once.
        /// </summary>
        public override void OnEnter()
        {
            remainAmount = totalAmount;

            if (enemys != null)
            {
                maxAmount = maxAmount_firstwave.Length; //设置场上最大数量

                currentEnemy = new List<UnityEngine.GameObject>();
                for (int i = 0; i < maxAmount; i++)
                {
                    if (maxAmount_firstwave[i].Value != null)
                    {
                        currentEnemy.Add(maxAmount_firstwave[i].Value);
                        // Each first-wave boss gets its hit point bar shown.
                        GameMain.Instance.UI.bossHp.ShowTargetHP(maxAmount_firstwave[i].Value);
                    }
                }


                specialPoints = new Dictionary<string, UnityEngine.GameObject[]>();

                if (enemyTypes != null && specialIndex != null)
                {
                    for (int i = 0; i < enemyTypes.Length; i++)
                    {
                        if (enemyTypes[i] != null)
                        {
                            string enemyName = enemyTypes[i].GetComponent<Enemy>().name;
                            string[] indexArray = specialIndex[i].Split(',');
                            UnityEngine.GameObject[] spawnPointArray = new UnityEngine.GameObject[indexArray.Length];
                            for (int m = 0; m < indexArray.Length; m++)
                            {
                                spawnPointArray[m] = commonSpawnpoints[int.Parse(indexArray[m])];
                            }
                            specialPoints.Add(enemyName, spawnPointArray);
                        }
                    }
                }

                limits = new Dictionary<string, UnityEngine.GameObject[]>();
                limitedPoints = new Dictionary<string, UnityEngine.GameObject[]>();
                if (limitEnemys != null && limitedIndex != null)
                {


                    for (int i = 0; i < limitEnemys.Length; i++)
                    {
                        if (limitEnemys[i] != null)
                        {
                            string enemyName = limitEnemys[i].GetComponent<Enemy>().name;
                            string[] indexArray = limitedIndex[i].Split(',');
                            UnityEngine.GameObject[] spawnPointArray = new UnityEngine.GameObject[indexArray.Length];
                            for (int m = 0; m < indexArray.Length; m++)
                            {
                                spawnPointArray[m] = commonSpawnpoints[int.Parse(indexArray[m])];
                            }
                            limitedPoints.Add(enemyName, spawnPointArray);

                            UnityEngine.GameObject[] limitArray = new UnityEngine.GameObject[spawnPointArray.Length];
                            limits.Add(enemyName, limitArray);
                        }
                    }
                }

                // If totalAmount is below the first-wave count, this goes negative, which simply
                // stops spawning.
                remainAmount -= currentEnemy.Count;
                foreach (UnityEngine.GameObject e in currentEnemy)
                {
                    e.GetComponent<Enemy>().enableAI = true;
                }

                timer = 0; //计时器归零

                goblinEventFinished = true;
                goblin = null;
            }
            else
            {
                if (finishEvent != null)
                    Fsm.Event(finishEvent);

                Finish();
            }
        }

        public override void OnUpdate()
        {
            //检测当前怪物状态（对象是否被移除）
            for (int i = 0; i < currentEnemy.Count; i++)
            {
                if (currentEnemy[i] == null || (currentEnemy[i] != null && !currentEnemy[i].activeInHierarchy))
                {
                    currentEnemy.RemoveAt(i);
                    i--;
                }
                else
                {
                    // An enemy whose logic FSM sits in "dead lie" is destroyed and dropped, so its
                    // body no longer fills a slot or delays the finish.
                    if (currentEnemy[i].GetComponent<Enemy>().logicFSM.ActiveStateName.Equals("dead lie"))
                    {
                        UnityEngine.GameObject.Destroy(currentEnemy[i]);
                        currentEnemy.RemoveAt(i);
                        // Stepping i back rechecks the element that shifted into this index.
                        i--;
                    }
                }
            }

            //计时
            timer += UnityEngine.Time.deltaTime;
            
            //生成
            if (currentEnemy.Count <= 0 && remainAmount <= 0)
            {
                // The finish needs the enemy list empty, nothing left to spawn, and no active
                // goblin.
                if (goblin == null || !goblin.activeInHierarchy)
                {
                    GameMain.Instance.UI.bossHp.HideAllHP();
                    if (finishEvent != null)
                        Fsm.Event(finishEvent);

                    Finish();
                    return;
                }
            }

            // With maxAmount 2, one alive and remainAmount 3, a spawn follows once the timer
            // passes. The next waits until a slot frees and the interval passes again.
            if (timer > spawninterval && remainAmount>0 && currentEnemy.Count < maxAmount)
            {
                int index = ActionHelpers.GetRandomWeightedIndex(weights);
                UnityEngine.GameObject enemyPrefab = enemys[index];
                string enemyName = enemyPrefab.GetComponent<Enemy>().name;
                    
                //determine spawnpoints
                bool isLimitCreat = false;
                int randomIndex = -1;
                UnityEngine.GameObject randomPoint = BattleRandomPoint(enemyPrefab, ref isLimitCreat, ref randomIndex);

                // On null nothing is consumed and the timer keeps running, so the spawn is retried
                // next frame.
                if (randomPoint != null)
                {
                    //creat new enemy
                    UnityEngine.GameObject newEnemy = BattleCreatEnemy(enemyPrefab, randomPoint);
                    if (isLimitCreat)
                    {
                        // Marks the limited point occupied until this enemy is gone or inactive.
                        limits[enemyName][randomIndex] = newEnemy;
                    }

                    //add to currentEnemy
                    currentEnemy.Add(newEnemy);

                    GameMain.Instance.UI.bossHp.ShowTargetHP(newEnemy);

                    //set remainAmount and timer
                    timer = 0;
                    remainAmount--;
                }

            }

        }

        /// <summary>
        /// Builds the enemy from the pool or by Instantiate, moves it to the point's x and y and
        /// turns it to the player. It then starts its AI at the configured level.
        /// </summary>
        private UnityEngine.GameObject BattleCreatEnemy(UnityEngine.GameObject enemy, UnityEngine.GameObject spawnPoint)
        {
            UnityEngine.GameObject temp;
            if (useResourceSystem)
            {
                temp = global::ResourceManager.Instance.RequestResource(enemy.name);
                GlobalSystemData.SetActiveRecursively(temp, true);
                temp.GetComponent<Enemy>().dynamicCreated = true;
            }
            else
            {
                temp = UnityEngine.GameObject.Instantiate(enemy) as UnityEngine.GameObject;
            }

            // The enemy keeps its own z depth.
            UnityEngine.Vector3 spawnPosition = new UnityEngine.Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y, temp.transform.position.z);
            temp.transform.position = spawnPosition;

            if (temp.GetComponent<EnemyController>())
            {
                temp.GetComponent<EnemyController>().TurnToPlayer();
            }
            else if (temp.GetComponent<EnemyScrollingController>())
            {
                temp.GetComponent<EnemyScrollingController>().TurnToPlayer();
            }

            temp.GetComponent<Enemy>().enableAI = true;
            temp.GetComponent<Enemy>().LevelSetting(level.Value);

            return temp;
        }

        /// <summary>
        /// Returns null when all limited points for the type are taken. A limited entry overrides a
        /// special list, which overrides commonSpawnpoints.
        /// </summary>
        private UnityEngine.GameObject BattleRandomPoint(UnityEngine.GameObject enemy, ref bool limitCreate, ref int randomPointIndex)
        {
            string enemyName = enemy.GetComponent<Enemy>().name;
            //if current enemy have limited points
            UnityEngine.GameObject[] spawnpoints;
            if (limits.ContainsKey(enemyName))
            {
                spawnpoints = limitedPoints[enemyName];

                //determine whether could spawn
                List<int> availableIndex = new List<int>();
                for (int i = 0; i < limits[enemyName].Length; i++)
                {
                    if (limits[enemyName][i] == null || (limits[enemyName][i] != null && !limits[enemyName][i].activeInHierarchy))
                    {
                        availableIndex.Add(i);
                    }
                }

                if (availableIndex.Count > 0)
                {
                    // Picks among free slots only; limitCreate tells the caller to record the
                    // occupant.
                    randomPointIndex = availableIndex[AIUtil.GetRandomInt(0, availableIndex.Count - 1)];
                    limitCreate = true;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                //if current farm have special spawnPoint
                spawnpoints = commonSpawnpoints;
                if (specialPoints.ContainsKey(enemyName))
                {
                    spawnpoints = specialPoints[enemyName];
                }

                randomPointIndex = AIUtil.GetRandomInt(0, spawnpoints.Length - 1);
            }

            return spawnpoints[randomPointIndex];
        }

    }
}
