/*
 * Spawns a fixed list of enemies in order, placing enemys[i] at spawnPoints[i]. Each spawn comes
 * spawninterval seconds after the previous one and only while the number alive is below the
 * first-wave slot count. OnEnter wakes the first-wave enemies and starts the clock. OnUpdate
 * removes dead enemies, spawns the next entry when allowed and restarts the clock after each
 * spawn. The state finishes once every entry has been spawned and nothing tracked is alive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HutongGames.PlayMaker.Actions
{
	/// <summary>
	/// TelvoRio Battle System 的敵人序列化生成腳本 (升級版本)
	/// </summary>
  [ActionCategory("TelvoRioBattle")]
  public class SpawnEnemySequnce : FsmStateAction
	{
    #region 當前敵人的配置 
    public float spawninterval;
    public FsmGameObject[] maxAmount_firstwave;
    public bool useResourceSystem;
    #endregion
    
    #region 生成敵人的設置  
    [CompoundArray("Enemys", "Enemy", "SpawnPoints")]
    public GameObject[] enemys;
    /// <summary>
    /// Parallel to enemys; each entry needs a point at the same index.
    /// </summary>
    public GameObject[] spawnPoints;
    #endregion

    public FsmEvent finishEvent;

    private int maxAmount;
    private int currentIndex;
    private List<GameObject> currentEnemy;
    private float startTime;
    private float timer;
		
		public override void Reset()
		{
		}
	
	
		//程式起點
		public override void OnEnter()
		{
			if (enemys != null)
			{
        // All slots, empty ones included, cap the number of live tracked enemies.
        maxAmount = maxAmount_firstwave.Length;
        currentEnemy = new List<GameObject>();
        for (int i = 0; i < maxAmount; i++)
        {
          if(maxAmount_firstwave[i].Value != null)
          {
            currentEnemy.Add(maxAmount_firstwave[i].Value);
          }
        }
        
        // Index of the next entry of enemys to spawn.
        currentIndex = 0;
        
        //首波敵人直接生成
        foreach (GameObject enemy in currentEnemy)
        {
					enemy.GetComponent<Enemy>().enableAI = true;
				}
        
        //開始計時
        startTime = FsmTime.RealtimeSinceStartup;
        // The timer is recomputed from startTime every frame rather than accumulated.
        timer = 0.0f;
			}
			else
			{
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
				// Null or inactive counts as dead, and i-- keeps the next element from being
				// skipped.
				if(currentEnemy[i] == null 
          || (currentEnemy[i] != null && !currentEnemy[i].activeInHierarchy))
        {
          currentEnemy.RemoveAt(i);
          i--;
        }
      }

      //流逝
      timer = FsmTime.RealtimeSinceStartup - startTime;
      
      //假如所有敵人都掛點，則結束
      if (currentEnemy.Count <= 0 && currentIndex >= enemys.Length)
      {
        // Reached only after the last entry has spawned and every tracked enemy is gone.
        if (finishEvent != null)		//direct end
        {
          Fsm.Event(finishEvent);
        }
        
        //handle when this State is end.
        Finish();

        return;
      }
      
      //設定時間
      if(timer > spawninterval 
        && currentIndex < enemys.Length 
        && currentEnemy.Count < maxAmount)
      {
        GameObject enemy;
        // The pooled path keeps the enemy's own z, while the instantiated path copies the full
        // spawn point position, z included.
        if (useResourceSystem)
        {
          enemy = ResourceManager.Instance.RequestResource(enemys[currentIndex].name);
          GlobalSystemData.SetActiveRecursively(enemy, true);
				  enemy.GetComponent<Enemy>().dynamicCreated = true;
          
				  Vector3 newPosition = new Vector3(spawnPoints[currentIndex].transform.position.x,
      	                                 		  spawnPoints[currentIndex].transform.position.y,
			                                     	enemy.transform.position.z);
				  enemy.transform.position = newPosition;
        }
        else
        {
					enemy = (GameObject)GameObject.Instantiate(enemys[currentIndex]);
					enemy.transform.position = spawnPoints[currentIndex].transform.position;
        }

				//檢查敵人D誰嗎
				if(enemy.GetComponent<EnemyController>())
				{
					enemy.GetComponent<EnemyController>().TurnToPlayer();
				}
				else if(enemy.GetComponent<EnemyScrollingController>())
				{
					enemy.GetComponent<EnemyScrollingController>().TurnToPlayer();
				}
        
				// AI starts only after placement and facing are done.
				enemy.GetComponent<Enemy>().enableAI = true;
        currentEnemy.Add(enemy);
        
        //歸0
        startTime = FsmTime.RealtimeSinceStartup;
        // Restarting the clock here makes spawninterval the gap between spawns, and currentIndex
        // moves on to the next entry.
        timer = 0.0f;
        currentIndex++;
      }
    }
	}
}
