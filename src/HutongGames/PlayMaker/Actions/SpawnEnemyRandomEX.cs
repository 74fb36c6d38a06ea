/*
 * Runs the same arena wave flow as the plain random spawner, with three additions. First, limited
 * spawn points each hold at most one living enemy of a listed type. Second, new enemies can be
 * attached to a parent object. Third, a level value is passed to every enemy spawned here.
 * BattleRandomPoint chooses the point and reports through its ref arguments whether it came from a
 * limited list and at which index. OnUpdate then records the new enemy in limits at that index, so
 * the point stays taken until that enemy is gone. A null point means nothing spawns that tick.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// TelvoRio Battle System 的敵人隨機競技場生成腳本 
	/// </summary>
  [ActionCategory("TelvoRioBattle")]
  public class SpawnEnemyRandomEX : FsmStateAction
	{
    #region 當前敵人的配置
    public int totalAmount;
    public float spawninterval;
    public FsmGameObject[] maxAmount_firstwave;
    public GameObject[] commonSpawnpoints;
    /// <summary>
    /// Passed to LevelSetting on each enemy created by BattleCreatEnemy; first-wave enemies do not
    /// receive it.
    /// </summary>
    public FsmInt  level;
    #endregion
    
    public bool useResourceSystem;

    #region 生成敵人的設置  
    [CompoundArray("Enemys", "Enemy", "Weight")]
    public GameObject[] enemys;

    [HasFloatSlider(0f, 1f)]
    public FsmFloat[] weights;
    
    [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
    public GameObject[] enemyTypes;
    public string[] specialIndex;
    
    //假如生成的敵人同時有限制點與普通點，會優先選擇限制點
    //假如限制點已經滿了，則選擇普通點
    [CompoundArray("LimitedSpawnPoints", "Enemy", "PointIndex")]
    public GameObject[] limitEnemys;
    /// <summary>
    /// One comma-separated list of indices into commonSpawnpoints per entry of limitEnemys,
    /// parallel by position.
    /// </summary>
    public string[] limitedIndex;
    #endregion
    
    #region 哥布林事件相關
    //假如等於0，則不會出現哥布林事件
    //假如等於100，則一定會出現
    public int goblinEventProbablity;
    public GameObject goblinPrefab;
    #endregion
    
    public FsmEvent finishEvent;

    private int remainAmount;
    private int maxAmount;
    private Dictionary<string, GameObject[]> specialPoints;
    /// <summary>
    /// For each type name, the limited points it may use.
    /// </summary>
    private Dictionary<string, GameObject[]> limitedPoints;
    private List<GameObject> currentEnemy;
    /// <summary>
    /// For each type name, an array parallel to limitedPoints[name] that holds the enemy last
    /// spawned at each point. A null or inactive entry marks a free point.
    /// </summary>
    private Dictionary<string, GameObject[]> limits;
    private float timer;
    private bool goblinEventFinished;
    private int goblinSpawnIndex;
    private GameObject goblin;
    
    //是否使用惰性座標系統
    public FsmBool useInirtial;
    //惰性座標系統的依附物件
    public FsmGameObject inirtialObject;
		
		public override void Reset()
		{
      // Reset puts these values back to their defaults: no parenting and direct instantiation.
      useInirtial = false;
      useResourceSystem = false;
      inirtialObject = null;
		}
	
	
		//程式起點
		public override void OnEnter()
		{
      //重新取得配置
      remainAmount = totalAmount;
      
			if (enemys != null)
			{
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
              string enemyName = enemyTypes[i].GetComponent<Enemy>().name;
              string[] index = specialIndex[i].Split(',');          

              GameObject[] points = new GameObject[index.Length];
              for (int j = 0; j < index.Length; j++ )
              {
                points[j] = commonSpawnpoints[int.Parse(index[j])];
              }

              specialPoints.Add(enemyName,points);
            }
          }
        }
        
        //限制點的設置
        limits = new Dictionary<string, GameObject[]>();
        limitedPoints = new Dictionary<string, GameObject[]>();
        if (limitEnemys != null && limitedIndex != null)
        {
          for (int i = 0; i < limitEnemys.Length; i++ )
          {
            if(limitEnemys[i] != null)
            {
              string enemyName = limitEnemys[i].GetComponent<Enemy>().name;
              string[] index = limitedIndex[i].Split(',');          

              GameObject[] points = new GameObject[index.Length];
              for (int j = 0; j < index.Length; j++ )
              {
                points[j] = commonSpawnpoints[int.Parse(index[j])];
              }

              limitedPoints.Add(enemyName,points);
              
              // Starts out all null, so every limited point is free on entering the state.
              GameObject[] enableEnemy = new GameObject[points.Length];
              // A type listed twice in limitEnemys makes Dictionary.Add throw.
              limits.Add(enemyName, enableEnemy);
            }
          }
        }
        
        //首波敵人直接生成
        remainAmount -= currentEnemy.Count;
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
          goblinEventFinished = false;
          goblinSpawnIndex = Random.Range(0, remainAmount+1);
        }
			}
			else
			{
        // Logs the finish event, or "null", before ending early.
        Debug.Log(finishEvent != null ? finishEvent.ToString() : "null");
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
      //檢查是否死亡
      for (int i = 0; i < currentEnemy.Count; i++)
      {
				// Null or inactive counts as dead; the i-- keeps the loop from skipping the
				// element that moves into slot i.
				if(currentEnemy[i] == null 
          || (currentEnemy[i] != null && !currentEnemy[i].activeInHierarchy))
        {
          currentEnemy.RemoveAt(i);
          i--;
        }
      }
      
      //流逝
      timer += Time.deltaTime;
      
      //假如所有敵人都掛點，則結束
      if (currentEnemy.Count <= 0 && remainAmount <= 0)
      {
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
          bool limitCreate = false;
          int idx = -1;
          // The goblin can land on a limited point, but it is not recorded in limits, so that
          // point stays free. If its limited points are all taken, no goblin spawns, and
          // goblinEventFinished is still set, so the event does not retry.
          GameObject goblinSpawnPoint = BattleRandomPoint(goblinPrefab, ref limitCreate, ref idx);

          if(goblinSpawnPoint != null)
          {
            goblin = BattleCreatEnemy(goblinPrefab, goblinSpawnPoint);
          }
          
          goblinEventFinished = true;        
        }
        //檢查是否可以生成新的敵人，並且要低於最大場景數量
        else if (remainAmount > 0 && currentEnemy.Count < maxAmount)
        {
          //亂數產生idx (根據weight)
			    int idx = ActionHelpers.GetRandomWeightedIndex(weights);
          // The weights are parallel to enemys, so idx selects the matching entry.
          GameObject enemy = enemys[idx];

          //產生出生點
          //idx へのポイントが準備できるだけ、選択された idx を確認してください。
					bool limitCreate = false;
          int randomPointIndex = -1;
          // Types listed in limits only ever get a limited point. They never fall back to common
          // or special points, even when every limited point is taken.
          GameObject spawnPoint = BattleRandomPoint(enemy, ref limitCreate, ref randomPointIndex);

          //生成角色
          if (spawnPoint != null)
          {
						GameObject newEnemy = BattleCreatEnemy(enemy, spawnPoint);

            //當生成的是限制點時，則紀錄角色
            if (limitCreate)
            {
              string enemyName = enemy.GetComponent<Enemy>().name;
              // randomPointIndex indexes the same limited list BattleRandomPoint chose from, so
              // the record matches the point that was used.
              limits[enemyName][randomPointIndex] = newEnemy;
            }
            
            currentEnemy.Add(newEnemy);

            //歸0
            timer = 0.0f;
            // When no point was found, neither the timer nor remainAmount changes, so the spawn is
            // retried every frame until a limited point frees up.
            remainAmount--;
          }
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
        newEnemy = ResourceManager.Instance.RequestResource(enemy.name);
				GlobalSystemData.SetActiveRecursively(newEnemy, true);
				newEnemy.GetComponent<Enemy>().dynamicCreated = true;
      }
      else
      {
				newEnemy = (GameObject)GameObject.Instantiate(enemy);
      }
			
      //假如存在惰性座標系統，則依附到惰性座標系統上
      if (useInirtial.Value)
      {
        // With useInirtial on, the spawned enemy needs an EnemyController, because its
        // isActivePlatform flag is cleared below.
        GameObject platform = inirtialObject.Value;                    
      
        //新敵人成為其子物件
        newEnemy.transform.parent = platform.transform; 
        newEnemy.GetComponent<EnemyController>().isActivePlatform = false;               
      }
      
			// Applied after parenting through transform.position, which is the world position, so
			// the parent does not offset the spawn point.
			Vector3 newPosition = new Vector3(spawnPoint.transform.position.x,
      	                                 		spawnPoint.transform.position.y,
			                                     	newEnemy.transform.position.z);
			newEnemy.transform.position = newPosition;
			
			//檢查敵人D誰嗎
			if (newEnemy.GetComponent<EnemyController>())
			{
				newEnemy.GetComponent<EnemyController>().TurnToPlayer();
			}
			else if (newEnemy.GetComponent<EnemyScrollingController>())
			{
				newEnemy.GetComponent<EnemyScrollingController>().TurnToPlayer();
			}
      
			newEnemy.GetComponent<Enemy>().enableAI = true;
			// Level is set after AI is enabled, using the current value of the shared FsmInt.
			newEnemy.GetComponent<Enemy>().LevelSetting(level.Value);
      
      return newEnemy;
    }
    
    /// <summary>
    /// 隨機選點
    /// </summary>
    private GameObject BattleRandomPoint(GameObject enemy, 
                                          ref bool limitCreate, 
                                          ref int randomPointIndex)
    {
      // Looks up the type by the name of the GameObject carrying the Enemy component, the same key
      // OnEnter used.
      string enemyName = enemy.GetComponent<Enemy>().name;
      GameObject[] spawnpoints;
      
      //如果為限制點名單內的敵人
      if (limits.ContainsKey(enemyName))
      {
        spawnpoints = limitedPoints[enemyName];
        
        //找尋可以使用的出生點
        List<int> idList = new List<int>();
        for (int i = 0; i < limits[enemyName].Length; i++)
        {
          // A point is free when it has never been used or its last occupant was destroyed or
          // deactivated.
          if(limits[enemyName][i] == null 
            || (limits[enemyName][i] != null && !limits[enemyName][i].activeInHierarchy))
          {
            idList.Add(i);
          }
        }
        
        //從可以使用的出生點，隨機選取一個編號
        if(idList.Count > 0)
        {
    			// For example, occupants [alive, null, inactive] give idList [1, 2], and one of
    			// those two indices is chosen.
    			randomPointIndex = idList[AIUtil.GetRandomInt(0, idList.Count-1)];
          limitCreate = true;
        }
        else
        {
          //回傳null表示沒有出生點可以用
          return null;
        }
      }
      else
      {
        spawnpoints = commonSpawnpoints;  //預設為普通點
        if (specialPoints.ContainsKey(enemyName))
        {
          spawnpoints = specialPoints[enemyName];
        }

				// The bounds passed are 0 and Length-1 of the common or special array.
				randomPointIndex = AIUtil.GetRandomInt(0, spawnpoints.Length-1);        
      }
      
      // In the limited branch, randomPointIndex came from idList, so it indexes
      // limitedPoints[enemyName], which has the same length as limits[enemyName].
      return spawnpoints[randomPointIndex];
    }
	}
}
