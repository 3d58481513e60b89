/*
 * Runs the player's car: an entry animation that hands over control, pointer-driven steering with
 * slow motion while released, pickups, damage, and the win and lose exits. It shares state through
 * the static Data store, writing its position every frame and its health after each unshielded
 * collision, and reading chapter and power values from it. CarGame and ParticleSpawner are looked
 * up by tag at each use, so those tagged objects must exist. Set sizes health from Data; until Set
 * runs, health keeps its Inspector value.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerCar : MonoBehaviour
{
    /// <summary>
    /// Chapter 0 hides the vinyle object; chapters 1 to 4 show it at vinyleScale1 to vinyleScale4.
    /// </summary>
    [Header("Vinyle")]
    public GameObject vinyleObj;
    public Transform vinyleTransform;
    public float vinyleScale1;
    public float vinyleScale2;
    public float vinyleScale3;
    public float vinyleScale4;

    /// <summary>
    /// Each drone slot stays busy from pickup until its Invoke frees it droneDeactivateTimer
    /// seconds later.
    /// </summary>
    [Header("Drone")]
    public float droneDeactivateTimer;
    public DroneMovement rightDrone;
    public DroneMovement leftDrone;
    private bool rightDroneActive;
    private bool leftDroneActive;

    [Header("Player Car Start Animation")]
    public float playerCarInitialPositionSpeed;
    public Vector3 playerCarInitialPosition;
    public float playerCarRestPositionSpeed;
    public Vector3 playerCarRestPosition;

    [Header("Player Car Win Animation")]
    public float playerCarWinPositionSpeed;
    public Vector3 playerCarWinPosition;

    [Header("Player Car Lose Animation")]
    public float playerCarLosePositionSpeed;
    public Vector3 playerCarLosePosition;

    [Header("Player Car Float Animation")]
    public float playerCarFloatPositonSpeed;
    public Vector3 playerCarCombatPosition;

    /// <summary>
    /// The hit values are the health lost per collision before the chapter bonus; leftLimit and
    /// rightLimit bound the car's world x while steering.
    /// </summary>
    [Header("Player Car Properties")]
    public float combatPositionMoveSpeed;
    public float initialPositionMoveSpeed;
    public float restPositionMoveSpeed;
    public float winPositionMoveSpeed;
    public float losePositionMoveSpeed;
    public bool playerCarShield;
    public bool playerCarDragMotion;
    public int health;
    public int healthMultiplier;
    public int singleCashAdd;
    public int doubleCashAdd;
    public int enemyBulletHit;
    public int enemyBuggyHit;
    public int enemyPowerTruckHit;
    public int enemyLongTruckHit;
    public int enemyJeepHit;
    public int enemyMissileHit;
    public float timeSlowDownValue;
    public float leftLimit;
    public float rightLimit;
    public GameObject loseParticle;
    private bool destroyed;

    void OnEnable()
    {
        InitialCarAnimation();
    }

    public void Set()
    {
        // Any chapter above 4 leaves the vinyle as an earlier level set it.
        if (Data.chapterIndex == 0)
        {
            vinyleObj.SetActive(false);
        }
        else if (Data.chapterIndex == 1)
        {
            vinyleObj.SetActive(true);
            vinyleTransform.localScale = new Vector3(vinyleScale1, vinyleScale1, vinyleScale1);
        }
        else if (Data.chapterIndex == 2)
        {
            vinyleObj.SetActive(true);
            vinyleTransform.localScale = new Vector3(vinyleScale2, vinyleScale2, vinyleScale2);
        }
        else if (Data.chapterIndex == 3)
        {
            vinyleObj.SetActive(true);
            vinyleTransform.localScale = new Vector3(vinyleScale3, vinyleScale3, vinyleScale3);
        }
        else if (Data.chapterIndex == 4)
        {
            vinyleObj.SetActive(true);
            vinyleTransform.localScale = new Vector3(vinyleScale4, vinyleScale4, vinyleScale4);
        }
        // Both Data fields start at full health; for example, carHealthPower 10 and
        // healthMultiplier 5 give 50. The star score and the health pickup cap read this total.
        health = Data.carHealthPower * healthMultiplier;
        Data.playerCarHealthUtility = health;
        Data.playerCarTotalHealthUtitility = health;
        // OnEnable also plays this animation, so the entry runs again whenever Set is called.
        InitialCarAnimation();
    }

    void InitialCarAnimation()
    {
        Sequence sequence = DOTween.Sequence();
        // OnComplete attaches to the whole sequence, so control is handed over only after the car
        // reaches both the initial and the rest position.
        sequence
            .Append(transform.DOMove(playerCarInitialPosition, playerCarInitialPositionSpeed))
            .Append(transform.DOMove(playerCarRestPosition, playerCarRestPositionSpeed)).OnComplete(InitialCarAnimationComplete);
    }
    void InitialCarAnimationComplete()
    {
        // Control starts here: collisions now cost health, steering follows the pointer, and the
        // guns may fire.
        playerCarShield = false;
        playerCarDragMotion = true;
        Data.playerCarFireEnabled = true;
    }

    public void InstantLevelWin()
    {
        // Only the shield is raised, so the car takes no damage; steering and firing are left on.
        playerCarShield = true;
    }

    public void LevelWin()
    {
        GameObject carGame = GameObject.FindWithTag("CarGame");
        CarGame carGameScript = carGame.GetComponent<CarGame>();
        carGameScript.holdToPlay.SetActive(false);
        playerCarShield = true;
        playerCarDragMotion = false;
        Data.playerCarFireEnabled = false;
        Sequence sequence = DOTween.Sequence();
        // On an empty sequence this inserts a one-second wait before the climb to the win y.
        sequence.PrependInterval(1.0f);
        sequence.Append(transform.DOMoveY(playerCarWinPosition.y, playerCarWinPositionSpeed).SetEase(Ease.InExpo));
    }

    public void LevelLose()
    {
        GameObject carGame = GameObject.FindWithTag("CarGame");
        CarGame carGameScript = carGame.GetComponent<CarGame>();
        carGameScript.holdToPlay.SetActive(false);
        playerCarShield = true;
        playerCarDragMotion = false;
        Data.playerCarFireEnabled = false;
        // Unlike the win exit, this move starts at once with the default easing.
        transform.DOMoveY(playerCarLosePosition.y, playerCarLosePositionSpeed);
    }

    void ResetTimeSpeed()
    {
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    void SlowDownTime()
    {
        Time.timeScale = timeSlowDownValue;
        // Scaling fixedDeltaTime with timeScale keeps physics at 50 steps per real second; at a
        // timeScale of 0.25, for example, it becomes 0.005 scaled seconds.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    void Update()
    {
        // The position is published every frame, even while steering is off, for other code that
        // tracks the car.
        Data.playerCarPositionUtiltiy = transform.position;
        if (playerCarDragMotion)
        {
            // Holding plays at normal speed and steers; releasing shows the hold prompt, slows
            // time and lets the car sink back.
            if (Input.GetMouseButton(0) || Input.touchCount > 0)
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                if (carGameScript.holdToPlay.activeSelf){
                    carGameScript.holdToPlay.SetActive(false);
                }

                ResetTimeSpeed();
                OnMyMouseDrag();
            }
            else
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                if (!carGameScript.holdToPlay.activeSelf){
                    carGameScript.holdToPlay.SetActive(true);
                }

                SlowDownTime();
                // Only a car above its rest y sinks, moving at most restPositionMoveSpeed units
                // per frame, not per second.
                if(transform.position.y > playerCarRestPosition.y)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, playerCarRestPosition.y, transform.position.z), restPositionMoveSpeed);
                }
            }
        }
    }

    void OnMyMouseDrag()
    {
        // The pointer's screen x is paired with the car's world y and z, and only the x of the
        // converted point is used.
        Vector3 screenMousePos = new Vector3(Input.mousePosition.x, transform.position.y, transform.position.z);
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(screenMousePos);
        // Clamps x: with leftLimit -2, a pointer that maps to -3 puts the car at -2.
        if(mousePos.x < leftLimit)
        {
            mousePos.x = leftLimit;
        }
        else if(mousePos.x > rightLimit)
        {
            mousePos.x = rightLimit;
        }
        // Below the combat y, the car climbs toward it by combatPositionMoveSpeed per frame while
        // x follows the pointer; at or above that y, only x changes.
        if (transform.position.y < playerCarCombatPosition.y)
        {
            Vector3 yPos = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, playerCarCombatPosition.y, transform.position.z), combatPositionMoveSpeed);
            transform.position = new Vector3(mousePos.x, yPos.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(mousePos.x, transform.position.y, transform.position.z);
        }
    }

    /// <summary>
    /// Invoke calls this by its name string from OnTriggerEnter2D, so renaming it stops the drone
    /// from ever timing out.
    /// </summary>
    void DeactivateRightDrone()
    {
        rightDroneActive = false;
        rightDrone.RightDroneTimeUp();
    }

    void DeactivateLeftDrone()
    {
        leftDroneActive = false;
        leftDrone.LeftDroneTimeUp();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Pickups are handled whether or not the shield is up.
        if(col.CompareTag("SingleCash"))
        {
            Destroy(col.gameObject);
            Data.playerCashEarnedInGameUtility += singleCashAdd;
            GameObject carGame = GameObject.FindWithTag("CarGame");
            CarGame carGameScript = carGame.GetComponent<CarGame>();
            carGameScript.UpdateCash();
        }
        else if(col.CompareTag("CashPower"))
        {
            // Destroy takes effect at the end of the frame, so the collider's transform is still
            // valid for the particle burst below.
            Destroy(col.gameObject);
            GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner particleSpawnerScript = particleSpawner.GetComponent<ParticleSpawner>();
            particleSpawnerScript.SpawnBlueSmokeBrust(col.gameObject.transform, 0.0f);
            Data.playerCashEarnedInGameUtility += doubleCashAdd;
            GameObject carGame = GameObject.FindWithTag("CarGame");
            CarGame carGameScript = carGame.GetComponent<CarGame>();
            carGameScript.UpdateCash();
        }
        else if(col.CompareTag("DronePower"))
        {
            Destroy(col.gameObject);
            GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner particleSpawnerScript = particleSpawner.GetComponent<ParticleSpawner>();
            particleSpawnerScript.SpawnYellowSmokeBrust(col.gameObject.transform, 0.0f);
            // The right slot fills first, then the left; when both are busy, the pickup is used up
            // with no effect.
            if(!rightDroneActive)
            {
                rightDroneActive = true;
                rightDrone.Set(droneDeactivateTimer);
                Invoke("DeactivateRightDrone", droneDeactivateTimer);
            }
            else if (!leftDroneActive)
            {
                leftDroneActive = true;
                leftDrone.Set(droneDeactivateTimer);
                Invoke("DeactivateLeftDrone", droneDeactivateTimer);
            }
        }
        else if (col.CompareTag("HealthPower"))
        {
            Destroy(col.gameObject);
            GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner particleSpawnerScript = particleSpawner.GetComponent<ParticleSpawner>();
            particleSpawnerScript.SpawnGreenSmokeBrust(col.gameObject.transform, 0.0f);
            // Heals three times carHealthPower, capped at the starting total: with power 10 and a
            // total of 50, health 40 becomes 50, not 70. The Data copy and the display are
            // refreshed below only while the shield is down.
            health += Data.carHealthPower * 3;
            if(health > Data.playerCarTotalHealthUtitility)
            {
                health = (int)Data.playerCarTotalHealthUtitility;
            }
        }
        else if(col.CompareTag("SuperDronePower"))
        {
            Destroy(col.gameObject);
            GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner particleSpawnerScript = particleSpawner.GetComponent<ParticleSpawner>();
            particleSpawnerScript.SpawnRedSmokeBrust(col.gameObject.transform, 0.0f);
            // FindWithTag finds only active objects, so the tagged drone must be active for Show
            // to be reached.
            GameObject playerCarPowerDrone = GameObject.FindWithTag("PlayerCarPowerDrone");
            PowerDrone playerCarPowerDroneScript = playerCarPowerDrone.GetComponent<PowerDrone>();
            playerCarPowerDroneScript.Show();
        }

        // With the shield down, each enemy tag costs its hit value plus chapterIndex, so
        // enemyBuggyHit 5 in chapter 2 removes 7. A mega missile empties health, and an enemy
        // bullet calls PlayerCarBulletDamage instead of PlayerCarDamage.
        if(!playerCarShield)
        {
            if (col.CompareTag("EnemyBuggy"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health -= enemyBuggyHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyPowerTruck"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health -= enemyPowerTruckHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyLongTruck"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health -= enemyLongTruckHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyJeep"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health -= enemyJeepHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyBullet"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarBulletDamage();
                health -= enemyBulletHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyMissile"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health -= enemyMissileHit + Data.chapterIndex;
            }
            else if (col.CompareTag("EnemyMegaMissile"))
            {
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.PlayerCarDamage();
                health = 0;
            }
            // This runs for every trigger while unshielded, pickups and untagged colliders
            // included, and health may drop below zero.
            Data.playerCarHealthUtility = health;
            GameObject carGameObj = GameObject.FindWithTag("CarGame");
            CarGame carGameObjScript = carGameObj.GetComponent<CarGame>();
            carGameObjScript.UpdateHealth();

            // destroyed makes LevelLose fire only once even if more hits arrive; nothing in this
            // class clears it.
            if (health <= 0 && !destroyed)
            {
                loseParticle.SetActive(true);
                destroyed = true;
                GameObject carGame = GameObject.FindWithTag("CarGame");
                CarGame carGameScript = carGame.GetComponent<CarGame>();
                carGameScript.LevelLose();
            }
        }
    }
}
