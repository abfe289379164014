/*
 * Spawns a level's enemies on randomized timers and tracks kills. Awake resets the static counters
 * and per-level flags, and Start sets the first timers and the kill label. Update then adds frame
 * time to three timers and calls the matching spawn routine: ground enemies that run to a cover
 * point, snipers placed directly on top cover points, or bots at spawn points. Cover points are
 * claimed by retagging them from "empty" to "full", and ground and sniper spawns both count toward
 * totalEnm. Once spawning stops, Update ends the level when CountEnemiesKilled has raised
 * enemiesKilled to totalEnm while the player is active.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyManager : MonoBehaviour
{
    public Transform[] enmSpnPointArray;

    public Transform[] enemyPrefabArray;

    public Transform[] botsPrefabArray;

    public Transform[] enmCoverPtArray;

    public Transform[] topEnmCoverPtArray;

    public Transform snipperEnemy;

    /// <summary>
    /// Delay before the next ground spawn. It is 0.1 at Start, so the first spawn comes almost at
    /// once, and is redrawn between 0.2 and 3 seconds after each spawn.
    /// </summary>
    private Single enmSpawnTime;

    private Single spawnTime;

    private Single currentTime;

    private Single botsCurrentTime;

    private Single topEnmTime;

    private Single topEnmSpawnTime;

    private Single botsSpawnTime;

    /// <summary>
    /// Ground plus sniper spawns so far; Update stops spawning once this reaches totalEnm. Bots are
    /// counted separately in countSpawnedBots.
    /// </summary>
    private Int32 countSpawnEnemies;

    [NonSerialized]
    public static Int32 countSpawnedBots;

    /// <summary>
    /// Cover points kept unoccupied: with 6 ground cover points and this at 1, new ground enemies
    /// spawn only while fewer than 5 are counted.
    /// </summary>
    private Int32 freeCoverPoints;

    [NonSerialized]
    public static Int32 totalBotsKilled;

    public GUIText txt_Info;

    public Int32 totalEnm;

    [NonSerialized]
    public static EnemyManager @delegate;

    [NonSerialized]
    public static Int32 enemiesKilled;

    [NonSerialized]
    public static Int32 spawnEnemyFlag;

    public Int32 level;

    private Int32 selectedMaterial;

    [NonSerialized]
    public static Int32 botFirstTimeFlag;

    public virtual void Awake()
    {
        @delegate = this;
        currentTime = 0;
        enemiesKilled = 0;
        countSpawnedBots = 0;
        countSpawnEnemies = 0;
        totalBotsKilled = 0;
        spawnEnemyFlag = 1;
        // Integer scaling from a 480-pixel-wide reference: a 960-pixel screen gives 18 * 960 / 480
        // = 36.
        txt_Info.fontSize = (18 * Screen.width / 480);
        // The integer overload of Random.Range excludes the maximum, so the first bot waits 5, 6
        // or 7 seconds.
        botsSpawnTime = UnityEngine.Random.Range(5, 8);
        if (level == 1)
        {
            spawnEnemyFlag = 0;
        }
        if (level == 8)
        {
            botFirstTimeFlag = 0;
        }
    }

    public virtual void Start()
    {
        enmSpawnTime = 0.1f;
        topEnmSpawnTime = UnityEngine.Random.Range(4, 7);
        countSpawnEnemies = 0;
        freeCoverPoints = 1;
        spawnTime = 0;
        Enemy.availableEnemy = 0;
        Enemy.topAvailableEnemy = 0;
        txt_Info.pixelOffset = new Vector2((230 * Screen.width / 480), (145 * Screen.height / 320));
        txt_Info.text = "Enemies Killed : " + enemiesKilled + "/" + totalEnm;
        Monitor.enemiesLabel = "Enemies Killed : " + enemiesKilled + "/" + totalEnm;
        txt_Info.enabled = false;
        if (level == 5)
        {
            GamePlay.oneTimeFlag = 0;
        }
    }

    public virtual void Update()
    {
        // The timers advance only inside this branch, so they freeze once all enemies are spawned
        // or spawnEnemyFlag is 0.
        if (GamePlay.playerStatus != PlayerStatus.deActived && countSpawnEnemies < totalEnm && spawnEnemyFlag == 1)
        {
            currentTime += Time.deltaTime;
            topEnmTime += Time.deltaTime;
            botsCurrentTime += Time.deltaTime;
            if (enemyPrefabArray.Length != 0)
            {
                if (!(currentTime < enmSpawnTime))
                {
                    // RespawnGroundEnemies keeps drawing random cover points until one is tagged
                    // "empty", so it is entered only while Enemy.availableEnemy is below the cover
                    // count minus freeCoverPoints.
                    if (Enemy.availableEnemy < enmCoverPtArray.Length - freeCoverPoints && enemyPrefabArray.Length != 0)
                    {
                        RespawnGroundEnemies();
                    }
                }
                // The sniper check sits inside the enemyPrefabArray check, so a level with no
                // ground prefabs spawns no snipers.
                if (Enemy.topAvailableEnemy < topEnmCoverPtArray.Length && snipperEnemy != null && !(topEnmTime < topEnmSpawnTime))
                {
                    RespawnTopEnemies();
                }
            }
            if (botsPrefabArray != null && botsPrefabArray.Length != 0)
            {
                if (!(botsCurrentTime <= botsSpawnTime))
                {
                    RespawnBotsEnemies();
                }
            }
        }
        else
        {
            // Reached whenever any spawn condition fails, even while enemies remain to spawn; only
            // the kill count decides completion.
            if (enemiesKilled >= totalEnm && GamePlay.playerStatus == PlayerStatus.actived)
            {
                GamePlay.playerStatus = PlayerStatus.finishedEnm;
            }
        }
    }

    public virtual void RespawnGroundEnemies()
    {
        currentTime = 0;
        Int32 selectedCP;
        Int32 free;
        Int32 selectedEnm = UnityEngine.Random.Range(0, enemyPrefabArray.Length);
        Int32 enmType = selectedEnm + 1;
        // On level 5, while GamePlay.oneTimeFlag is 0, the ground enemy is forced to prefab index
        // 1 (enmType 2).
        if (GamePlay.oneTimeFlag == 0 && enemyPrefabArray.Length > 1 && level == 5)
        {
            enmType = 2;
            selectedEnm = (enmType - 1);
        }
        // The spawn point is drawn once; only the cover point is redrawn on each retry.
        Int32 rnd = UnityEngine.Random.Range(0, enmSpnPointArray.Length);
        while (true)
        {
            free = 0;
            selectedCP = UnityEngine.Random.Range(0, enmCoverPtArray.Length);
            if (enmCoverPtArray[selectedCP].tag == "empty")
            {
                enmCoverPtArray[selectedCP].tag = "full";
                Enemy.availableEnemy++;
                // The enemy appears at the spawn point with its gun hidden, and its agent walks it
                // to the claimed cover point.
                Transform instantiatedEnemy = (Transform)UnityEngine.Object.Instantiate(enemyPrefabArray[selectedEnm], enmSpnPointArray[rnd].position, enemyPrefabArray[selectedEnm].localRotation);
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enemyStatus = EnemyStatus.run;
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).gun.renderer.enabled = false;
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).animator.SetBool("Run", true);
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enmTargetPoint = enmCoverPtArray[selectedCP];
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).agent.SetDestination(((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enmTargetPoint.position);
                currentTime = 0;
                enmSpawnTime = UnityEngine.Random.Range(0.2f, 3f);
                countSpawnEnemies++;
                free = 1;
                // This tests the Enemy component's own enmType, not the local variable. The first
                // type-2 enemy on level 5 sets spawnEnemyFlag to 0 and has its neck collider and
                // every capsule collider disabled.
                if (GamePlay.oneTimeFlag == 0 && ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enmType == 2 && level == 5)
                {
                    GamePlay.oneTimeFlag = 1;
                    spawnEnemyFlag = 0;
                    ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).neckForType2.collider.enabled = false;
                    Component[] comps = instantiatedEnemy.GetComponents(typeof(CapsuleCollider));
                    for (Int32 i = 0, length = comps.Length; i < length; i++)
                    {
                        ((CapsuleCollider)comps[i]).enabled = false;
                    }
                }
            }
            if (free != 0)
            {
                return;
            }
        }
    }

    public virtual void RespawnTopEnemies()
    {
        topEnmTime = 0;
        Int32 selectedCP;
        Int32 free;
        while (true)
        {
            free = 0;
            selectedCP = UnityEngine.Random.Range(0, topEnmCoverPtArray.Length);
            if (topEnmCoverPtArray[selectedCP].tag == "empty")
            {
                topEnmCoverPtArray[selectedCP].tag = "full";
                Enemy.topAvailableEnemy++;
                // Snipers are placed on the cover point itself and start active, with no run
                // phase.
                Transform instantiatedEnemy = (Transform)UnityEngine.Object.Instantiate(snipperEnemy, topEnmCoverPtArray[selectedCP].position, snipperEnemy.localRotation);
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enmTargetPoint = topEnmCoverPtArray[selectedCP];
                ((Enemy)instantiatedEnemy.GetComponent(typeof(Enemy))).enemyStatus = EnemyStatus.actived;
                topEnmSpawnTime = UnityEngine.Random.Range(2, 8);
                countSpawnEnemies++;
                free = 1;
            }
            if (free != 0)
            {
                return;
            }
        }
    }

    public virtual void RespawnBotsEnemies()
    {
        // On level 8, the first bot spawn also starts GamePlay's bot information coroutine.
        // botFirstTimeFlag is reset in Awake and keeps this to once.
        if (level == 8 && botFirstTimeFlag == 0)
        {
            botFirstTimeFlag = 1;
            Bots.botImageFlag = 0;
            StartCoroutine_Auto(GamePlay.@delegate.ShowBotInformation());
        }
        Int32 rnd = UnityEngine.Random.Range(0, enmSpnPointArray.Length);
        Int32 selectedBot = UnityEngine.Random.Range(0, botsPrefabArray.Length);
        countSpawnedBots++;
        botsCurrentTime = 0;
        // Later bots wait 12 to 21 seconds; Update spawns only once botsCurrentTime strictly
        // exceeds this.
        botsSpawnTime = UnityEngine.Random.Range(12, 22);
        UnityEngine.Object.Instantiate(botsPrefabArray[selectedBot], enmSpnPointArray[rnd].position, botsPrefabArray[selectedBot].localRotation);
    }

    /// <summary>
    /// Keeps the on-screen text and the Monitor label in step with the count that Update compares
    /// to totalEnm.
    /// </summary>
    public virtual void CountEnemiesKilled()
    {
        enemiesKilled++;
        txt_Info.text = "Enemies Killed : " + enemiesKilled + "/" + totalEnm;
        Monitor.enemiesLabel = "Enemies Killed : " + enemiesKilled + "/" + totalEnm;
    }

    public virtual void CountBotsKilled()
    {
        totalBotsKilled++;
    }
}
