/*
 * Spawns a pre-rolled queue of enemies from two weighted groups, one per spawninterval. OnEnter
 * fills the queue with spawnAmount1 picks from group 1 followed by spawnAmount2 picks from group
 * 2. It also builds the special point table and one set of limited points shared by every limited
 * type. OnUpdate prunes dead or inactive enemies and dequeues the next prefab. If no free point
 * exists, the prefab goes back to the end of the queue. The state finishes once the queue is empty
 * and every tracked enemy is gone; there is no cap on live enemies.
 */
using System.Collections.Generic;
using System.Linq;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("TelvoRioBattle")]
    public class SpawnEnemyGroup : FsmStateAction
    {

        public FsmInt level;
        /// <summary>
        /// Seconds the timer must exceed between spawns; reset only after a successful spawn.
        /// </summary>
        public FsmFloat spawninterval;
        public UnityEngine.GameObject[] commonSpawnpoints;
        /// <summary>
        /// Non-null entries are tracked from the start and must be gone before the finish.
        /// </summary>
        public FsmGameObject[] firstwave;

        [ActionSection("SpawnGroup")]		// this is just a nice way to help organise Actions
        public bool useResourceSystem;

        /// <summary>
        /// Number of picks from group 1, all queued ahead of group 2.
        /// </summary>
        public FsmInt spawnAmount1;
        [CompoundArray("Enemy Group 1", "Enemy", "Weight")]
        public UnityEngine.GameObject[] enemys1;
        [HasFloatSlider(0, 1)] // nice slider in the Unity inspector UI
        public FsmFloat[] weights1;

        public FsmInt spawnAmount2;
        [CompoundArray("Enemy Group 2", "Enemy", "Weight")]
        public UnityEngine.GameObject[] enemys2;
        [HasFloatSlider(0, 1)]
        public FsmFloat[] weights2;
       
        [ActionSection("SpawnSpecialPoints")]		// this is just a nice way to help organise Actions
        [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
        public UnityEngine.GameObject[] enemyTypes; 
        /// <summary>
        /// Comma-separated indices into commonSpawnpoints for each entry of enemyTypes.
        /// </summary>
        public string[] specialIndex;
        [ActionSection("SpawnLimitedPoints")]		// this is just a nice way to help organise Actions
        public UnityEngine.GameObject[] limitEnemys; 
        /// <summary>
        /// A single comma-separated index list into commonSpawnpoints, such as "1,4".
        /// </summary>
        public string limitedIndex;
        
        // event to send when Finished:
        public FsmEvent finishEvent;

        //---------------Variables for Character Creat-----------------------------

        private int spawnAmount1Count;
        private int spawnAmount2Count;
        
        /// <summary>
        /// Prefabs still to spawn, in roll order.
        /// </summary>
        private Queue<UnityEngine.GameObject> spawnenemys;

        private List<UnityEngine.GameObject> currentEnemy;

        private Dictionary<string, UnityEngine.GameObject[]> specialPoints; //enemyPrefab和出生在特定点的对应关系

        private List<string> limitedEnemys;

        private UnityEngine.GameObject[] limitedPoints;
        /// <summary>
        /// Occupant per limited point; a slot is free when null or inactive.
        /// </summary>
        private UnityEngine.GameObject[] limits;

        // float timer, check time spent in the state
        private float timer;
        public FsmBool useInirtial;
        public FsmGameObject inirtialObject;
        /// <summary>
        /// Only these three fields are reset; other inspector values keep what they had.
        /// </summary>
        public override void Reset()
        {
            useInirtial = false;
            useResourceSystem = false;
            inirtialObject = null;
        }

        /// <summary>
        /// Unlike the other spawners, entry never finishes early; OnUpdate decides the finish.
        /// </summary>
        public override void OnEnter()
        {
            spawnenemys = new Queue<UnityEngine.GameObject>();
           
            currentEnemy = new List<UnityEngine.GameObject>();
            for (int i = 0; i < firstwave.Length; i++)
            {
                if (firstwave[i].Value != null)
                {
                    currentEnemy.Add(firstwave[i].Value);
                }
            }

            spawnAmount1Count = spawnAmount1.Value;
            while (spawnAmount1Count > 0)
            {
                int index = ActionHelpers.GetRandomWeightedIndex(weights1);
                // With spawnAmount1 3 and spawnAmount2 2, five prefabs are queued, and the first
                // three come from group 1.
                spawnenemys.Enqueue(enemys1[index]);
                spawnAmount1Count--;
            }

            spawnAmount2Count = spawnAmount2.Value;
            while (spawnAmount2Count > 0)
            {
                int index = ActionHelpers.GetRandomWeightedIndex(weights2);
                spawnenemys.Enqueue(enemys2[index]);
                spawnAmount2Count--;
            }

            specialPoints = new Dictionary<string, UnityEngine.GameObject[]>();

            if (enemyTypes != null && specialIndex !=null)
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
                        // Add throws if two entries share an enemy name.
                        specialPoints.Add(enemyName, spawnPointArray);
                    }
                }
             }

            // BattleRandomPoint reads limitedEnemys on every spawn, so this list must be built
            // here.
            if(limitEnemys!=null)
            {
                limitedEnemys = new List<string>();
                for (int i = 0; i < limitEnemys.Length; i++)
                {
                    string enemyName = limitEnemys[i].GetComponent<Enemy>().name;
                    limitedEnemys.Add(enemyName);
                }

                string[] indexArray = limitedIndex.Split(',');
                // An empty limitedIndex builds no points or slots.
                if (limitedIndex.Length != 0)
                {
                    limitedPoints = new UnityEngine.GameObject[indexArray.Length];
                    for (int i = 0; i < indexArray.Length; i++)
                    {
                        limitedPoints[i] = commonSpawnpoints[int.Parse(indexArray[i])];
                    }

                    // All slots start null, so every limited point is free.
                    limits = new UnityEngine.GameObject[indexArray.Length];
                }
            }
            
              
            foreach(UnityEngine.GameObject e in currentEnemy)
            {
                e.GetComponent<Enemy>().enableAI = true;
            }

            
            timer = 0; //计时器归零
           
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
            }

            //计时
            timer += UnityEngine.Time.deltaTime;

            //生成
            if (currentEnemy.Count <= 0 && spawnenemys.Count<=0)
            {
                if (finishEvent != null)
                    Fsm.Event(finishEvent);

                Finish();
                return;
            }

            // Only the interval gates spawning; the number alive is not checked.
            if (timer > spawninterval.Value && spawnenemys.Count > 0)
            {
               //dequeue
                UnityEngine.GameObject enemyPrefab = spawnenemys.Dequeue();
                string enemyName = enemyPrefab.GetComponent<Enemy>().name;

                //determine spawnpoints
                bool isLimitCreat = false;
                int randomIndex = -1;
                UnityEngine.GameObject randomPoint = BattleRandomPoint(enemyPrefab, ref isLimitCreat, ref randomIndex);

                // On null, the prefab is re-queued at the back without resetting the timer, so the
                // next queued prefab is tried next frame.
                if (randomPoint != null)
                {
                    //creat new enemy
                    UnityEngine.GameObject newEnemy = BattleCreatEnemy(enemyPrefab, randomPoint);
                    if (isLimitCreat)
                    {
                        // The slot index is shared by all limited types, so any one of them blocks
                        // that point for the others.
                        limits[randomIndex] = newEnemy;
                    }

                    //add to currentEnemy
                    currentEnemy.Add(newEnemy);

                    //set timer
                    timer = 0;
                }else
                {
                    //enqueue
                    spawnenemys.Enqueue(enemyPrefab);
                }

            }

        }

        /// <summary>
        /// Builds the enemy, optionally parents it under inirtialObject and moves it to the point's
        /// x and y. It then turns it to the player and starts its AI at the configured level.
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

            if (useInirtial.Value)
            {
                // Needs inirtialObject set and an EnemyController on the new enemy.
                temp.transform.parent = inirtialObject.Value.transform;
                temp.GetComponent<EnemyController>().isActivePlatform = false;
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
        /// A limited type uses the shared limited points and returns null when all are occupied.
        /// Other types use their special list or commonSpawnpoints.
        /// </summary>
        private UnityEngine.GameObject BattleRandomPoint(UnityEngine.GameObject enemy, ref bool limitCreate, ref int randomPointIndex)
        {
            string enemyName = enemy.GetComponent<Enemy>().name;
            //if current enemy have limited points
            UnityEngine.GameObject[] spawnpoints;
            if (limitedEnemys.Contains(enemyName))
            {
                spawnpoints = limitedPoints;

                //determine whether could spawn
                List<int> availableIndex = new List<int>();
                for (int i = 0; i < limits.Length; i++)
                {
                    if (limits[i] == null || (limits[i] != null && !limits[i].activeInHierarchy))
                    {
                        availableIndex.Add(i);
                    }
                }

                if (availableIndex.Count > 0)
                {
                    // Picks among free slots only; limitCreate tells the caller to record the
                    // occupant.
                    randomPointIndex = availableIndex[AIUtil.GetRandomInt(0,availableIndex.Count-1)];
                    limitCreate = true;
                } else
                {
                    return null;
                }
            }
            else
            {
                //if current farm have special spawnPoint
                spawnpoints= commonSpawnpoints;
                if (specialPoints.ContainsKey(enemyName))
                {
                    spawnpoints = specialPoints[enemyName];
                }
                
                // limitCreate stays false here, so no slot is recorded.
                randomPointIndex = AIUtil.GetRandomInt(0, spawnpoints.Length - 1);
            }
            
            return spawnpoints[randomPointIndex];
        }

    }
}
