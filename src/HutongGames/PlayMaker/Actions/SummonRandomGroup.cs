/*
 * Runs a summoner battle wave. Listed first-wave enemies and the summoner objects in musicians are
 * tracked in lists, and new spawns become possible whenever a Summoner raises its summonCraps
 * delegate, which calls summon(). OnEnter builds the group lists and the special and limited
 * spawn-point tables, enables AI, and may lower the background music while the musician sound
 * plays. OnUpdate prunes gone objects, restores the music once every summoner is at zero HP,
 * spawns at most one enemy or the goblin per interval, and finishes when both groups, the
 * summoners and any goblin are gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("TelvoRioBattle")]
	public class SummonRandomGroup : FsmStateAction
	{
		public FsmInt level;
		
		public FsmOwnerDefault gameObject;
		public GameObject musicianSound;
		public FsmFloat bgmVolume;
		public FsmFloat fadeoutTime;
		//音量值 渐变化时间
		public float spawninterval;

		public GameObject[] commonSpawnpoints;
		public FsmGameObject[] musicians;

		/// <summary>
		/// First-wave enemies are paired by index with firstwave_group. The length of this array
		/// also sets maxAmount, the cap on how many group members may be alive at once.
		/// </summary>
		[CompoundArray("First Wave", "Enemy", "Group")]
		public FsmGameObject[] maxAmount_firstwave;

		/// <summary>
		/// A group number of 1 or 2 puts the matching first-wave enemy in group1 or group2; any
		/// other value leaves it out of both lists.
		/// </summary>
		public FsmInt[] firstwave_group;

		[ActionSection("SpawnGroup")]
		public bool useResourceSystem;

		public FsmInt spawnAmount1;

		/// <summary>
		/// Prefabs for group 1, chosen by the weight at the same index in weights1.
		/// </summary>
		[CompoundArray("Enemy Group 1", "Enemy", "Weight")]
		public GameObject[] enemys1;

		[HasFloatSlider(0f, 1f)]
		public FsmFloat[] weights1;

		public FsmInt spawnAmount2;

		[CompoundArray("Enemy Group 2", "Enemy", "Weight")]
		public GameObject[] enemys2;

		[HasFloatSlider(0f, 1f)]
		public FsmFloat[] weights2;

		/// <summary>
		/// Each enemyTypes entry is paired with a specialIndex string of comma-separated
		/// commonSpawnpoints indices, and that enemy type spawns only at those points.
		/// </summary>
		[ActionSection("SpawnSpecialPoints")]
		[CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
		public GameObject[] enemyTypes;

		public string[] specialIndex;

		/// <summary>
		/// Enemy types listed here spawn only at the limitedIndex points, with at most one live
		/// occupant per point.
		/// </summary>
		[ActionSection("SpawnLimitedPoints")]
		public GameObject[] limitEnemys;

		public string limitedIndex;

		[ActionSection("GoblinEvent")]
		public int goblinEventProbablity;

		public GameObject goblinPrefab;

		public FsmEvent finishEvent;

		/// <summary>
		/// This is how many more enemies may spawn in the current round. Only summon() sets it,
		/// each regular spawn lowers it by one, and while it is 0 or less only the goblin can
		/// appear.
		/// </summary>
		private int remainAmount;

		private int maxAmount;

		private List<GameObject> currentSummoner;

		private List<GameObject> group1;

		private List<GameObject> group2;

		private Dictionary<string, GameObject[]> specialPoints;

		private List<string> limitedEnemys;

		private GameObject[] limitedPoints;

		/// <summary>
		/// Holds the occupant of each limited point, indexed like limitedPoints; a null or inactive
		/// entry marks the point as free.
		/// </summary>
		private GameObject[] limits;

		private float timer;

		private bool goblinEventFinished;

		private bool goblinSummoned;

		/// <summary>
		/// When remainAmount falls to this value at a spawn tick, the goblin spawns in place of a
		/// regular enemy.
		/// </summary>
		private int goblinSpawnIndex;

		private GameObject goblin;

		private bool musicstart;

		private GameObject soundTemp;

		/// <summary>
		/// Background music volume saved before lowering it, restored once the summoners are down.
		/// </summary>
		private float tempVolume;
		
		public FsmBool useInirtial;
		public FsmGameObject inirtialObject;
		
		public override void Reset()
		{
			useInirtial = false;
			useResourceSystem = false;
			inirtialObject = null;
		}

		public override void OnEnter()

		{
			maxAmount = maxAmount_firstwave.Length;
			group1 = new List<GameObject>();
			group2 = new List<GameObject>();
			currentSummoner = new List<GameObject>();
			
			
			foreach(FsmGameObject temp in musicians)
			{
				if(temp.Value != null)
				{
				Summoner tempS = temp.Value.GetComponent<Summoner>();
				// Each Summoner's summonCraps delegate now calls summon(), which starts a new
				// spawn round.
				tempS.summonCraps += new Summoner.SummonCraps(this.summon);
				
				}
				GameMain.Instance.UI.bossHp.ShowTargetHP(temp.Value);
				
				
				
			}
			for (int i = 0; i < musicians.Length; i++)
			{
				if (musicians[i].Value != null)
				{
					currentSummoner.Add(musicians[i].Value);
				}
			}
			// Worked example: with three first-wave slots grouped 1, 2, 1, group1 gets slots 0 and
			// 2, group2 gets slot 1, and maxAmount is 3.
			for (int j = 0; j < maxAmount_firstwave.Length; j++)
			{
				if (maxAmount_firstwave[j].Value != null)
				{
					if (firstwave_group[j].Value == 1)
					{
						this.group1.Add(maxAmount_firstwave[j].Value);
					}
					else if (firstwave_group[j].Value == 2)
					{
						this.group2.Add(maxAmount_firstwave[j].Value);
					}
				}
			}
			this.specialPoints = new Dictionary<string, GameObject[]>();
			if (this.enemyTypes != null && this.specialIndex != null)
			{
				for (int k = 0; k < this.enemyTypes.Length; k++)
				{
					if (enemyTypes[k] != null)
					{
						// Keys use the Enemy component's name, which Unity takes from its
						// GameObject. Two enemyTypes entries with the same name make
						// Dictionary.Add throw.
						string name = enemyTypes[k].GetComponent<Enemy>().name;
						string[] index = specialIndex[k].Split(new char[]
						{
							','
						});
						GameObject[] points = new GameObject[index.Length];

						// For example, "0,2,5" maps this enemy type to commonSpawnpoints[0], [2]
						// and [5]. A blank or non-numeric entry makes int.Parse throw.
						for (int l = 0; l < index.Length; l++)
						{
							points[l] = this.commonSpawnpoints[int.Parse(index[l])];

						}
						this.specialPoints.Add(name, points);
					}
				}
			}
			if (this.limitEnemys != null)
			{
				this.limitedEnemys = new List<string>();
				for (int m = 0; m < this.limitEnemys.Length; m++)
				{
					string name2 = this.limitEnemys[m].GetComponent<Enemy>().name;
					this.limitedEnemys.Add(name2);
				}
				string[] index = this.limitedIndex.Split(new char[]
				{
					','
				});
				// Only a non-empty limitedIndex builds the tables. For example, "1,3" gives two
				// limited points, commonSpawnpoints[1] and [3], and two empty occupant slots in
				// limits.
				if (limitedIndex.Length > 0)
				{
					this.limitedPoints = new GameObject[index.Length];

					for (int n = 0; n < index.Length; n++)
					{
						this.limitedPoints[n] = this.commonSpawnpoints[int.Parse(index[n])];

					}
					this.limits = new GameObject[index.Length];

				}
			}
			
			// Pre-existing summoners and first-wave enemies become active fighters as the wave
			// starts.
			foreach (GameObject go in currentSummoner)
			{
				go.GetComponent<Enemy>().enableAI = true;
			}
			foreach (GameObject go in group1)
			{
				go.GetComponent<Enemy>().enableAI = true;
			}
			foreach (GameObject go in group2)
			{
				go.GetComponent<Enemy>().enableAI = true;
			}
			timer = 0f;
			goblinEventFinished = true;
			goblinSummoned = false;
			goblin = null;
			// The current loop volume is saved before it is lowered, so the OnUpdate restore
			// returns it to this value; musicstart makes that restore happen only once.
			if (musicianSound != null)
			{
				tempVolume = GameHandler.Instance.backGroundMusicLoop.GetComponent<AudioSource>().volume;
				SetBGMVolume(bgmVolume.Value, fadeoutTime.Value);
				PlayMusicianSound();
				musicstart = true;

			}
		}

		public void summon()
		{
			// Worked example: maxAmount 6 with 2 group members alive gives remainAmount 4. A
			// goblin roll then picks goblinSpawnIndex from 0 to 4, because the int overload of
			// Random.Range excludes its upper bound.
			this.remainAmount = this.maxAmount - (this.group1.Count + this.group2.Count);
			if (this.goblinEventProbablity != 0 && !this.goblinSummoned && UnityEngine.Random.Range(0f, 100f) < (float)this.goblinEventProbablity)
			{
				this.goblinEventFinished = false;
				this.goblinSpawnIndex = UnityEngine.Random.Range(0, this.remainAmount + 1);
				this.goblinSummoned = true;
			}
		}
		
		public override void OnUpdate()
		{
	
			// Unity's == treats destroyed objects as null. After RemoveAt, i is stepped back so
			// the element that shifted into slot i is checked too.
			for (int i = 0; i < currentSummoner.Count; i++)
			{
				if (currentSummoner[i] == null || (currentSummoner[i] != null && !currentSummoner[i].activeInHierarchy))
				{
					currentSummoner.RemoveAt(i);
					i--;
				}
			}
			// Stays true when no summoner remains in the list, so the music is also restored in
			// that case.
			bool summonersDown = true;
			for (int n = 0; n < currentSummoner.Count; n++)
			{
				Enemy curtempEnemy = currentSummoner[n].GetComponent<Enemy>();
				if( curtempEnemy.curHp > 0)
				{
					summonersDown = false;
					break;
				}
			}
			if(summonersDown&&musicstart)
			{
				SetBGMVolume(tempVolume, fadeoutTime.Value);
				UnityEngine.Object.Destroy(soundTemp);
				musicstart = false;
			}
			for (int i = 0; i < group1.Count; i++)
			{
				if (group1[i] == null || (group1[i] != null && !group1[i].activeInHierarchy))
				{
					group1.RemoveAt(i);
					i--;
				}
			}
			for (int j = 0; j < group2.Count; j++)
			{
				if (group2[j] == null || (group2[j] != null && !group2[j].activeInHierarchy))
				{
					group2.RemoveAt(j);
					j--;
				}
			}
			timer += Time.deltaTime;
			// The wave ends only when both groups and all summoners are gone and no goblin is
			// active; finishEvent is sent before Finish.
			if (group1.Count <= 0 && group2.Count <= 0 && currentSummoner.Count <= 0)
			{
				if (goblin == null || !goblin.activeInHierarchy)
				{
					
					GameMain.Instance.UI.bossHp.HideAllHP();

					
					
					if (this.finishEvent != null)
					{
						Fsm.Event(this.finishEvent);
					}
					Finish();
					return;
				}
			}
			if (timer > this.spawninterval)
			{
				// The goblin spawn neither lowers remainAmount nor resets the timer, so a regular
				// spawn can follow on the next frame.
				if (!goblinEventFinished && this.remainAmount == this.goblinSpawnIndex)
				{
					bool limitCreate = false;
					int idx = -1;
					GameObject spawnPoint = this.BattleRandomPoint(this.goblinPrefab, ref limitCreate, ref idx);
					if (spawnPoint != null)
					{
						this.goblin = this.BattleCreatEnemy(this.goblinPrefab, spawnPoint);
					}
					this.goblinEventFinished = true;
				}
				else if (currentSummoner.Count > 0 && remainAmount > 0 && group1.Count + group2.Count < maxAmount && (group1.Count < spawnAmount1.Value || group2.Count < spawnAmount2.Value))
				{

					//随机出怪物
					int group = 1;
					// A regular spawn needs a live summoner, remaining budget, a total below
					// maxAmount, and at least one group under its spawnAmount. That last condition
					// is what lets GetRandomEnemy's loop end.
					GameObject randomEnemy = this.GetRandomEnemy(ref group);
					string name = randomEnemy.GetComponent<Enemy>().name;
					bool limitCreate = false;
					int randomPointIndex = -1;
					GameObject spawnPoint = this.BattleRandomPoint(randomEnemy, ref limitCreate, ref randomPointIndex);
					if (spawnPoint != null)
					{
                            GameObject newEnemy = this.BattleCreatEnemy(randomEnemy, spawnPoint);
						    // A limited spawn records the new enemy in its point's slot, which
						    // keeps that point busy until the enemy dies or goes inactive.
						    if (limitCreate)
						    {
							this.limits[randomPointIndex] = newEnemy;
						    }
						    if (group == 1)
						    {
							group1.Add(newEnemy);
						    }
						    else
						    {
							group2.Add(newEnemy);
						    }
						    this.remainAmount--;
						    // The timer resets only when something actually spawns. If
						    // BattleRandomPoint finds no free point, the spawn is retried every
						    // frame.
						    this.timer = 0f;
					}
				}
			}
		}
		/// <summary>
		/// Picks group 1 or 2 with even odds from the sign of a random float in [-1, 1), redrawing
		/// until the chosen group is under its spawnAmount. It then picks a weighted prefab from
		/// that group and reports the group through the ref parameter.
		/// </summary>
		private GameObject GetRandomEnemy(ref int group)
		{
			GameObject[] enemys;
			FsmFloat[] weights;
			float random;
			bool canCreate;
			do
			{
				random = UnityEngine.Random.Range(-1f, 1f);
				canCreate = ((random < 0f && this.group1.Count < this.spawnAmount1.Value) || (random >= 0f && this.group2.Count < this.spawnAmount2.Value));
			}
			while (!canCreate);
			if (random < 0f)
			{
				group = 1;
				enemys = this.enemys1;
				weights = this.weights1;
			}
			else
			{
				group = 2;
				enemys = this.enemys2;
				weights = this.weights2;
			}
			int randomWeightedIndex = ActionHelpers.GetRandomWeightedIndex(weights);
			return enemys[randomWeightedIndex];
		}
		/// <summary>
		/// Builds the enemy either through ResourceManager by prefab name, activating it and
		/// marking it dynamicCreated, or by plain Instantiate. It then places it at the spawn
		/// point's x and y, keeps the enemy's own z, turns it toward the player and applies the
		/// level.
		/// </summary>
		private GameObject BattleCreatEnemy(GameObject enemy, GameObject spawnPoint)
		{
			GameObject newEnemy;
			if (this.useResourceSystem)
			{
				newEnemy = ResourceManager.Instance.RequestResource(enemy.name);
				GlobalSystemData.SetActiveRecursively(newEnemy, true);
				newEnemy.GetComponent<Enemy>().dynamicCreated = true;
			}
			else
			{
				newEnemy = (UnityEngine.Object.Instantiate(enemy) as GameObject);
			}
			// The useInirtial option parents the enemy under inirtialObject and needs an
			// EnemyController on it.
			if(useInirtial.Value)
			{
				newEnemy.transform.parent = inirtialObject.Value.transform;
				newEnemy.GetComponent<EnemyController>().isActivePlatform = false;
			}
			
			Vector3 position = new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y, newEnemy.transform.position.z);
			newEnemy.transform.position = position;
			if (newEnemy.GetComponent<EnemyController>())
			{
				newEnemy.GetComponent<EnemyController>().TurnToPlayer();
			}
			else if (newEnemy.GetComponent<EnemyScrollingController>())
			{
				newEnemy.GetComponent<EnemyScrollingController>().TurnToPlayer();
			}
			newEnemy.GetComponent<Enemy>().enableAI = true;
			newEnemy.GetComponent<Enemy>().LevelSetting(level.Value);
			return newEnemy;
		}
		/// <summary>
		/// Limited enemy types take a random free slot from limits and set limitCreate, or get null
		/// when every slot is occupied. Other types pick any point from their special list, or from
		/// commonSpawnpoints when they have none. The chosen index is returned through
		/// randomPointIndex.
		/// </summary>
		private GameObject BattleRandomPoint(GameObject enemy, ref bool limitCreate, ref int randomPointIndex)
		{
			string name = enemy.GetComponent<Enemy>().name;
			GameObject[] spawnpoints;
			if (this.limitedEnemys.Contains(name))
			{
				spawnpoints = this.limitedPoints;
				List<int> list = new List<int>();
				for (int i = 0; i < this.limits.Length; i++)
				{
					if (this.limits[i] == null || (this.limits[i] != null && !this.limits[i].activeInHierarchy))
					{
						list.Add(i);
					}
				}
				if (list.Count > 0)
				{
					randomPointIndex = list[global::AIUtil.GetRandomInt(0, list.Count - 1)];
					limitCreate = true;
				}
				else
				{
					return null;
				}
			}
			else
			{
				spawnpoints = this.commonSpawnpoints;
				if (this.specialPoints.ContainsKey(name))
				{
					spawnpoints = this.specialPoints[name];
				}
				randomPointIndex = global::AIUtil.GetRandomInt(0, spawnpoints.Length - 1);
			}
			return spawnpoints[randomPointIndex];
		}
		
		/// <summary>
		/// Parenting the sound to the owner-default target makes it follow that object; the sound
		/// is destroyed when the summoners go down.
		/// </summary>
		private void PlayMusicianSound()
		{
			soundTemp = UnityEngine.Object.Instantiate(musicianSound) as GameObject;
			soundTemp.transform.position = Fsm.GetOwnerDefaultTarget(gameObject).transform.position;
			soundTemp.transform.parent = Fsm.GetOwnerDefaultTarget(gameObject).transform;
		}
		
		
		/// <summary>
		/// Mathf.Lerp clamps its third argument to 0..1, so time acts as a one-step fraction, not a
		/// duration. For example, from 1 toward 0.3 with time 0.5 the result is 0.65, and any time
		/// of 1 or more jumps straight to the target.
		/// </summary>
		private void SetBGMVolume(float volume, float time)
		{
			GameHandler.Instance.backGroundMusicLoop.GetComponent<AudioSource>().volume = Mathf.Lerp(GameHandler.Instance.backGroundMusicLoop.GetComponent<AudioSource>().volume, volume, time);
		}


		
    		/// <summary>
    		/// Copies the loop's current volume and a 3-second fade time into the background music
    		/// FSM's variables before sending it FadeOut.
    		/// </summary>
    		private void PauseBGMusic()
		{
			GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("volume").Value = GameHandler.Instance.backGroundMusicLoop.volume;
			GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("fadeTime").Value = 3f;
			GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeOut");
		}


		private void ResumeBGMusic()
		{
			GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeIn");
		}


	}
}
