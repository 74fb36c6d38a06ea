/*
 * Runs a PlayMaker state for a wave of enemies led by summoners. OnEnter collects the summoners
 * and the pre-placed first-wave objects, subscribes summon to each summoner's summonCraps
 * delegate, builds per-prefab spawn point tables and enables AI on everything. Each summon call
 * sets a budget of enemies to create. OnUpdate spends that budget one enemy per elapsed
 * spawninterval, choosing a prefab by weight and a point from the common or special list. A goblin
 * may be slotted into a random position of the budget, at most once per entry, and the state sends
 * finishEvent once every summoner, tracked enemy and the goblin is gone or inactive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

    [ActionCategory("TelvoRioBattle")]
    public class SummonBattle : FsmStateAction
    {
        /// <summary>
        /// Objects whose Summoner component drives the waves; regular spawns happen only while at
        /// least one of them is active.
        /// </summary>
        public FsmGameObject[] summoner;

        /// <summary>
        /// Seconds that timer, accumulated from Time.deltaTime, must exceed before the next spawn.
        /// </summary>
        public float spawninterval;

        /// <summary>
        /// Pre-placed first-wave enemies; the array length, null slots included, becomes maxAmount,
        /// the cap on tracked enemies alive at once.
        /// </summary>
        public FsmGameObject[] maxAmount_firstwave;

        /// <summary>
        /// Upper bound on how many enemies one summon call lets OnUpdate create.
        /// </summary>
        public int summonAmount;

        public GameObject[] commonSpawnpoints;

        public bool useResourceSystem;

        /// <summary>
        /// Paired by index with weights for the weighted prefab pick in OnUpdate.
        /// </summary>
        [CompoundArray("Enemys", "Enemy", "Weight")]
        public GameObject[] enemys;

        [HasFloatSlider(0.0f, 1f)]
        public FsmFloat[] weights;

        /// <summary>
        /// Paired by index with specialIndex, whose comma-separated entries are indices into
        /// commonSpawnpoints.
        /// </summary>
        [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
        public GameObject[] enemyTypes;

        public string[] specialIndex;

        public FsmEvent finishEvent;

        

        /// <summary>
        /// Prefab name to the spawn points that prefab is restricted to; prefabs absent here use
        /// commonSpawnpoints.
        /// </summary>
        private Dictionary<String,GameObject[]> specialPoints;

        private List<GameObject> currentSummoner;

        private List<GameObject> currentEnemy;

        private int maxAmount;

        private float timer;

        /// <summary>
        /// Enemies still to create for the current budget; each regular spawn decrements it and
        /// every summon call recomputes it.
        /// </summary>
        private int remainAmount;
        /// <summary>
        /// Value of remainAmount at which the goblin spawns instead of a regular enemy.
        /// </summary>
        private int goblinSpawnIndex;

		/// <summary>
		/// Percent chance, rolled on each summon until a goblin is scheduled; 0 turns the goblin
		/// off.
		/// </summary>
		public int goblinEventProbablity;

		
		public GameObject goblinPrefab;
		/// <summary>
		/// False only while a scheduled goblin is still waiting to spawn.
		/// </summary>
		private bool  goblinEventFinished ;
		/// <summary>
		/// Set once a goblin is scheduled, so at most one goblin per OnEnter.
		/// </summary>
		private bool goblinSummoned;
        /// <summary>
        /// Kept so the state does not finish while the goblin is still active.
        /// </summary>
        private GameObject goblin;

        public override void Reset()
        {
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
                
                // Example: specialIndex[i] "0,2" maps that prefab's name to {commonSpawnpoints[0],
                // commonSpawnpoints[2]}; a duplicate prefab name makes Dictionary.Add throw, and a
                // non-numeric entry makes int.Parse throw.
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

                // Without summoners or enemy prefabs there is nothing to run, so the state ends at
                // once.
                if (finishEvent != null)
                    Fsm.Event(finishEvent);
                Finish();
            }
        }

        

        public void summon()
        {
            // Example: summonAmount 3, maxAmount 4 and two tracked enemies alive give remainAmount
            // 2, so the budget never pushes past the cap.
            remainAmount = Mathf.Min(summonAmount, maxAmount - currentEnemy.Count);
			if (goblinEventProbablity!=0&&!goblinSummoned)
			{
				// Random.Range with ints excludes the upper bound, so the roll is 1 to 99 and
				// values of 99 or more always pass.
				if(UnityEngine.Random.Range(1,100)<=goblinEventProbablity)
				{
					goblinEventFinished=false;
					
					// The range is 0 to remainAmount inclusive: with remainAmount 2, index 2 puts
					// the goblin before any regular spawn, 1 after the first and 0 after the last.
					goblinSpawnIndex=UnityEngine.Random.Range(0,remainAmount+1);
					goblinSummoned=true;
				}
				
			}
        }

        public override void OnUpdate()
        {
            // Removing at i and stepping back re-checks the element that shifted into slot i;
            // destroyed objects compare equal to null under Unity's overload.
            for (int i = 0; i < currentSummoner.Count; i++)
            {
                if (currentSummoner[i] == null || (currentSummoner[i]!=null&&!currentSummoner[i].gameObject.activeInHierarchy))
                {
                    currentSummoner.RemoveAt(i);
                    i--;
                }
            }
            for (int i = 0; i < currentEnemy.Count; i++)
            {
                if (currentEnemy[i] == null || (currentEnemy[i]!=null&&!currentEnemy[i].gameObject.activeInHierarchy))
                {
                    currentEnemy.RemoveAt(i);
                    i--;

                    // With a single-enemy cap, each loss restarts the interval, so the replacement
                    // waits a full spawninterval.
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
				
				// This branch takes the tick instead of a regular spawn and leaves timer
				// unchanged, so a regular spawn can follow on the next frame; the goblin is
				// neither tracked in currentEnemy nor counted against remainAmount.
				if(!goblinEventFinished&&remainAmount==goblinSpawnIndex)
				{
					
					string className=goblinPrefab.GetComponent<Enemy>().name;
					GameObject[] tmp=commonSpawnpoints;
					if(specialPoints.ContainsKey(className))
					{
						tmp=specialPoints[className];
					}
					int index=AIUtil.GetRandomInt(0,tmp.Length-1);

					GameObject spawnPoint=tmp[index];
					
					if(spawnPoint!=null)
						goblin= BattleCreatEnemy(goblinPrefab,spawnPoint);

					goblinEventFinished=true;
				}
				else
				if (currentSummoner.Count > 0 && remainAmount > 0 && currentEnemy.Count < maxAmount)
				{
					// This can return -1, in which case nothing spawns this frame.
					int randomWigthIndex = ActionHelpers.GetRandomWeightedIndex(weights);
					if (randomWigthIndex == -1)
						return;

					// Reached only while a summoner is alive, budget remains and fewer than
					// maxAmount tracked enemies exist.
					GameObject enemy = enemys[randomWigthIndex];
					
					//用类名提取
					string className=enemy.GetComponent<Enemy>().name;
					GameObject[] tmp=commonSpawnpoints;
					if(specialPoints.ContainsKey(className))
					{
						tmp=specialPoints[className];
					}
					if (tmp==null)
					{
						return;
					}
					int index=AIUtil.GetRandomInt(0,tmp.Length-1);

					GameObject spawnPoint=tmp[index];
					

					GameObject summonedChar = BattleCreatEnemy(enemy, spawnPoint);
					currentEnemy.Add(summonedChar);
					remainAmount--;
					// Resetting timer spaces regular spawns spawninterval seconds apart.
					timer = 0f;

				}
            }
        }

        /// <summary>
        /// Takes the enemy from the pool by prefab name, activated and marked dynamicCreated, or
        /// creates it with Instantiate. It then places the enemy at the spawn point's x and y while
        /// keeping its own z, turns it toward the player and enables its AI.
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
            return go;
        }


    }

}
