/*
 * Runs one arena wave as a PlayMaker state action. OnEnter counts the first-wave enemies already
 * in the scene against totalAmount, wakes their AI, builds the per-type spawn point lists and may
 * schedule one goblin. OnUpdate then removes dead enemies each frame. Once spawninterval has
 * passed, it spawns either the goblin or one weighted-random enemy through BattleCreatEnemy. The
 * state finishes only when no tracked enemy is alive, none remain to spawn and the goblin, if any,
 * is gone. OnUpdate reads the list OnEnter builds, so it expects OnEnter to have taken its enemys
 * != null branch.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// TelvoRio Battle System 的敵人隨機競技場生成腳本 (升級版本)
	/// </summary>
  [ActionCategory("TelvoRioBattle")]
  public class SpawnEnemyRandom : FsmStateAction
	{
    #region 當前敵人的配置
    /// <summary>
    /// Total enemies for the wave, with the first-wave enemies already in the scene included.
    /// </summary>
    public int totalAmount;
    public float spawninterval;
    /// <summary>
    /// Enemies already placed for the first wave. The slot count, empty slots included, also caps
    /// how many tracked enemies may be alive at once.
    /// </summary>
    public FsmGameObject[] maxAmount_firstwave;
    public GameObject[] commonSpawnpoints;
    public bool useResourceSystem;
    #endregion

    #region 生成敵人的設置  
    [CompoundArray("Enemys", "Enemy", "Weight")]
    public GameObject[] enemys;
    
    [HasFloatSlider(0f, 1f)]
		public FsmFloat[] weights;

    [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
    public GameObject[] enemyTypes;
    /// <summary>
    /// Comma-separated indices into commonSpawnpoints for the enemy at the same position in
    /// enemyTypes. For example, "0,2" restricts that type to commonSpawnpoints[0] and
    /// commonSpawnpoints[2].
    /// </summary>
    public string[] specialIndex;
    #endregion
    
    #region 哥布林事件相關
    //假如等於0，則不會出現哥布林事件
    //假如等於100，則一定會出現
    public int goblinEventProbablity;
    public GameObject goblinPrefab;
    #endregion
    
    public FsmEvent finishEvent;

    /// <summary>
    /// Enemies still to spawn after the first wave; it counts down to 0 as spawns succeed.
    /// </summary>
    private int remainAmount;
    private int maxAmount;
    private Dictionary<string, GameObject[]> specialPoints;
    private List<GameObject> currentEnemy;
    private float timer;
    private bool goblinEventFinished;
    /// <summary>
    /// The value of remainAmount at which the goblin takes the place of a normal spawn.
    /// </summary>
    private int goblinSpawnIndex;
    /// <summary>
    /// Kept apart from currentEnemy, so the finish check has to look at it on its own.
    /// </summary>
    private GameObject goblin;
		
		public override void Reset()
		{
		}
	
	
		//程式起點
		public override void OnEnter()
		{
      //重新取得配置
      remainAmount = totalAmount;
      
			if (enemys != null)
			{
        // For example, 4 slots with 2 filled allow up to 4 live enemies, 2 of them from the start.
        maxAmount = maxAmount_firstwave.Length;
        currentEnemy = new List<GameObject>();
        for (int i = 0; i < maxAmount; i++)
        {
          if(maxAmount_firstwave[i].Value != null)
          {
            currentEnemy.Add(maxAmount_firstwave[i].Value);
          }
        }
        
        //特殊點的設置
        specialPoints = new Dictionary<string, GameObject[]>();
        if (enemyTypes != null && specialIndex != null)
        {
          for (int i = 0; i < enemyTypes.Length; i++ )
          {
            if(enemyTypes[i] != null)
            {
              // Keyed by the name of the GameObject holding the Enemy component, which is how
              // OnUpdate looks the type up again. A type listed twice makes Dictionary.Add throw.
              string enemyName = enemyTypes[i].GetComponent<Enemy>().name;
              string[] index = specialIndex[i].Split(',');          

              GameObject[] points = new GameObject[index.Length];
              for (int j = 0; j < index.Length; j++ )
              {
                // int.Parse throws on a non-numeric entry, and an index outside commonSpawnpoints
                // throws as well.
                points[j] = commonSpawnpoints[int.Parse(index[j])];
              }

              specialPoints.Add(enemyName,points);
            }
          }
        }
        
        //首波敵人直接生成
        remainAmount -= currentEnemy.Count;
        // Because of the subtraction above, totalAmount 10 with 3 first-wave enemies leaves 7 to
        // spawn.
        foreach (GameObject enemy in currentEnemy)
        {
					enemy.GetComponent<Enemy>().enableAI = true;
				}
        
        //歸0
        timer = 0.0f;
        goblinEventFinished = true;
        goblin = null;
        
        //有機率會進入哥布林事件
        if (goblinEventProbablity != 0 && Random.Range(1, 100) <= goblinEventProbablity)
        {
          // The roll Random.Range(1, 100) gives 1 to 99, so any probability of 99 or more always
          // triggers the event.
          goblinEventFinished = false;
          // The int overload excludes the upper bound, so the slot is 0 to remainAmount. With 7
          // left, a roll of 7 brings the goblin on the first spawn tick and a roll of 0 brings it
          // after every normal spawn.
          goblinSpawnIndex = Random.Range(0, remainAmount+1);
        }
			}
			else
			{
				// With no enemy table, the state ends at once without spawning.
				if (finishEvent != null)		//direct end
				{
					Fsm.Event(finishEvent);
				}
				Finish();
			}
		}

    //每一偵調用
    public override void OnUpdate()
    {
      //流逝
      timer += Time.deltaTime;
      
      //檢查是否死亡
      for (int i = 0; i < currentEnemy.Count; i++)
      {
				// A destroyed object compares equal to null in Unity, and an inactive one counts
				// as dead too. The i-- after RemoveAt keeps the following element from being
				// skipped.
				if(currentEnemy[i] == null 
          || (currentEnemy[i] != null && !currentEnemy[i].activeInHierarchy))
        {
          currentEnemy.RemoveAt(i);
          i--;
        }
      }
      
      //假如所有敵人都掛點，則結束
      if (currentEnemy.Count <= 0 && remainAmount <= 0)
      {
        // The goblin is not in currentEnemy, so the state keeps running while it is still active.
        if(goblin == null || !goblin.activeInHierarchy)
        {
          if (finishEvent != null)		//direct end
          {
            Fsm.Event(finishEvent);
          }
          Finish();

        	return;
        }
      }
      
      //設定時間
      if( timer > spawninterval)
      {
        //假如為哥布林生成時間，則不會生成普通怪物
        if (!goblinEventFinished && remainAmount == goblinSpawnIndex)
        {
          //生成哥布林
          string goblinName = goblinPrefab.GetComponent<Enemy>().name;
          // The goblin uses its special points when its type is listed, and the common points
          // otherwise.
          GameObject[] goblinSpawnpoints = commonSpawnpoints;
          if (specialPoints.ContainsKey(goblinName))
          {
            goblinSpawnpoints = specialPoints[goblinName];
          }

					// The bounds passed are 0 and Length-1 of the chosen point array.
					int goblinPointIndex = AIUtil.GetRandomInt(0, goblinSpawnpoints.Length-1);        
					GameObject goblinSpawnPoint = goblinSpawnpoints[goblinPointIndex];

          if(goblinSpawnPoint != null)
          {
            goblin = BattleCreatEnemy(goblinPrefab, goblinSpawnPoint);
          }

          // The timer is not reset in this branch, so a normal spawn can follow on the next frame.
          goblinEventFinished = true;        
        }
        //檢查是否可以生成新的敵人，並且要低於最大場景數量
        else if (remainAmount > 0 && currentEnemy.Count < maxAmount)
        {
          //亂數產生idx (根據weight)
			    int idx = ActionHelpers.GetRandomWeightedIndex(weights);
          // -1 when every weight is zero: nothing spawns this frame.
          if (idx == -1)
            return;
          // The weights are parallel to enemys, so idx picks the enemy at the same position.
          GameObject enemy = enemys[idx];
            
          //產生出生點
          //idx へのポイントが準備できるだけ、選択された idx を確認してください。
          string enemyName = enemy.GetComponent<Enemy>().name;
          GameObject[] spawnpoints = commonSpawnpoints;
          if (specialPoints.ContainsKey(enemyName))
          {
            spawnpoints = specialPoints[enemyName];
          }

					int spawnIndex = AIUtil.GetRandomInt(0, spawnpoints.Length-1);        
					GameObject spawnPoint = spawnpoints[spawnIndex];

          //生成角色
					GameObject newEnemy = BattleCreatEnemy(enemy, spawnPoint);
          currentEnemy.Add(newEnemy);
          
          //歸0
          timer = 0.0f;
          // Only a successful spawn resets the timer and uses up one remaining enemy.
          remainAmount--;
        }
      }
    }
    
    /// <summary>
		/// TelvoRio Battle
		/// 生成同一個敵人種類的所有敵人 (POTA隨機生成)
		/// </summary>
		/// <param name='enemy'>
		/// Enemy.
		/// </param>
		private GameObject BattleCreatEnemy(GameObject enemy, GameObject spawnPoint)
    {
      //生成
			GameObject newEnemy;
      if (useResourceSystem)
      {
        // Requests the object by prefab name, activates its whole hierarchy and marks it
        // dynamicCreated; the other path clones the prefab.
        newEnemy = ResourceManager.Instance.RequestResource(enemy.name);
				GlobalSystemData.SetActiveRecursively(newEnemy, true);
				newEnemy.GetComponent<Enemy>().dynamicCreated = true;
      }
      else
      {
				newEnemy = (GameObject)GameObject.Instantiate(enemy);
      }
			
			// Takes x and y from the spawn point but keeps the new enemy's own z. For example,
			// point (5, 2, 0) and an enemy z of -1 give (5, 2, -1).
			Vector3 newPosition = new Vector3(spawnPoint.transform.position.x,
																				spawnPoint.transform.position.y,
																				newEnemy.transform.position.z);
			newEnemy.transform.position = newPosition;
			
			//檢查敵人D誰嗎
			if(newEnemy.GetComponent<EnemyController>())
			{
				// Faces the player through whichever of the two controller types the enemy
				// carries.
				newEnemy.GetComponent<EnemyController>().TurnToPlayer();
			}
			else if(newEnemy.GetComponent<EnemyScrollingController>())
			{
				newEnemy.GetComponent<EnemyScrollingController>().TurnToPlayer();
			}
      
			// AI is enabled only after placement and facing are done.
			newEnemy.GetComponent<Enemy>().enableAI = true;

      return newEnemy;
    }
	}
}
