/*
 * Runs an arena wave that splits live enemies into two groups, each with its own enemy table,
 * weights and cap. OnEnter sorts first-wave enemies into the groups by group number, counts them
 * against totalAmount, builds special and limited spawn points and may schedule a goblin. OnUpdate
 * removes dead enemies from both lists and ends the state when both are empty, nothing is left to
 * spawn and no goblin lives; otherwise it spawns after spawninterval. GetRandomEnemy chooses a
 * group with room and a weighted enemy from it. BattleRandomPoint chooses a point, and
 * BattleCreatEnemy places the enemy and sets its level.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// TelvoRio Battle System 的敵人隨機競技場生成腳本 
	/// 可隨機生成兩群敵人
	/// </summary>
  [ActionCategory("TelvoRioBattle")]
  public class SpawnEnemyRandomGroup : FsmStateAction
	{
    #region 當前Phase的敵人的配置 
    /// <summary>
    /// Passed to LevelSetting on each enemy spawned by this action.
    /// </summary>
    public FsmInt level;
    
    public int totalAmount;
    public float spawninterval;
    public GameObject[] commonSpawnpoints;
    [CompoundArray("First Wave", "Enemy", "Group")]
    public FsmGameObject[] maxAmount_firstwave;
    /// <summary>
    /// Parallel to maxAmount_firstwave. A value of 1 or 2 puts the enemy in that group; any other
    /// value leaves it untracked, uncounted and with its AI untouched.
    /// </summary>
    public FsmInt[] firstwave_group;
    #endregion
    
    #region 當前組合的3紅配置
    [ActionSection("SpawnGroup")]
    public bool useResourceSystem;
    /// <summary>
    /// Cap on live members of group 1, first-wave members included; spawnAmount2 does the same for
    /// group 2.
    /// </summary>
    public FsmInt spawnAmount1;
    [CompoundArray("Enemy Group 1", "Enemy", "Weight")]
    public GameObject[] enemys1;
    [HasFloatSlider(0f, 1f)]
		public FsmFloat[] weights1;
		public FsmInt spawnAmount2;
    [CompoundArray("Enemy Group 2", "Enemy", "Weight")]
    public GameObject[] enemys2;
    [HasFloatSlider(0f, 1f)]
		public FsmFloat[] weights2;

    [ActionSection("SpawnSpecialPoints")]
    [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
    public GameObject[] enemyTypes;
    public string[] specialIndex;
    
    //假如生成的敵人同時有限制點與普通點，會優先選擇限制點
    //假如限制點已經滿了，則選擇普通點
    [ActionSection("SpawnLimitedPoints")]
    public GameObject[] limitEnemys;
    /// <summary>
    /// A single comma-separated list of indices into commonSpawnpoints. Every type in limitEnemys
    /// shares this one pool of points.
    /// </summary>
    public string limitedIndex;
    #endregion
    
    #region 哥布林事件相關
    //假如等於0，則不會出現哥布林事件
    //假如等於100，則一定會出現 
    [ActionSection("GoblinEvent")]
    public float goblinEventProbablity;
    public GameObject goblinPrefab;
    #endregion
    public FsmEvent finishEvent;

		#region 內部處理
    private int remainAmount;
    private int maxAmount;
    private List<GameObject> group1;
    private List<GameObject> group2;
    private Dictionary<string, GameObject[]> specialPoints;
    /// <summary>
    /// Names of the types that may only use the shared limited points.
    /// </summary>
    private List<string> limitedEnemys;
    private GameObject[] limitedPoints;
    /// <summary>
    /// Parallel to limitedPoints; holds the enemy last placed at each shared point.
    /// </summary>
    private GameObject[] limits;
    private float timer;
    private bool goblinEventFinished;
    private int goblinSpawnIndex;
    private GameObject goblin;
    #endregion

    //是否使用惰性座標系統
    public FsmBool useInirtial;
    //惰性座標系統的依附物件
    public FsmGameObject inirtialObject;

    public override void Reset()
    {
      useInirtial = false;
      useResourceSystem = false;
      inirtialObject = null;
    }
	
	
		//程式起點
		public override void OnEnter()
		{
      //重新取得配置
      remainAmount = totalAmount;
      // All first-wave slots, empty ones included, set the overall cap. For example, 5 slots allow
      // 5 live enemies across both groups.
      maxAmount = maxAmount_firstwave.Length;
      group1 = new List<GameObject>();
      group2 = new List<GameObject>();
      for (int i = 0; i < maxAmount_firstwave.Length; i++)
      {
        if(maxAmount_firstwave[i].Value != null)
        {
          if (firstwave_group[i].Value == 1)
          {
            group1.Add(maxAmount_firstwave[i].Value);
          }
          else if (firstwave_group[i].Value == 2)
          {
            group2.Add(maxAmount_firstwave[i].Value);
          }
        }
      }
      // For example, totalAmount 12 with 2 enemies in group 1 and 1 in group 2 leaves 9 to spawn.
      remainAmount -= group1.Count + group2.Count;
      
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
      if (limitEnemys != null)
      {
        limitedEnemys = new List<string>();
        for (int i = 0; i < limitEnemys.Length; i++)
        {
          // Entries are not null-checked here, so each one needs an Enemy component.
          string enemyName = limitEnemys[i].GetComponent<Enemy>().name;
          limitedEnemys.Add(enemyName);
        }
        
        
        // Split runs before the length check. When limitedIndex is empty, limitedPoints and limits
        // keep whatever they held before.
        string[] index = limitedIndex.Split(',');
        if(limitedIndex.Length != 0)
        {
          limitedPoints = new GameObject[index.Length];
          for (int i = 0; i < index.Length; i++)
          {
            limitedPoints[i] = commonSpawnpoints[int.Parse(index[i])];
          }
          
          // Starts out all null, so every shared point is free on entering the state.
          limits = new GameObject[index.Length];
        }
      }
      
      
      //首波敵人直接生成
      foreach (GameObject enemy in group1)
      {
					enemy.GetComponent<Enemy>().enableAI = true;
			}
      foreach (GameObject enemy in group2)
      {
					enemy.GetComponent<Enemy>().enableAI = true;
			}

      //歸0
      timer = 0.0f;
      goblinEventFinished = true;
      goblin = null;

      //有機率會進入哥布林事件
      if (goblinEventProbablity != 0f && Random.Range(0f, 100f) < goblinEventProbablity)
      {
        // Random.Range(0f, 100f) is compared with < against the chance, so 25 gives about one
        // chance in four.
        goblinEventFinished = false;
        // The slot ranges from 0 to remainAmount. For example, with 9 left and a roll of 4, the
        // goblin replaces a spawn once 4 normal enemies remain.
        goblinSpawnIndex = Random.Range(0, remainAmount+1);
        
        Debug.Log("spawn goblin at " + goblinSpawnIndex);
      }
		}

    //每一偵調用
    public override void OnUpdate()
    {
      //檢查是否死亡 A
      for (int i = 0; i < group1.Count; i++)
      {
				// Null or inactive counts as dead in both loops, and i-- keeps the next element
				// from being skipped.
				if(group1[i] == null 
          || (group1[i] != null && !group1[i].activeInHierarchy))
        {
          group1.RemoveAt(i);
          i--;
        }
      }
      
      //檢查是否死亡 B
      for (int i = 0; i < group2.Count; i++)
      {
				if(group2[i] == null 
          || (group2[i] != null && !group2[i].activeInHierarchy))
        {
          group2.RemoveAt(i);
          i--;
        }
      }
      
      //流逝
      timer += Time.deltaTime;
      
      //假如所有敵人都掛點，則結束
      if (group1.Count <= 0 && group2.Count <= 0 && remainAmount <= 0)
      {
        // The goblin is in neither group, so the state also waits for it to be destroyed or
        // deactivated.
        if(goblin == null || !goblin.activeInHierarchy)
        {
          if (finishEvent != null)		//direct end
          {
            Fsm.Event(finishEvent);
          }
          
          //handle when this State is end.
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
          // The goblin may take a shared limited point without being recorded in limits. If no
          // point is found it never spawns, because the event is marked finished either way.
          GameObject goblinSpawnPoint = BattleRandomPoint(goblinPrefab, 
                                                          ref limitCreate, 
                                                          ref idx);

          if(goblinSpawnPoint != null)
          {
            goblin = BattleCreatEnemy(goblinPrefab, goblinSpawnPoint);        
          }
          
          goblinEventFinished = true;        
        }
        //檢查是否可以生成新的敵人，並且要低於最大場景數量
        else if (remainAmount > 0 && group1.Count + group2.Count < maxAmount
                 && (group1.Count < spawnAmount1.Value || group2.Count < spawnAmount2.Value))
        {
          //亂數產生新敵人的種類與生成群
          int group = 1;
          // A group has room here, so GetRandomEnemy finds one.
          GameObject enemy = GetRandomEnemy(ref group);
            
          //產生出生點
          bool limitCreate = false;
          int randomPointIndex = -1;
          // Limited types take only a free shared point and never fall back to other points. When
          // none is free, nothing spawns and the attempt repeats on the next frame.
          GameObject spawnPoint = BattleRandomPoint(enemy, ref limitCreate, ref randomPointIndex);

          //生成角色
          if (spawnPoint != null)
          {
						GameObject newEnemy = BattleCreatEnemy(enemy, spawnPoint);

            //當生成的是限制點時，則紀錄角色
            if (limitCreate)
            {
              // Marks the shared point as taken for every limited type, not just the one spawned.
              limits[randomPointIndex] = newEnemy;
            }
            
            // group came back from GetRandomEnemy, so the enemy joins the list whose cap was
            // checked.
            if(group == 1)
            {
              group1.Add(newEnemy);
            }
            else
            {
              group2.Add(newEnemy);
            }
            

            //歸0
            timer = 0.0f;
            // Only a placed enemy resets the timer and uses up one remaining spawn.
            remainAmount--;
          }
        }
      }
    }
    
    /// <summary>
    /// 依據現存的敵人群數量，隨機出一種敵人，
    /// 假如敵人群1與敵人群2都滿了，那永遠不會產生新敵人
    /// 假如敵人群1滿了，那只會出現敵人群2
    /// 假如敵人群2滿了，那只會出現敵人群1
    /// </summary>
    private GameObject GetRandomEnemy(ref int group)
    {
      GameObject[] enemys = null;
      FsmFloat[] weights = null;
      float random = 0.0f;
      
      bool canCreate = false;
      // Draws a float between -1 and 1 until the draw lands on a group with room: negative means
      // group 1, otherwise group 2. With both groups open, each gets about half the spawns; with
      // one full, every accepted draw is for the other. The caller's cap check keeps at least one
      // group open.
      while(!canCreate)
      {
        random = Random.Range(-1.0f, 1.0f);
        if(random < 0.0f && group1.Count < spawnAmount1.Value 
            || random >=0.0f && group2.Count < spawnAmount2.Value)
        {
          canCreate = true;
        }
      }
      
      if(random < 0.0f)
      {
        group = 1;
        enemys = enemys1;
        weights = weights1;
      }
      else
      {
        group = 2;
        enemys = enemys2;
        weights = weights2;
      }
      
      // The chosen group's weights are parallel to its enemy array, so idx selects from the same
      // group.
      int idx = ActionHelpers.GetRandomWeightedIndex(weights);
      return enemys[idx];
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
        // With useInirtial on, the enemy needs an EnemyController, because isActivePlatform is
        // cleared on it below.
        GameObject platform = inirtialObject.Value;
      
        //新敵人成為其子物件
        newEnemy.transform.parent = platform.transform;
        newEnemy.GetComponent<EnemyController>().isActivePlatform = false;
      }
      
      // Keeps the enemy's own z and takes x and y from the point. It is set as a world position,
      // so parenting does not shift it.
      Vector3 newPosition = new Vector3(spawnPoint.transform.position.x,
      	                                 		spawnPoint.transform.position.y,
			                                     	newEnemy.transform.position.z);
			newEnemy.transform.position = newPosition;
			
			//檢查敵人D誰嗎
			if(newEnemy.GetComponent<EnemyController>())
			{
				newEnemy.GetComponent<EnemyController>().TurnToPlayer();
			}
			else if(newEnemy.GetComponent<EnemyScrollingController>())
			{
				newEnemy.GetComponent<EnemyScrollingController>().TurnToPlayer();
			}
      
			newEnemy.GetComponent<Enemy>().enableAI = true;
			// Level is applied after AI is enabled, from the shared FsmInt's current value.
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
      string enemyName = enemy.GetComponent<Enemy>().name;
      GameObject[] spawnpoints;
      
      //如果為限制點名單內的敵人
      if (limitedEnemys.Contains(enemyName))
      {
        // Membership is by name in the list OnEnter built from limitEnemys.
        spawnpoints = limitedPoints;
        
        //找尋可以使用的出生點
        List<int> idList = new List<int>();
        // A shared point is free when its last occupant is missing, destroyed or inactive.
        for (int i = 0; i < limits.Length; i++)
        {
          if(limits[i] == null 
            || (limits[i] != null && !limits[i].activeInHierarchy))
          {
            idList.Add(i);
          }
        }
        
        //從可以使用的出生點，隨機選取一個編號
        if(idList.Count > 0)
        {
    			// For example, occupants [alive, null, alive] give idList [1], so point 1 is
    			// chosen.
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
      
      // The limited index came from limits, which has the same length as limitedPoints, so the two
      // stay aligned.
      return spawnpoints[randomPointIndex];
    }
    

	}
}
