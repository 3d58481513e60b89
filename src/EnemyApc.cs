/*
 * Runs a boss vehicle that a spawner first configures through Set; after that, Update drives
 * several independent timers. These timers request mega missiles from CarGame when enabled, spawn
 * medical or drone power trucks and cash trucks, and start turret bursts. Movement between random
 * waypoints and turret aiming toward the player's stored position both pause while the Fire
 * coroutine holds firing true, so the boss stays still and keeps its aim through a burst. Hits
 * from tagged player projectiles lower health and slide the health bar by a fixed step per point.
 * At zero it spawns a blast and drop, reports the level win and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyApc : MonoBehaviour
{
    /// <summary>
    /// Each Rate/Time pair is a repeating timer: the Time field holds the next Time.time at which
    /// Update acts. It starts at 0, so each action runs as soon as Time.time exceeds zero and then
    /// every Rate seconds.
    /// </summary>
    public float megaMissileRate;
    float megaMissileTime;
    public float powerRate;
    float powerTime;
    public float cashRate;
    float cashTime;
    /// <summary>
    /// Set multiplies this by Data.carSideGunPower, so the inspector value acts as a multiple of
    /// side-gun damage. For example, 4 with side power 5 makes each missile hit worth 20.
    /// </summary>
    public int playerMissileHit;
    public float healthBarFactor; //per intensity
    public float healthFinalLimit;
    /// <summary>
    /// Tracks the bar's current local x rather than a fixed default: each hit lowers it, and the
    /// new value is written to healthBarTransform.
    /// </summary>
    public float healthBarDefaultPos;
    public Transform healthBarTransform;
    List<Transform> bossMovementPoints = new List<Transform>();
    public int firstMovementPointIndex;
    public int lowestMovementPoint;
    public int highestMovementPoints;
    public float speed;
    int currentMovementPointIndex;
    public int consecutiveNosOfFire;
    public float consecutiveFireRate;
    public float destroyBulletAfterSecond;
    public float bulletVelocity;
    public float fireRate;
    float fireTime;
    public EnemyBullet bulletPrefab;
    public Transform turret;
    public Transform bulletSpawnerTransform;
    bool firing;
    int health;
    bool rightDroneActive;
    bool leftDroneActive;
    public GameObject rightDrone;
    public GameObject leftDrone;
    public Transform rightDroneBulletSpawner;
    public Transform leftDroneBulletSpawner;
    public EnemyMissile missilePrefab;
    bool megaMissileActive;
    bool destroyed;
    public void Set(List<Transform> pointsTransform, int enemyDroneNo, bool megaMissileStatus, int enemyHealth)
    {
        // Set is where the boss gets its waypoints, and Update indexes that list, so Set has to
        // run before movement can work. The points are copied into this object's own list, so
        // later changes to the caller's list do not affect it.
        playerMissileHit = playerMissileHit * Data.carSideGunPower;
        bossMovementPoints.Clear();
        foreach(Transform point in pointsTransform)
        {
            bossMovementPoints.Add(point);
        }
        currentMovementPointIndex = firstMovementPointIndex;
        // A value of 1 turns on only the right drone and 2 turns on both; any other value
        // activates none. Active drones add a missile each at the end of every burst in Fire.
        if(enemyDroneNo == 1){
            rightDroneActive = true;
            rightDrone.SetActive(true);
        }else if(enemyDroneNo == 2){
            rightDroneActive = true;
            leftDroneActive = true;
            rightDrone. SetActive(true);
            leftDrone.SetActive(true);
        }
        megaMissileActive = megaMissileStatus;
        health = enemyHealth;
        // Bar shift per point of damage. Example: from 0 to a limit of -2 with health 200 gives 0.01
        // per point, so the bar reaches the limit exactly as health hits zero. Health 0 would
        // divide by zero.
        healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
    }
    void Update()
    {
        if(Time.time > megaMissileTime && megaMissileActive)
        {
            megaMissileTime = Time.time + megaMissileRate;
            GameObject gameControll = GameObject.FindWithTag("CarGame");
            CarGame carGame = gameControll.GetComponent<CarGame>();
            carGame.EnemyBossMegaMissileCall();
        }
        if(Time.time > powerTime)
        {
            powerTime = Time.time + powerRate;
            GameObject powerSpawner = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner powerScript = powerSpawner.GetComponent<PowerSpawner>();
            // The int overload excludes the upper bound, so this yields 0 or 1 with equal chance
            // and one of the two truck flags is always set.
            int powerSpawn = Random.Range(0,2);
            if(powerSpawn == 0)
            {
                powerScript.isMediTruck = true;
            }else if(powerSpawn == 1)
            {
                powerScript.isDroneTruck = true;
            }
            powerScript.SpawnPower(transform);
        }
        if(Time.time > cashTime)
        {
            cashTime = Time.time + cashRate;
            GameObject powerSpawner = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner  powerScript = powerSpawner.GetComponent<PowerSpawner>();
            powerScript.isCashTruck = true;
            powerScript.SpawnPower(transform);
        }

        if(!firing)
        {
            // MoveTowards never overshoots, so the boss lands exactly on the waypoint and the
            // comparison below can pass. Going through Vector2 sets z to zero on assignment.
            transform.position = Vector2.MoveTowards(transform.position,bossMovementPoints[currentMovementPointIndex].position,speed * Time.deltaTime);
            if(transform.position == bossMovementPoints[currentMovementPointIndex].position)
            {
                // The int overload excludes highestMovementPoints. For example, 0 and 4 pick among
                // indices 0 to 3, and the same index can be drawn again.
                currentMovementPointIndex = Random.Range(lowestMovementPoint,highestMovementPoints);
            }
        }

        if(!firing)
        {   
            Vector3 diff = Data.playerCarPositionUtiltiy - turret.position;
            // Atan2 measures from the +x axis, and subtracting 90 turns the turret's local up
            // toward the player. For example, a player straight below gives diff (0,-1): -90 minus
            // 90 is -180, so up points down.
            float rotation_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(0, 0, rotation_z - 90);
            turret.rotation = rotation;
        }

        if(Time.time > fireTime)
        {
            // firing is set on the same frame the burst starts, so movement and aiming freeze at
            // once; Fire clears it after its last launch.
            firing = true;
            fireTime = Time.time + fireRate;
            StartCoroutine("Fire");
        }
    }

    IEnumerator Fire()
    {
        // Each shot waits first, so 3 shots at 0.2 s leave at 0.2, 0.4 and 0.6 s after the burst
        // starts. A count of zero or less fires no bullets, and the drone missiles launch
        // immediately.
        int currentConsecutiveNosOfFire = consecutiveNosOfFire;
        while(currentConsecutiveNosOfFire > 0)
        {
            yield return new WaitForSeconds(consecutiveFireRate);
            currentConsecutiveNosOfFire = currentConsecutiveNosOfFire - 1;

            EnemyBullet bullet = Instantiate(bulletPrefab,bulletSpawnerTransform.position,bulletSpawnerTransform.rotation);
            bullet.bulletRb2d.velocity = bulletSpawnerTransform.up * bulletVelocity;
            // The delayed Destroy removes a bullet after its lifetime even if it hits nothing.
            Destroy(bullet.gameObject, destroyBulletAfterSecond);
        }
        // Drone missiles go out once per burst, after the last bullet, with the same speed and
        // lifetime as the bullets.
        if(rightDroneActive)
        {
            EnemyMissile missile = Instantiate(missilePrefab,rightDroneBulletSpawner.position,rightDroneBulletSpawner.rotation);
            missile.missileRb2d.velocity = rightDroneBulletSpawner.up * bulletVelocity;
            Destroy(missile.gameObject, destroyBulletAfterSecond);
        }
        if(leftDroneActive)
        {
            EnemyMissile missile = Instantiate(missilePrefab,leftDroneBulletSpawner.position,leftDroneBulletSpawner.rotation);
            missile.missileRb2d.velocity = leftDroneBulletSpawner.up * bulletVelocity;
            Destroy(missile.gameObject, destroyBulletAfterSecond);
        }
        firing = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
       // Only these four tags count as hits; any other trigger is ignored. Both missile tags deal
       // the same playerMissileHit damage.
       if(col.CompareTag("PlayerFrontBullet") || col.CompareTag("PlayerSideBullet") || col.CompareTag("PlayerCarMissile") || col.CompareTag("PlayerCarPowerMissile"))
        {
            if(col.CompareTag("PlayerFrontBullet"))
            {
                 GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnBlueEmber(col.gameObject.transform, 0f);

                health = health - Data.carFrontGunPower;
                // The bar moves by factor times damage: with factor 0.01 and front gun power 5,
                // health drops 5 and the bar moves 0.05.
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * Data.carFrontGunPower);
            }else if(col.CompareTag("PlayerSideBullet"))
            {
                 GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnBlueEmber(col.gameObject.transform, 0f);

                health = health - Data.carSideGunPower;
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * Data.carSideGunPower);
            }else if(col.CompareTag("PlayerCarMissile"))
            {
                 GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnYellowEmber(col.gameObject.transform, 0f);

                health = health - playerMissileHit;
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * playerMissileHit);
            }else if(col.CompareTag("PlayerCarPowerMissile"))
            {
                 GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnYellowEmber(col.gameObject.transform, 0f);

                health = health - playerMissileHit;
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * playerMissileHit);
            }
            
            // Overkill would push the bar past its limit, so health and the bar are pinned to zero
            // and healthFinalLimit.
            if(health <= 0)
            {
                health = 0;
                healthBarDefaultPos = healthFinalLimit;
            }
            healthBarTransform.localPosition = new Vector3(healthBarDefaultPos,healthBarTransform.localPosition.y,healthBarTransform.localPosition.z);

            Destroy(col.gameObject);
            // Destroy(gameObject) only takes effect at the end of the frame, so several
            // projectiles entering in one step could all reach this branch. The destroyed flag
            // keeps the blast, drop and LevelWin to a single run.
            if(health <= 0 && !destroyed)
            {
                destroyed = true;
                GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnBigYellowBlast(transform,0f);

                GameObject powerSpawner = GameObject.FindWithTag("PowerSpawner");
                PowerSpawner powerScript = powerSpawner.GetComponent<PowerSpawner>();
                powerScript.isApc = true;
                powerScript.SpawnPower(transform);

                GameObject gameControll = GameObject.FindWithTag("CarGame");
                CarGame carGame = gameControll.GetComponent<CarGame>();
                carGame.LevelWin();

                Destroy(gameObject);
            }

        }
    }
}
