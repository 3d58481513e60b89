/*
 * Runs one level of the car game. Play clears the per-run counters in Data, spawns the player car,
 * configures road miles and the enemy spawner from the LevelSettings entry at
 * Data.totalLevelIndex, and then shows this object. Other components then call back in: NewMile
 * schedules special enemies by mile divisibility, LevelThresholdAchived forwards a threshold index
 * to the three road movers, and LevelMilesCompleted stops normal spawning and brings in a boss. A
 * win or a loss ends through a chain of Invoke calls whose last step hands control to
 * frameworkManager and destroys the player car. Time.timeScale is global state: a loss slows it,
 * and both chains set it back to 1.
 */
using DG.Tweening;
using UnityEngine;
using System;

public class CarGame : MonoBehaviour
{
    public FrameworkManager frameworkManager;
    public GameScreen gameScreen;
    public EnemyCarSpawner enemyCarSpawner;
    public RoadMove roadMove;
    public RoadMove roadRightMove;
    public RoadMove roadLeftMove;
    public RoadMiles roadMiles;

    public DialogueScript playerDialogue;
    public DialogueScript enemyDialogue;

    public GameObject holdToPlay;

    public GameSpawnPoint gameSpawnPoint;
    public ParticleSpawner particleSpawner;

    public PlayerCar playerCarPrefab;

    public Vector3 playerSpawnPosition;

    public float levelWinDelay;
    public float destroyPlayerCarOnWinDuration;
    public float destroyCarsOnLoseDuration;

    public Transform enemyParentTransform;

    /// <summary>
    /// Mile divisors read by NewMile. Each must be nonzero, because NewMile takes mileNo modulo
    /// each one and a zero throws DivideByZeroException. Example: with powerTruckThreshold 5 and
    /// jeepThreshold 10, mile 10 triggers both spawns.
    /// </summary>
    public int powerTruckThreshold;
    public int longTruckThreshold;
    public int jeepThreshold;
    public int megaMissileThreshold;

    /// <summary>
    /// Time scale applied while the lose sequence plays.
    /// </summary>
    public float timeSlowDownValue;

    public float enemySpawnerDurationOnGameStart;

    /// <summary>
    /// Indexed directly by Data.totalLevelIndex, so it needs an entry for every level index that
    /// can be reached, or the lookups throw IndexOutOfRangeException.
    /// </summary>
    public LevelSettings[] levelArray;

    private PlayerCar playerCar;

    /// <summary>
    /// Kept so that Destroy removes the whole GameObject and not only the PlayerCar component.
    /// </summary>
    private GameObject playerCarObj;

    private void ResetTimeSpeed()
    {
        Time.timeScale = 1f;
        // Scaling fixedDeltaTime with timeScale keeps physics at 50 steps per real second. For
        // example, at timeScale 0.5 each step is 0.01 game seconds, which is 0.02 real seconds.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    private void SlowDownTimeSpeed()
    {
        Time.timeScale = timeSlowDownValue;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    public void Play()
    {
        // Analytics level numbers are reported as the zero-based index plus one.
        UnityEngine.Analytics.AnalyticsEvent.LevelStart(Data.totalLevelIndex + 1);
        Data.playerCashEarnedInGameUtility = 0;
        Data.totalEnemyGenerated = 0;
        Data.totalEnemyDestroyed = 0;
        SpawnPlayerCar();
        gameScreen.Set();

        SetGameLevel();

        particleSpawner.PlasmaBlast();

        Show();
    }

    private void SpawnPlayerCar()
    {
        // The int overload of Random.Range excludes the maximum, so random is 1 to 5 and exactly
        // one branch runs.
        int random = UnityEngine.Random.Range(1, 6);

        if (random == 1)
        {
            playerDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.PLAYER_CAR_DIALOGUE_1));
        }
        else if (random == 2)
        {
            playerDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.PLAYER_CAR_DIALOGUE_2));
        }
        else if (random == 3)
        {
            playerDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.PLAYER_CAR_DIALOGUE_3));
        }
        else if(random == 4)
        {
            playerDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.PLAYER_CAR_DIALOGUE_4));
        }
        else if (random == 5)
        {
            playerDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.PLAYER_CAR_DIALOGUE_5));
        }

        // Each call creates a new car and overwrites both references, including the call from
        // ReviveGame.
        playerCar = Instantiate(playerCarPrefab, playerSpawnPosition, Quaternion.identity);

        playerCarObj = playerCar.gameObject;

        playerCar.Set();
    }

    private void SetGameLevel()
    {
        // Throws if Data.totalLevelIndex is outside levelArray.
        int totalMiles = levelArray[Data.totalLevelIndex].miles;
        roadMiles.Set(totalMiles);

        Data.enemyHealth = levelArray[Data.totalLevelIndex].enemyHealth;

        enemyCarSpawner.Set(enemySpawnerDurationOnGameStart);
    }

    #region BossMegaMissileCall
    public void EnemyBossMegaMissileCall()
    {
        enemyCarSpawner.EnemyBossMegaMissileCall();
    }
    #endregion

    public void NewMile(int mileNo)
    {
        // Mile 0 is skipped because 0 % n is 0 for every n, which would trigger all four special
        // spawns at once.
        if (mileNo > 0)
        {
            if (mileNo % powerTruckThreshold == 0)
            {
                enemyCarSpawner.SetPowerTruck();
            }

            if (mileNo % longTruckThreshold == 0)
            {
                enemyCarSpawner.SetLongTruck();
            }

            if (mileNo % jeepThreshold == 0)
            {
                enemyCarSpawner.SetJeep();
            }

            if (mileNo % megaMissileThreshold == 0)
            {
                enemyCarSpawner.SetMegaMisile();
            }
        }
    }

    #region LevelThresholdAchived

    /// <summary>
    /// Stores the index globally in Data.currentThresholdNo, then passes the same index to the
    /// centre, right and left road movers.
    /// </summary>
    public void LevelThresholdAchived(int index)
    {
        Data.currentThresholdNo = index;

        roadMove.Set(index);

        roadRightMove.Set(index);

        roadLeftMove.Set(index);
    }
    #endregion

    public void LevelMilesCompleted()
    {
        enemyCarSpawner.Stop();
        // An enemyBoss value of 1 spawns an APC and 2 spawns a tank. Any other value spawns no
        // boss, but the enemy dialogue still runs.
        if (levelArray[Data.totalLevelIndex].enemyBoss == 1)
        {
            // Passes the boss index, drone, mega-missile flag and health from the level entry, in
            // that order.
            enemyCarSpawner.SetApc(levelArray[Data.totalLevelIndex].enemyBossIndex, levelArray[Data.totalLevelIndex].enemyBossDrone, levelArray[Data.totalLevelIndex].enemyBossMegaMissile, levelArray[Data.totalLevelIndex].enemyBossHealth);
        }
        else if (levelArray[Data.totalLevelIndex].enemyBoss == 2)
        {
            enemyCarSpawner.SetTank(levelArray[Data.totalLevelIndex].enemyBossIndex, levelArray[Data.totalLevelIndex].enemyBossDrone, levelArray[Data.totalLevelIndex].enemyBossMegaMissile, levelArray[Data.totalLevelIndex].enemyBossHealth);
        }

        EnemyRandomDialogue();
    }
    #region EnemyDialgoueCall
    private void EnemyRandomDialogue()
    {
        int random = UnityEngine.Random.Range(1, 6);

        if (random == 1)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_CAR_DIALOGUE_1));
        }
        else if (random == 2)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_CAR_DIALOGUE_2));
        }
        else if (random == 3)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_CAR_DIALOGUE_3));
        }
        else if (random == 4)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_CAR_DIALOGUE_4));
        }
        else if (random == 5)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_CAR_DIALOGUE_5));
        }
    }
    #endregion

    public void LevelWin()
    {
        UnityEngine.Analytics.AnalyticsEvent.LevelComplete(Data.totalLevelIndex + 1);
        gameScreen.Deactivate();
        // The last level, index totalNoOfLevels - 1, gets the fixed final dialogue instead of a
        // random one.
        if (Data.totalLevelIndex == Data.totalNoOfLevels - 1)
        {
            enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_FINAL));
        }
        else
        {
            int random = UnityEngine.Random.Range(1, 6);

            if (random == 1)
            {
                enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_1));
            }
            else if (random == 2)
            {
                enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_2));
            }
            else if (random == 3)
            {
                enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_3));
            }
            else if (random == 4)
            {
                enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_4));
            }
            else if (random == 5)
            {
                enemyDialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.ENEMY_DESTROY_DIALOGUE_5));
            }
        }

        playerCar.InstantLevelWin();

        frameworkManager.InstantLevelWin();

        particleSpawner.SpawnBigBlueBlast(gameSpawnPoint.mainMenuParticlePoint, 0f);
        particleSpawner.SpawnBlueSmokeBrust(gameSpawnPoint.rightPoint1, 0f);
        particleSpawner.SpawnBlueSmokeBrust(gameSpawnPoint.leftPoint1, 0f);

        // Invoke finds the method by its name string, so renaming PlayerCarMove breaks the win
        // sequence without a compile error. The delay is counted in scaled time.
        Invoke("PlayerCarMove", levelWinDelay);
    }

    public void PlayerCarMove()
    {
        // Restores normal speed before the car's win movement and before the next Invoke delay is
        // measured.
        ResetTimeSpeed();
        playerCar.LevelWin();
        Invoke("DestroyCarsOnWin", destroyPlayerCarOnWinDuration);
    }

    public void DestroyCarsOnWin()
    {
        frameworkManager.LevelWin();
        Destroy(playerCarObj);
    }

    public void LevelLose()
    {
        UnityEngine.Analytics.AnalyticsEvent.LevelFail(Data.totalLevelIndex + 1);
        gameScreen.Deactivate();
        // Invoke counts scaled time, so destroyCarsOnLoseDuration lasts longer in real time. For
        // example, a duration of 2 at timeScale 0.5 takes about 4 real seconds.
        SlowDownTimeSpeed();
        playerCar.LevelLose();
        // Spawner and miles are paused rather than stopped, which lets ReviveGame resume them.
        enemyCarSpawner.Pause();
        roadMiles.pauseMiles();
        Invoke("DestroyCarsOnLose", destroyCarsOnLoseDuration);
    }

    public void DestroyCarsOnLose()
    {
        // Time must be reset here, or the slow motion would carry into whatever frameworkManager
        // shows next.
        ResetTimeSpeed();
        frameworkManager.LevelLose();
        Destroy(playerCarObj);
    }

    public void UpdateHealth()
    {
        gameScreen.UpdateHealth();
    }

    public void UpdateCash()
    {
        gameScreen.UpdateCash();
    }

    public void PlayerCarDamage()
    {
        gameScreen.PlayerCarDamage();
    }

    public void PlayerCarBulletDamage()
    {
        gameScreen.PlayerCarBulletDamage();
    }
   #region ReviveGame
    /// <summary>
    /// Undoes the pauses from LevelLose with a fresh car. Data counters and level settings are not
    /// reset, so the run continues from where it stopped.
    /// </summary>
    public void ReviveGame()
    {
        SpawnPlayerCar();
        gameScreen.Set();
        enemyCarSpawner.Resume();
        roadMiles.ResumeMiles();

        particleSpawner.PlasmaBlast();
        particleSpawner.SpawnBigYellowBlast(gameSpawnPoint.mainMenuParticlePoint, 0f);
        particleSpawner.SpawnBlueSmokeBrust(gameSpawnPoint.rightPoint1, 0f);
        particleSpawner.SpawnBlueSmokeBrust(gameSpawnPoint.leftPoint1, 0f);
    }
    #endregion
    public void DestroyInGameCars()
    {
        // Destroy is deferred to the end of the frame, so removing children while enumerating the
        // transform does not disturb the loop.
        foreach(Transform childTransform in enemyParentTransform)
        {
            Destroy(childTransform.gameObject);
        }
    }

    public void DestroyInGameCarWithExplosion()
    {
        // Removes enemies exactly as DestroyInGameCars does.
        foreach (Transform childTransform in enemyParentTransform)
        {
            Destroy(childTransform.gameObject);
        }

    }

    /// <summary>
    /// Only deactivates this object. It does not reset time scale or remove cars.
    /// </summary>
    public void QuitGame()
    {
        Hide();
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Marked Serializable so that levelArray entries can be edited in the Unity Inspector.
    /// </summary>
    [Serializable]
    public class LevelSettings
    {
        public int miles;
        public int enemyHealth;
        public int enemyBoss;
        public int enemyBossIndex;
        public int enemyBossDrone;
        public bool enemyBossMegaMissile;
        public int enemyBossHealth;
    }
}
