/*
 * Runs a wave battle around summoner enemies while a musician sound plays and the background music
 * is lowered. OnEnter hooks summon to each musician's Summoner, collects the first wave and parses
 * the special and limited spawn tables. summon refills remainAmount and may schedule one goblin.
 * OnUpdate prunes dead or inactive objects and restores the music once no summoner has hit points.
 * While a summoner lives, it also spawns one weighted-random enemy per elapsed spawninterval. The
 * state finishes once summoners, enemies and any goblin are all gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("TelvoRioBattle")]
    public class MusicianBattle : FsmStateAction
    {
        /// <summary>
        /// Owner whose position the musician sound takes and to whose transform it is parented.
        /// </summary>
        public FsmOwnerDefault gameObject;
        /// <summary>
        /// Target loop volume while the musicians play, applied by SetBGMVolume in OnEnter.
        /// </summary>
        public FsmFloat bgmVolume;
        /// <summary>
        /// Prefab instantiated once per entry by PlayMusicianSound and destroyed once all summoners
        /// are dead.
        /// </summary>
        public UnityEngine.GameObject musicianSound;
        /// <summary>
        /// Used as the Lerp fraction in SetBGMVolume, both when lowering and when restoring the
        /// volume.
        /// </summary>
        public FsmFloat fadeoutTime;

        /// <summary>
        /// Passed to LevelSetting on every enemy this action creates.
        /// </summary>
        public FsmInt level;

        /// <summary>
        /// Each non-null entry gets summon attached to its Summoner's summonCraps event and is
        /// tracked in currentSummoner.
        /// </summary>
        public FsmGameObject[] musicians;
        
        /// <summary>
        /// Seconds the timer must exceed before a spawn. The timer resets only on a regular spawn
        /// or, when maxAmount is 1, on an enemy's death.
        /// </summary>
        public float spawninterval;
        /// <summary>
        /// The array length, counting empty slots, becomes maxAmount, the cap on live enemies. The
        /// non-null entries are the enemies already on the field.
        /// </summary>
        public FsmGameObject[] maxAmount_firstwave;
        /// <summary>
        /// Every index in specialIndex and limitedIndex refers into this array, and types without a
        /// table entry pick from all of it.
        /// </summary>
        public UnityEngine.GameObject[] commonSpawnpoints;

        /// <summary>
        /// When true, enemies come from ResourceManager by prefab name instead of Instantiate.
        /// </summary>
        public bool useResourceSystem;
        /// <summary>
        /// enemys and weights are paired by index, so weights needs one entry per prefab for
        /// enemys[index] to be valid.
        /// </summary>
        [CompoundArray("Enemys", "Enemy", "Weight")]
        public UnityEngine.GameObject[] enemys;
        [HasFloatSlider(0, 1)] // nice slider in the Unity inspector UI
        public FsmFloat[] weights;

        /// <summary>
        /// specialIndex[i] lists comma-separated indices for enemyTypes[i]; "0,3" restricts that
        /// type to commonSpawnpoints[0] and commonSpawnpoints[3].
        /// </summary>
        [CompoundArray("SpecialSpawnPoints", "Enemy", "PointIndex")]
        public UnityEngine.GameObject[] enemyTypes; 
        public string[] specialIndex;
        /// <summary>
        /// Same format as the special table, but each listed point can hold only one live enemy of
        /// that type at a time.
        /// </summary>
        [CompoundArray("LimitedSpawnPoints", "Enemy", "PointIndex")]
        public UnityEngine.GameObject[] limitEnemys; 
        public string[] limitedIndex;

        /// <summary>
        /// Percent chance per summon call of scheduling the goblin; 0 disables it.
        /// </summary>
        public int goblinEventProbablity;
        /// <summary>
        /// Placed through BattleRandomPoint like a regular enemy, but kept in goblin rather than
        /// currentEnemy.
        /// </summary>
        public UnityEngine.GameObject goblinPrefab;

        // event to send when Finished:
        public FsmEvent finishEvent;

        //---------------Variables for Character Creat-----------------------------

        private int maxAmount; //敌人场上最大数量

        /// <summary>
        /// Keyed by the Enemy component's name, which BattleRandomPoint looks up for each prefab.
        /// </summary>
        private Dictionary<string, UnityEngine.GameObject[]> specialPoints; //enemyPrefab和出生在特定点的对应关系

        /// <summary>
        /// Point list per limited type; limits holds the occupant of each point at the same index.
        /// </summary>
        private Dictionary<string, UnityEngine.GameObject[]> limitedPoints;

        /// <summary>
        /// Set by summon to the number of free slots and lowered by one per regular spawn. Regular
        /// spawning stops at 0.
        /// </summary>
        private int remainAmount; //剩余需要出生的怪物数量

        /// <summary>
        /// Regular enemies only spawn while this list is non-empty.
        /// </summary>
        private List<UnityEngine.GameObject> currentSummoner;

        /// <summary>
        /// Holds the first wave and every regular spawn; the goblin is tracked separately.
        /// </summary>
        private List<UnityEngine.GameObject> currentEnemy; //当前场上怪物List

        /// <summary>
        /// Slot i holds the enemy spawned at limitedPoints[name][i]; a slot is free when null or
        /// inactive.
        /// </summary>
        private Dictionary<string, UnityEngine.GameObject[]> limits; //当前限定生成点的情况（所有怪物类型先都创建null对象）

        // float timer, check time spent in the state
        private float timer;

        /// <summary>
        /// False only while a goblin is scheduled but not yet spawned.
        /// </summary>
        private bool goblinEventFinished;
        /// <summary>
        /// Once set, summon stops rolling, so at most one goblin is scheduled per entry into the
        /// state.
        /// </summary>
        private bool goblinSummoned;
        /// <summary>
        /// The remainAmount value at which the goblin spawns.
        /// </summary>
        private int goblinSpawnIndex;
        private UnityEngine.GameObject goblin;

        /// <summary>
        /// True from OnEnter until the music is restored, so the restore runs once.
        /// </summary>
        private bool musicstart;
        private UnityEngine.GameObject soundTemp;
        /// <summary>
        /// Loop volume saved before it is lowered, restored once summoners are dead.
        /// </summary>
        private float tempVolume;

        /// <summary>
        /// When true, BattleCreatEnemy parents each new enemy under inirtialObject.
        /// </summary>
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
        /// Needs both musicians and enemys; without them it fires finishEvent and ends at once.
        /// </summary>
        public override void OnEnter()
        {
            if (musicians != null && enemys != null)
            {
                foreach (var m in musicians)
                {
                    if (m.Value != null)
                    {
                        Summoner s = m.Value.GetComponent<Summoner>();
                        // The only place remainAmount becomes positive is summon, so regular
                        // spawning waits for this event.
                        s.summonCraps += this.summon;
                    }

                    // Called for every entry, including ones whose Value is null.
                    GameMain.Instance.UI.bossHp.ShowTargetHP(m.Value);

                }

                // Five slots with two filled give maxAmount 5, and a later summon computes
                // remainAmount as 3.
                maxAmount = maxAmount_firstwave.Length; //设置场上最大数量

                currentSummoner = new List<UnityEngine.GameObject>();
                currentEnemy = new List<UnityEngine.GameObject>();

                for (int i = 0; i < musicians.Length; i++)
                {
                    if (musicians[i].Value != null)
                    {
                        currentSummoner.Add(musicians[i].Value);
                    }
                }
                for (int j = 0; j < maxAmount; j++)
                {
                    if (maxAmount_firstwave[j].Value != null)
                    {
                        currentEnemy.Add(maxAmount_firstwave[j].Value);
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
                            // int.Parse throws on a non-numeric entry, and the indexer throws on
                            // an index outside commonSpawnpoints.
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

                            // All slots start null, so every limited point is free.
                            UnityEngine.GameObject[] limitArray = new UnityEngine.GameObject[spawnPointArray.Length];
                            limits.Add(enemyName, limitArray);
                        }
                    }
                }

                foreach (UnityEngine.GameObject e in currentSummoner)
                {
                    e.GetComponent<Enemy>().enableAI = true;
                }
                foreach (UnityEngine.GameObject e in currentEnemy)
                {
                    e.GetComponent<Enemy>().enableAI = true;
                }

                timer = 0; //计时器归零

                goblinEventFinished = true;
                goblinSummoned = false;
                goblin = null;

                // Saved before the change so OnUpdate can restore it.
                tempVolume = GameHandler.Instance.backGroundMusicLoop.GetComponent<UnityEngine.AudioSource>().volume;
                // Lerp clamps its fraction and runs once: current 1, target 0.2 and fadeoutTime
                // 0.5 set 0.6 immediately.
                SetBGMVolume(bgmVolume.Value, fadeoutTime.Value);
                PlayMusicianSound();
                musicstart = true;
            }
            else
            {
                if (finishEvent != null)
                    Fsm.Event(finishEvent);

                Finish();
            }
        }

        /// <summary>
        /// Called through summonCraps. With maxAmount 4 and one live enemy, remainAmount becomes 3.
        /// With goblinEventProbablity 30, the integer roll of 1 to 99 succeeds on 30 values, and
        /// goblinSpawnIndex becomes 0 to 3.
        /// </summary>
        public void summon()
        {
            remainAmount = maxAmount - currentEnemy.Count; //剩余数量

            if (goblinEventProbablity != 0 && !goblinSummoned)
            {
                if (UnityEngine.Random.Range(1, 100) <= goblinEventProbablity)
                {
                    goblinEventFinished = false;
                    // The integer Random.Range excludes its upper bound, so remainAmount itself is
                    // the highest possible index.
                    goblinSpawnIndex = UnityEngine.Random.Range(0, remainAmount + 1);
                    goblinSummoned = true;
                }
            }

        }

        public override void OnUpdate()
        {
            //检测当前怪物状态（对象是否被移除）

            for (int i = 0; i < currentSummoner.Count; i++)
            {
                if (currentSummoner[i] == null || (currentSummoner[i] != null && !currentSummoner[i].activeInHierarchy))
                {
                    // Stepping i back rechecks the element that shifted into this index.
                    currentSummoner.RemoveAt(i);
                    i--;
                }
            }

            // Also stays true when the list is empty.
            bool AllSummonerDead = true;
            for (int i = 0; i < currentSummoner.Count; i++)
            {
                // A summoner still active at zero hit points counts as dead here, yet keeps
                // currentSummoner non-empty.
                if (currentSummoner[i].GetComponent<Enemy>().curHp > 0)
                {
                    AllSummonerDead = false;
                    break;
                }
            }
            if (AllSummonerDead && musicstart)
            {
                SetBGMVolume(tempVolume, fadeoutTime.Value);
                UnityEngine.GameObject.Destroy(soundTemp);
                musicstart = false;
            }

            for (int i = 0; i < currentEnemy.Count; i++)
            {
                if (currentEnemy[i] == null || (currentEnemy[i] != null && !currentEnemy[i].activeInHierarchy))
                {
                    currentEnemy.RemoveAt(i);
                    i--;

                    //当最大数量=1时，每次检测到该怪物死后，出生时间归0
                    if (maxAmount == 1)
                        timer = 0;
                }
            }


            //计时
            timer += UnityEngine.Time.deltaTime;

            //生成
            if (currentEnemy.Count <= 0 && currentSummoner.Count <= 0)
            {
                // The goblin is not in currentEnemy, so the finish also waits for it to be gone or
                // inactive.
                if (goblin == null || !goblin.activeInHierarchy)
                {
                    GameMain.Instance.UI.bossHp.HideAllHP();
                    if (finishEvent != null)
                        Fsm.Event(finishEvent);

                    Finish();
                    return;
                }
            }

            if (timer > spawninterval)
            {
                // With remainAmount 3 and goblinSpawnIndex 1, two regular spawns come first, then
                // the goblin. This branch changes neither remainAmount nor the timer.
                if (!goblinEventFinished && remainAmount == goblinSpawnIndex)
                {
                    bool isLimitCreat = false;
                    int randomIndex = -1;
                    UnityEngine.GameObject randomPoint = BattleRandomPoint(goblinPrefab, ref isLimitCreat, ref randomIndex);

                    if (randomPoint != null)
                    {
                        goblin = BattleCreatEnemy(goblinPrefab, randomPoint);
                    }
                    // Set even when no point was free, so the goblin is dropped rather than
                    // retried.
                    goblinEventFinished = true;
                }
                else if (currentSummoner.Count > 0 && remainAmount > 0 && currentEnemy.Count < maxAmount)
                {
                    int index = ActionHelpers.GetRandomWeightedIndex(weights);
                    UnityEngine.GameObject enemyPrefab = enemys[index];
                    string enemyName = enemyPrefab.GetComponent<Enemy>().name;

                    //determine spawnpoints
                    bool isLimitCreat = false;
                    int randomIndex = -1;
                    UnityEngine.GameObject randomPoint = BattleRandomPoint(enemyPrefab, ref isLimitCreat, ref randomIndex);

                    // On null nothing is consumed, and with the timer running the spawn is retried
                    // next frame.
                    if (randomPoint != null)
                    {
                        //creat new enemy
                        UnityEngine.GameObject newEnemy = BattleCreatEnemy(enemyPrefab, randomPoint);
                        if (isLimitCreat)
                        {
                            // Marks the limited point occupied until this enemy is destroyed or
                            // inactive.
                            limits[enemyName][randomIndex] = newEnemy;
                        }

                        //add to currentEnemy
                        currentEnemy.Add(newEnemy);

                        //set remainAmount and timer
                        remainAmount--;
                        timer = 0;
                    }

                }
            }
        }

        /// <summary>
        /// Creates one enemy at the point, turns it to the player and starts its AI at the
        /// configured level.
        /// </summary>
        private UnityEngine.GameObject BattleCreatEnemy(UnityEngine.GameObject enemy, UnityEngine.GameObject spawnPoint)
        {
            UnityEngine.GameObject temp;
            if (useResourceSystem)
            {
                // The pooled object is looked up by prefab name, activated and flagged as
                // dynamically created.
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

            // Only x and y come from the spawn point; the enemy keeps its own z depth.
            UnityEngine.Vector3 spawnPosition = new UnityEngine.Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y, temp.transform.position.z);
            temp.transform.position = spawnPosition;

            // EnemyController takes precedence; an enemy with neither controller is not turned.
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
        /// Returns null when every limited point of the type is occupied. Otherwise limitCreate and
        /// randomPointIndex tell the caller which limits slot to fill. A limited entry overrides a
        /// special one.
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
                    // Draws a position within availableIndex, so only free slots can be chosen.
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

                // randomPointIndex is set here, but limitCreate stays false, so no slot is
                // recorded.
                randomPointIndex = AIUtil.GetRandomInt(0, spawnpoints.Length - 1);
            }

            return spawnpoints[randomPointIndex];
        }

        
        #region background music

        private void PlayMusicianSound()
        {
            soundTemp = UnityEngine.GameObject.Instantiate(musicianSound) as UnityEngine.GameObject;
            // The sound starts at the owner's position and is then parented to it, so it follows
            // the owner.
            soundTemp.transform.position = base.Fsm.GetOwnerDefaultTarget(gameObject).transform.position;
            soundTemp.transform.parent = base.Fsm.GetOwnerDefaultTarget(gameObject).transform;
        }

        /// <summary>
        /// Takes one Lerp step from the current loop volume toward volume. A time of 1 jumps
        /// straight there, and 0 leaves it unchanged.
        /// </summary>
        private void SetBGMVolume(float volume, float time)
        {
            GameHandler.Instance.backGroundMusicLoop.GetComponent<UnityEngine.AudioSource>().volume =
                UnityEngine.Mathf.Lerp(GameHandler.Instance.backGroundMusicLoop.GetComponent<UnityEngine.AudioSource>().volume,
                volume, time);
        }

        /// <summary>
        /// Hands the fade to the PlayMaker FSM on backGroundMusic: the current loop volume and a 3
        /// second fade go into its variables before FadeOut is sent.
        /// </summary>
        private void PauseBGMusic()
        {
            //设置渐变参数
            GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("volume").Value = GameHandler.Instance.backGroundMusicLoop.volume;
            GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().FsmVariables.GetFsmFloat("fadeTime").Value = 3f;
            GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeOut");
        }

        private void ResumeBGMusic()
        {
            // Counterpart of PauseBGMusic on the same FSM.
            GameHandler.Instance.backGroundMusic.GetComponent<PlayMakerFSM>().SendEvent("FadeIn");
        }
        #endregion
    }
}
