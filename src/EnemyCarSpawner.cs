/*
 * Spawns enemy vehicles at five spawn points and mega missiles at five missile spawners, on a
 * timer, parenting each under enemyCarParent. Set clears the one-shot request flags and starts the
 * timer after a delay; Stop, Pause and Resume gate the loop through two separate flags. Each tick
 * that passes the rate check clears the list of points used this tick. It then runs whichever
 * one-shot deciders were requested through SetJeep, SetLongTruck, SetPowerTruck or SetMegaMisile,
 * and always runs the buggy decider. A spawn attempt picks a random point and is dropped, with no
 * retry, if that point was already used this tick or is locked in the shared
 * Data.enemySpawnPointLock list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyCarSpawner : MonoBehaviour
{
    public int playerDrone;
    public float spawnerRate;
    float spawnerTime;
    public Transform enemyCarParent;
    public EnemyMegaMissile enemyMegaMissilePrefab;
    public List<EnemyBuggy> enemyBuggyPrefab;
    public List<EnemyJeep> enemyJeepPrefab;
    public List<EnemyLongTruck> enemyLongTruckPrefab;
    public List<EnemyPowerTruck> enemyPowerTruckPrefab;

    public List<EnemyApc> enemyApcPrefab;
    public List<EnemyTank> enemyTankPrefab;

   
    public List<Transform> spawnPointTransform;
    public List<Transform> megaMissileSpawnerTransform;
    public List<Transform> enemyBossTransforms;

    /// <summary>
    /// The randomTruck=true path replaces the index before use, so powerTruckNullIndex is never
    /// used to index the prefab list.
    /// </summary>
    const int powerTruckNullIndex = -1,powerMediTruckIndex=0,powerDroneTruckIndex=1,
        powerCashTruckIndex = 2,powerSuperDroneTruckIndex=3;
    /// <summary>
    /// Shared scratch value that every spawn attempt overwrites with its random pick.
    /// </summary>
    int currentSpawnPointIndex;
   
    bool generatePowerTruck;
    bool generateMegaMissile;
    bool generateLongTruck;
    bool generateJeep;
    bool spawnerEnabled;
    bool spawnerResume;
    /// <summary>
    /// Points already taken during the current tick, so two vehicles from one tick do not land on
    /// the same point; cleared at the start of each tick.
    /// </summary>
    List<int> spawnPointIndex = new List<int>();
    void Start()
    {
        // The spawn methods index this shared lock list directly with values 0 to 4, so it needs
        // these five entries before the first spawn tick.
        for (int i = 0; i < 5; i++)
            Data.enemySpawnPointLock.Add(false);
    }

    public void Set(float duration)
    {
        generatePowerTruck = false;
        generateLongTruck = false;
        generateJeep = false;
        generateMegaMissile = false;
        // StartSpawner also sets spawnerResume to true, so a Pause called during this delay does
        // not hold once the spawner starts.
        Invoke("StartSpawner", duration);
    }
    void StartSpawner()
    {
        spawnerEnabled = true;
        spawnerResume = true;
    }
    public void Stop()
    {
        spawnerEnabled = false;
    }
    public void Pause()
    {
        spawnerResume = false;
    }
    public void Resume()
    {
        spawnerResume = true;
    }
    public void SetPowerTruck()
    {
        generatePowerTruck = true;
    }
    public void SetLongTruck()
    {
        generateLongTruck = true;
    }
    public void SetJeep()
    {
        generateJeep = true;
    }
    public void SetMegaMisile()
    {
        generateMegaMissile = true;
    }
    public void EnemyBossMegaMissileCall()
    {
        // Boss calls always use pattern 0, a single chasing missile.
        SpawnMissile(0);
    }
    public void SetApc(int index,int enemyDroneNo,bool enemyMegaMissileStatus,int enemyBossHealth)
    {
        SpawnApc(index, enemyDroneNo, enemyMegaMissileStatus, enemyBossHealth);
    }
    public void SetTank(int index, int enemyDroneNo, bool enemyMegaMissileStatus, int enemyBossHealth)
    {
        SpawnTank(index, enemyDroneNo, enemyMegaMissileStatus, enemyBossHealth);
    }
    void FixedUpdate()
    {
        Data.playerCarDrone = playerDrone;
        // spawnerTime starts at 0, so the first tick fires as soon as the spawner is enabled and
        // resumed; later ticks come spawnerRate seconds apart.
        if (Time.time > spawnerTime&&spawnerEnabled&&spawnerResume) {
           
            spawnerTime = Time.time + spawnerRate;
            spawnPointIndex.Clear();
            // Jeeps run first, so the points they lock are skipped by every later decider in the
            // same tick.
            if (generateJeep) {
                generateJeep = false;
                JeepDecider();
            }
            if (generateLongTruck) {
                generateLongTruck = false;
                LongTruckDecider();
            }
            if (generatePowerTruck) {
                generatePowerTruck = false;
                PowerTruckDecider();
            }
            if (generateMegaMissile) {
                generateMegaMissile = false;
                MissileDecider();
            }
            BuggyDecider();
        }
    }
    private void BuggyDecider()
    {
        int firstOpportunity= 3;
        int extraOpportunity= 4;
        // Random.Range with ints excludes the upper bound, so N is 0 to 2 and the loop makes 1 to
        // 3 attempts; the extra attempt below has a 1 in 4 chance, for at most 4.
        int N = Random.Range(0, firstOpportunity);
        for (int i = 0; i <= N; i++)
            SpawnBuggy();

        N = Random.Range(0, extraOpportunity);
        if (N == 1)
            SpawnBuggy();
    }
    private void SpawnBuggy()
    {
        currentSpawnPointIndex = Random.Range(0, 5);
        if (!spawnPointIndex.Contains(currentSpawnPointIndex)) {
            // A point is skipped while its lock is set, even if no vehicle was placed on it this
            // tick.
            if(!Data.enemySpawnPointLock[currentSpawnPointIndex]){
                spawnPointIndex.Add(currentSpawnPointIndex);
                // Picks among the first five buggy prefabs, so the list must hold at least five.
                int randomBuggy = Random.Range(0, 5);
                EnemyBuggy enemyBuggy = Instantiate(enemyBuggyPrefab[randomBuggy]);
                enemyBuggy.transform.position = spawnPointTransform[currentSpawnPointIndex].position;
                enemyBuggy.transform.SetParent(enemyCarParent);
                Data.totalEnemyGenerated++;
            }
        }
            
    }

    private void PowerTruckDecider()
    {
        // One guaranteed attempt, a second with a 1 in 4 chance and a third with a 1 in 10 chance;
        // the same scheme is used for long trucks and jeeps.
        SpawnPowerTruck(true,powerTruckNullIndex);
        int N = Random.Range(0, 4);
        if (N == 1)
            SpawnPowerTruck(true, powerTruckNullIndex);
        N = Random.Range(0, 10);
        if (N == 5)
            SpawnPowerTruck(true, powerTruckNullIndex);

    }
    private void SpawnPowerTruck(bool randomTruck,int index)
    {
        
        
        currentSpawnPointIndex = Random.Range(0, 5);

        if (!spawnPointIndex.Contains(currentSpawnPointIndex))
        {
            if ( !Data.enemySpawnPointLock[currentSpawnPointIndex])
            {
                spawnPointIndex.Add(currentSpawnPointIndex);
                if (randomTruck)
                    index = Random.Range(0, 4);
                EnemyPowerTruck enemyPowerTruck = Instantiate(enemyPowerTruckPrefab[index]);
                enemyPowerTruck.transform.position = spawnPointTransform[currentSpawnPointIndex].position;
                enemyPowerTruck.transform.SetParent(enemyCarParent);
                Data.totalEnemyGenerated++;
               
            }
        }
    }

    private void LongTruckDecider()
    {
        SpawnLongTruck();
        int N = Random.Range(0, 4);
        if (N == 1)
            SpawnLongTruck();
        N = Random.Range(0, 10);
        if (N == 5)
            SpawnLongTruck();
       
    }
    private void SpawnLongTruck()
    {
        currentSpawnPointIndex = Random.Range(0, 5);
        if (!spawnPointIndex.Contains(currentSpawnPointIndex))
        {
            if ( !Data.enemySpawnPointLock[currentSpawnPointIndex])
            {
                spawnPointIndex.Add(currentSpawnPointIndex);
                // Picks between the first two long truck prefabs; the truck is told its spawn
                // point index before being placed.
                int randonLongTruck = Random.Range(0, 2);
                EnemyLongTruck longTruck = Instantiate(enemyLongTruckPrefab[randonLongTruck]);
                longTruck.SetSpawnPointIndex(currentSpawnPointIndex);
                longTruck.transform.position = spawnPointTransform[currentSpawnPointIndex].position;
                longTruck.transform.SetParent(enemyCarParent);
                Data.totalEnemyGenerated++;
                
            }
        }
       

    }

    private void JeepDecider()
    {
        SpawnJeep();
        int N = Random.Range(0, 4);
        if (N == 1)
            SpawnJeep();
        N = Random.Range(0, 10);
        if (N == 5)
            SpawnJeep();
       
    }
    private void SpawnJeep()
    {
        currentSpawnPointIndex = Random.Range(0, 5);
        if (!spawnPointIndex.Contains(currentSpawnPointIndex))
        {
            if ( !Data.enemySpawnPointLock[currentSpawnPointIndex])
            {
                // A jeep locks its point in the shared list instead of adding it to the per-tick
                // list. The lock stays set across ticks, so every later spawn at this point is
                // skipped while it holds.
                Data.enemySpawnPointLock[currentSpawnPointIndex] = true;
                int randomJeep = Random.Range(0, 2);
                EnemyJeep enemyJeep = Instantiate(enemyJeepPrefab[randomJeep]);
                enemyJeep.SetSpawnPointIndex(currentSpawnPointIndex);
                enemyJeep.transform.position = spawnPointTransform[currentSpawnPointIndex].position;
                enemyJeep.transform.SetParent(enemyCarParent);
                Data.totalEnemyGenerated++;
                
            }
        }
        
    }

    private void MissileDecider()
    {
        // Pattern 0 is one chasing missile at a random spawner. Pattern 1 uses spawners 0 and 4,
        // pattern 2 uses 1 and 3, pattern 3 uses 0, 2 and 4, and pattern 4 uses every spawner
        // except 2.
        int pattern = Random.Range(0, 5);
        SpawnMissile(pattern);
    }
    private void SpawnMissile(int pattern)
    {
        if (pattern == 0)
        {
            // Missile spawns ignore both the per-tick list and the spawn-point locks.
            currentSpawnPointIndex = Random.Range(0, 5);
            EnemyMegaMissile tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[currentSpawnPointIndex].position;
            tempMissile.chaseMode = true;
            tempMissile.transform.SetParent(enemyCarParent);
        }
        else if (pattern == 1)
        {
            EnemyMegaMissile tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[0].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[4].position;
            tempMissile.transform.SetParent(enemyCarParent);
        }
        else if (pattern == 2)
        {
            EnemyMegaMissile tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[1].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[3].position;
            tempMissile.transform.SetParent(enemyCarParent);
        }
        else if (pattern == 3)
        {
            EnemyMegaMissile tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[0].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[2].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[4].position;
            tempMissile.transform.SetParent(enemyCarParent);
        }
        else if (pattern == 4)
        {
            EnemyMegaMissile tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[0].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[1].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[3].position;
            tempMissile.transform.SetParent(enemyCarParent);
            tempMissile = Instantiate(enemyMegaMissilePrefab);
            tempMissile.transform.position = megaMissileSpawnerTransform[4].position;
            tempMissile.transform.SetParent(enemyCarParent);
        }

    }
    void SpawnApc(int index,int enemyDroneNo,bool enemyMegaMissileStatus,int enemyBossHealth)
    {
        // index selects the APC prefab. It is placed at missile spawner 2 and given the boss
        // transforms and stats before being parented.
        EnemyApc tempApc = Instantiate(enemyApcPrefab[index]);
        tempApc.transform.position = megaMissileSpawnerTransform[2].position;
        tempApc.Set(enemyBossTransforms,enemyDroneNo, enemyMegaMissileStatus, enemyBossHealth);
        tempApc.transform.SetParent(enemyCarParent);
    }
    void SpawnTank(int index, int enemyDroneNo, bool enemyMegaMissileStatus, int enemyBossHealth)
    {
        // Same placement and setup as SpawnApc, using the tank prefab list.
        EnemyTank tempTank = Instantiate(enemyTankPrefab[index]);
        tempTank.transform.position = megaMissileSpawnerTransform[2].position;
        tempTank.Set(enemyBossTransforms, enemyDroneNo, enemyMegaMissileStatus, enemyBossHealth);
        tempTank.transform.SetParent(enemyCarParent);
    }
}
