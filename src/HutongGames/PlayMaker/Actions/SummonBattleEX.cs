/*
 * Runs a wave of enemies led by summoners, like SummonBattle, with three additions: spawned
 * enemies get LevelSetting(level), they may be parented to a moving object when useInirtial is
 * set, and prefabs listed in limitEnemys are held to one live enemy per assigned spawn point.
 * OnEnter builds the special and limited point tables and an occupancy array per limited prefab.
 * BattleRandomPoint consults these tables to pick a point, and OnUpdate records each new limited
 * enemy in its occupancy slot. summon, called through each summoner's summonCraps delegate, sets
 * the spawn budget and may schedule a single goblin, and the state finishes when summoners,
 * tracked enemies and the goblin are all gone or inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("TelvoRioBattle")]
    public class SummonBattleEX : FsmStateAction
    {
        public FsmGameObject[] summoner;

        /// <summary>
        /// Seconds that timer must exceed before the next spawn.
        /// </summary>
        public float spawninterval;

        /// <summary>
        /// Pre-placed first-wave enemies; the array length, null slots included, becomes the cap
        /// maxAmount.
        /// </summary>
        public FsmGameObject[] maxAmount_firstwave;

        public int summonAmount;

        public GameObject[] commonSpawnpoints;

        /// <summary>
        /// Passed to LevelSetting on every enemy that BattleCreatEnemy creates.
        /// </summary>
        public FsmInt level;

        /// <summary>
        /// When true, BattleCreatEnemy parents new enemies to inirtialObject and clears
        /// EnemyController.isActivePlatform.
        /// </summary>
        public FsmBool useInirtial;

        //---借用惯性系对象 在行走的飞船上生成敌人--驶过
        public FsmGameObject inirtialObject;


        public bool useResourceSystem;

        /// <summary>
        /// Paired by index with weights for the weighted prefab pick.
        /// </summary>
        [CompoundArray("Enemys", "Enemy", "Weight")]
        public GameObject[] enemys;

        [HasFloatSlider(0.0f, 1f)]
        public FsmFloat[] weights;

        /// <summary>
        /// Paired by index with specialIndex, whose comma-separated entries index
        /// commonSpawnpoints.
        /// </summary>
        [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
        public GameObject[] enemyTypes;

        public string[] specialIndex;

        /// <summary>
        /// Paired with limitedIndex; a prefab here draws its points from limitedPoints, checked
        /// before specialPoints, and each of those points holds at most one live enemy.
        /// </summary>
        [CompoundArray("LimitedSpawnPoints", "Enemy", "PointIndex")]
        public GameObject[] limitEnemys;

        public string[] limitedIndex;


		/// <summary>
		/// Percent chance rolled on each summon until a goblin is scheduled; 0 disables it.
		/// </summary>
		public int goblinEventProbablity;

		
		public GameObject goblinPrefab;


        public FsmEvent finishEvent;




        /// <summary>
        /// Cap on tracked enemies alive at once.
        /// </summary>
        private int maxAmount;


        private Dictionary<String, GameObject[]> specialPoints;
        /// <summary>
        /// Prefab name to the spawn points reserved for that limited prefab.
        /// </summary>
        private Dictionary<String, GameObject[]> limitedPoints;

        private List<GameObject> currentSummoner;

        private List<GameObject> currentEnemy;

        /// <summary>
        /// Prefab name to an array parallel to limitedPoints[name] that holds the enemy last
        /// spawned at each point; a null or inactive entry marks the point free.
        /// </summary>
        private Dictionary<String,GameObject[]> limits;



        private float timer;

        /// <summary>
        /// Enemies still to create; each regular spawn decrements it and summon recomputes it.
        /// </summary>
        private int remainAmount;

		private bool  goblinEventFinished ;
		/// <summary>
		/// Set once a goblin is scheduled, so at most one goblin per OnEnter.
		/// </summary>
		private bool goblinSummoned;
        private GameObject goblin;
		private int goblinSpawnIndex;

        public override void Reset()
        {
            // Inertial parenting and pooling start off by default.
            useInirtial = false;


            useResourceSystem = false;
            inirtialObject = null;
        }

        public override void OnEnter()
        {
            if (summoner != null && enemys != null)
            {
                foreach (var item in summoner)
                {
                    if (item.Value != null)
                    {
                        var summonCrap = item.Value.GetComponent<Summoner>();
                        // Each invocation of this delegate refills remainAmount through summon.
                        summonCrap.summonCraps += summon;
                    }
                    GameMain.Instance.UI.bossHp.ShowTargetHP(item.Value);

                }

                // Example: four first-wave slots with one left empty give maxAmount 4 and three
                // tracked enemies.
                maxAmount = maxAmount_firstwave.Length;
                currentSummoner = new List<GameObject>();
                currentEnemy = new List<GameObject>();
                for (int i = 0; i < summoner.Length; i++)
                {
                    if (summoner[i].Value != null)
                    {
                        currentSummoner.Add(summoner[i].Value);
                    }
                }
                for (int i = 0; i < maxAmount; i++)
                {
                    if (maxAmount_firstwave[i].Value != null)
                    {
                        currentEnemy.Add(maxAmount_firstwave[i].Value);
                    }
                }

                specialPoints = new Dictionary<string, GameObject[]>();
                if (enemyTypes != null && specialIndex != null)
                {
                    for (int i = 0; i < enemyTypes.Length; i++)
                    {
                        if (enemyTypes[i] != null)
                        {
                            String name = enemyTypes[i].GetComponent<Enemy>().name;
                            String[] index = specialIndex[i].Split(',');
                            GameObject[] points = new GameObject[index.Length];
                            for (int j = 0; j < index.Length; j++)
                            {
                                points[j] = commonSpawnpoints[int.Parse(index[j])];
                            }
                            specialPoints.Add(name, points);
                        }
                    }
                }


                // Example: limitedIndex[i] "1,3" gives limitedPoints[name] =
                // {commonSpawnpoints[1], commonSpawnpoints[3]} and limits[name] = {null, null}, so
                // both points start free; a duplicate prefab name makes Dictionary.Add throw.
                limits= new Dictionary<string, GameObject[]>();
                limitedPoints = new Dictionary<string, GameObject[]>();
                if (limitEnemys != null && limitedIndex != null)
                {
                    for (int i = 0; i < limitEnemys.Length; i++)
                    {
                        if (limitEnemys[i] != null)
                        {
                            String name = limitEnemys[i].GetComponent<Enemy>().name;
                            String[] index = limitedIndex[i].Split(',');
                            GameObject[] points = new GameObject[index.Length];
                            for (int j = 0; j < index.Length; j++)
                            {
                                points[j] = commonSpawnpoints[int.Parse(index[j])];
                            }
                            limitedPoints.Add(name, points);


                            GameObject[] array=new GameObject[points.Length];
                            limits.Add(name, array);

                        }
                    }
                }


                foreach (var item in currentSummoner)
                {
                    item.GetComponent<Enemy>().enableAI = true;
                }
                foreach (var item in currentEnemy)
                {
                    item.GetComponent<Enemy>().enableAI = true;
                }
                // Resets per-entry spawn and goblin state so that each entry starts fresh.
                timer = 0;
                goblinEventFinished=true;
                goblinSummoned=false;
                goblin=null;


            }
            else
            {

                // Without summoners or enemy prefabs the state ends immediately.
                if (finishEvent != null)
                    Fsm.Event(finishEvent);
                Finish();
            }
        }



        public void summon()
        {
            // Example: summonAmount 5, maxAmount 3 and one tracked enemy alive give remainAmount
            // 2.
            remainAmount = Mathf.Min(summonAmount, maxAmount - currentEnemy.Count);
            if (goblinEventProbablity!=0&&!goblinSummoned)
            {
                // Random.Range with ints excludes 100, so the roll is 1 to 99.
                if(UnityEngine.Random.Range(1,100)<=goblinEventProbablity)
                {
                    goblinEventFinished=false;
                    
                    // The range is 0 to remainAmount inclusive; the goblin appears when the count
                    // of regular spawns left reaches this value.
                    goblinSpawnIndex=UnityEngine.Random.Range(0,remainAmount+1);
                    goblinSummoned=true;
                }
                
            }
        }

        public override void OnUpdate()
        {
            // Stepping i back after RemoveAt re-checks the element that shifted into slot i.
            for (int i = 0; i < currentSummoner.Count; i++)
            {
                if (currentSummoner[i] == null || (currentSummoner[i] != null && !currentSummoner[i].gameObject.activeInHierarchy))
                {
                    currentSummoner.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < currentEnemy.Count; i++)
            {
                if (currentEnemy[i] == null || (currentEnemy[i] != null && !currentEnemy[i].gameObject.activeInHierarchy))
                {
                    currentEnemy.RemoveAt(i);
                    i--;

                    // With a single-enemy cap, each loss restarts the interval before the
                    // replacement spawns.
                    if (maxAmount == 1)
                    {
                        timer = 0;
                    }
                }
            }

            timer += Time.deltaTime;
            // The state finishes only when no summoner or tracked enemy remains and the goblin is
            // absent or inactive.
            if (currentEnemy.Count <= 0 && currentSummoner.Count <= 0)
            {
                if(goblin==null||!goblin.activeInHierarchy)
                {
                    GameMain.Instance.UI.bossHp.HideAllHP();
                    if (finishEvent != null)
                        Fsm.Event(finishEvent);
                    Finish();
                    return;


                }

            }

            if (timer >spawninterval)
            {

                // The goblin takes this tick without resetting timer or using budget, and it is
                // not added to currentEnemy.
                if (!goblinEventFinished && remainAmount == goblinSpawnIndex)
                {

                    bool limitCreate = false;
                    int randomPointIndex = -1;
                    // If the goblin is a limited prefab with every point occupied, spawnPoint
                    // comes back null and no goblin is created, yet the event is still marked
                    // finished below.
                    GameObject spawnPoint = BattleRandomPoint(goblinPrefab,ref limitCreate,ref randomPointIndex);

                    if (spawnPoint != null)
                        goblin = BattleCreatEnemy(goblinPrefab, spawnPoint);

                    goblinEventFinished = true;

                }
                else
                    if (currentSummoner.Count > 0 && remainAmount > 0 && currentEnemy.Count < maxAmount)
                    {
                        //确定刷新点
                        int randomWigthIndex = ActionHelpers.GetRandomWeightedIndex(weights);

                        GameObject enemy = enemys[randomWigthIndex];

                        
                        string className = enemy.GetComponent<Enemy>().name;

                        bool limitCreate=false;
                        int randomPointIndex = -1;
                        // When the prefab is limited, limitCreate and randomPointIndex come back
                        // set, telling the caller which occupancy slot to fill.
                        GameObject spawnPoint = BattleRandomPoint(enemy, ref limitCreate, ref randomPointIndex);
                        





                        // A null point, such as when every limited point is busy, skips the spawn
                        // without using budget or resetting timer, so another weighted pick is
                        // tried next frame.
                        if (spawnPoint != null)
                        {
                            GameObject summonedChar = BattleCreatEnemy(enemy, spawnPoint);
                            if (limitCreate)
                            {
                                
                                // Records the occupant so that BattleRandomPoint treats this point
                                // as busy until the enemy is destroyed or deactivated.
                                limits[className][randomPointIndex]=summonedChar;
                            }  

                            currentEnemy.Add(summonedChar);
                            remainAmount--;
                            timer = 0f;
                        }

                    }
            }
        }

        /// <summary>
        /// Takes the enemy from the pool or creates it with Instantiate, optionally parents it to
        /// the inertial object, then places it, turns it toward the player, enables its AI and
        /// applies the level.
        /// </summary>
        private GameObject BattleCreatEnemy(GameObject enemy, GameObject spawnPoint)
        {


            GameObject go;
            if (useResourceSystem)
            {
                go = ResourceManager.Instance.RequestResource(enemy.name);
                GlobalSystemData.SetActiveRecursively(go, true);
                go.GetComponent<Enemy>().dynamicCreated = true;
            }
            else
            {
                go = (GameObject)GameObject.Instantiate(enemy);
            }
            // Parenting happens before the position is set; transform.position is in world space,
            // so the enemy still lands exactly on the spawn point.
            if(useInirtial.Value)
            {
                go.transform.parent=inirtialObject.Value.transform;
                go.GetComponent<EnemyController>().isActivePlatform=false;
            }

            // Takes x and y from the spawn point and keeps the enemy's own z.
            Vector3 pos = new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y, go.transform.position.z);

            go.transform.position = pos;
            if (go.GetComponent<EnemyController>())
            {
                go.GetComponent<EnemyController>().TurnToPlayer();
            }
            else if (go.GetComponent<EnemyScrollingController>())
            {
                go.GetComponent<EnemyScrollingController>().TurnToPlayer();
            }

            go.GetComponent<Enemy>().enableAI = true;
            go.GetComponent<Enemy>().LevelSetting(level.Value);
            return go;
        }

        /// <summary>
        /// For a limited prefab, gathers the slots of limits[className] whose occupant is null or
        /// inactive, picks one at random and sets limitCreate, or returns null if none is free.
        /// Otherwise it picks any index from the prefab's special points or from commonSpawnpoints.
        /// Example: limits {enemyA, null} with enemyA active leaves only index 1.
        /// </summary>
        private GameObject BattleRandomPoint(GameObject enemy,ref bool limitCreate,ref int randomPointIndex)
        {
            //用类名提取
            string className = enemy.GetComponent<Enemy>().name;
            GameObject[] tmp;
            
            

            //是否是有限制类型
            if(limits.ContainsKey(className))
            {
                tmp = limitedPoints[className];
                List<int> remainIndexs = new List<int>();
                for (int i = 0; i < limits[className].Length; i++)
                {
                    // A destroyed or deactivated occupant frees its point again.
                    if (limits[className][i]==null||(limits[className][i]!=null&&!limits[className][i].activeInHierarchy))
                    {
                        remainIndexs.Add(i);
                    }
                       
                }
                if (remainIndexs.Count > 0)
                {
                    randomPointIndex=remainIndexs[AIUtil.GetRandomInt(0,remainIndexs.Count-1)];
                    limitCreate = true;
                }
                    
                else
                    return null;
            }
            else
            {
                // Prefabs with no special entry fall back to the shared spawn points.
                tmp = commonSpawnpoints;
                if (specialPoints.ContainsKey(className))
                {
                    tmp = specialPoints[className];
                }
                randomPointIndex = AIUtil.GetRandomInt(0, tmp.Length - 1);
            }



            



            GameObject spawnPoint = tmp[randomPointIndex];
            return spawnPoint;
        }

    }

}
