/*
 * An enemy jeep drives downward. Once it passes a set height it bounces between two heights, while
 * its turret tracks the player position stored in Data and fires three-shot bursts. OnEnable
 * derives health and the health bar's per-damage step from shared values in Data. OnTriggerEnter2D
 * subtracts damage for each player projectile tag and slides the bar; at zero health it raises the
 * kill counter, requests a drop, frees the jeep's spawn slot and swaps in the wreck. The wreck
 * keeps moving down at its broken speed until the bottom road marker destroys it.
 * SetSpawnPointIndex picks which Data.enemySpawnPointLock entry gets freed; without a call the
 * index stays 0.
 */
using UnityEngine;

public class EnemyJeep : MonoBehaviour
{
    /// <summary>
    /// Multiplied in place by Data.carSideGunPower every time OnEnable runs, then used as the
    /// factor on Data.carFrontGunPower for missile hits.
    /// </summary>
    public int playerMissileHit;
    public int healthMultiplier;
    public float healthBarFactor;
    public float healthFinalLimit;
    /// <summary>
    /// Holds the bar's current local x, not only its start. Each hit lowers it by healthBarFactor
    /// per damage point, and the shown code never resets it.
    /// </summary>
    public float healthBarDefaultPos;
    public Transform healthBarTransform;
    public GameObject healthBar;

    /// <summary>
    /// Once the jeep's y first drops to or below midPointY, midMovement latches true and the bounce
    /// between lowerLimit and upperLimit begins. Nothing clears it.
    /// </summary>
    [Header("Movement")]
    public float midPointY;
    /// <summary>
    /// At or below lowerLimit the jeep is sent up at enemyCarFinalVelocity, and at or above
    /// upperLimit it is sent down. Between them it keeps its last velocity. With limits -2 and 3, a
    /// jeep at y -2.1 turns up and one at 3.05 turns down.
    /// </summary>
    public float lowerLimit;
    public float upperLimit;
    bool midMovement;

    [Header("Car")]
    public float enemyCarStartVelocity;
    public float enemyCarFinalVelocity;
    public float enemyCarBrokenVelocity;
    public Rigidbody2D enemyCarRb2d;
    public GameObject brokenCar;
    /// <summary>
    /// Set by the kill path. Afterwards Update only applies the broken velocity, so the turret
    /// stops. No second kill is counted, ramming is ignored, and OnDisable leaves the spawn slot
    /// alone.
    /// </summary>
    bool carDestroyed;
    int spawnPointLockIndex;

    [Header("Turret")]
    public Transform turretTransform;
    public Transform bulletSpawnerTransform;
    public float destroyBulletAfterSecond;
    public float bulletVelocity;
    public float fireRate;
    /// <summary>
    /// Time when the next burst is allowed. It starts at 0, so the first Update with Time.time
    /// above 0 fires at once.
    /// </summary>
    float fireTime;
    public EnemyBullet bulletPrefab;

    int health;

    void OnEnable()
    {
        health = Data.enemyHealth * healthMultiplier;
        // Bar offset per point of damage, so the bar reaches healthFinalLimit when health reaches
        // zero; from 0 to limit -1.5 with health 30 each point moves it -0.05. A zero health here
        // divides by zero.
        healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
        // Example: playerMissileHit 3 and side gun power 2 give 6, so a missile later deals front
        // gun power times 6.
        playerMissileHit *= Data.carSideGunPower;
    }

    void OnDisable()
    {
        // The spawn slot is freed whenever the jeep leaves play by any other path; the kill path
        // has freed it already, and another jeep may hold it by now.
        if (!carDestroyed)
        {
            Data.enemySpawnPointLock[spawnPointLockIndex] = false;
        }
    }

    void Start()
    {
        // Sets the entry speed once. Update changes velocity only after midMovement latches or
        // once the jeep is wrecked.
        enemyCarRb2d.velocity = -(transform.up * enemyCarStartVelocity);
    }

    void Update()
    {
        if (!carDestroyed)
        {
            if (transform.position.y <= midPointY && !midMovement)
            {
                midMovement = true;
            }
            if (midMovement)
            {
                if (transform.position.y <= lowerLimit)
                {
                    enemyCarRb2d.velocity = transform.up * enemyCarFinalVelocity;
                }
                if (transform.position.y >= upperLimit)
                {
                    enemyCarRb2d.velocity = -(transform.up * enemyCarFinalVelocity);
                }
            }

            Vector3 direction = Data.playerCarPositionUtiltiy - turretTransform.position;
            // Atan2 gives the angle from the +x axis. Subtracting 90 points the turret's local up
            // at the player, not its right: a player straight above gives 90 and so a z rotation
            // of 0, and one to the right gives -90.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(0.0f, 0.0f, angle - 90.0f);
            turretTransform.rotation = rotation;

            // One burst per fireRate seconds, made of three delayed Fire calls at 0.1, 0.2 and 0.3
            // s. A fireRate under 0.3 lets bursts overlap.
            if (Time.time > fireTime)
            {
                fireTime = Time.time + fireRate;
                Invoke("Fire", 0.1f);
                Invoke("Fire", 0.2f);
                Invoke("Fire", 0.3f);
            }
        }
        else
        {
            // A wreck gets this velocity every frame, so the bounce no longer applies.
            enemyCarRb2d.velocity = -(transform.up * enemyCarBrokenVelocity);
        }
    }

    void Fire()
    {
        EnemyBullet bullet = Instantiate(bulletPrefab, bulletSpawnerTransform.position, bulletSpawnerTransform.rotation);
        bullet.bulletRb2d.velocity = bulletSpawnerTransform.up * bulletVelocity;
        // Each bullet is scheduled for destruction destroyBulletAfterSecond seconds after it
        // spawns.
        Destroy(bullet.gameObject, destroyBulletAfterSecond);
    }

    public void SetSpawnPointIndex(int index)
    {
        spawnPointLockIndex = index;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only these four projectile tags deal damage. Each branch spawns an ember at the
        // projectile, subtracts the damage from health, and subtracts the same damage scaled by
        // healthBarFactor from the bar position.
        if (col.CompareTag("PlayerFrontBullet") || col.CompareTag("PlayerSideBullet") || col.CompareTag("PlayerCarMissile") || col.CompareTag("PlayerCarPowerMissile"))
        {
            if (col.CompareTag("PlayerFrontBullet"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBlueEmber(col.gameObject.transform, enemyCarStartVelocity);

                health -= Data.carFrontGunPower;
                // Example: factor 0.05 and front gun power 2 move the bar by -0.1.
                healthBarDefaultPos -= healthBarFactor * Data.carFrontGunPower;
            }
            else if (col.CompareTag("PlayerSideBullet"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBlueEmber(col.gameObject.transform, enemyCarStartVelocity);

                health -= Data.carSideGunPower;
                healthBarDefaultPos -= healthBarFactor * Data.carSideGunPower;
            }
            else if (col.CompareTag("PlayerCarMissile"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnYellowEmber(col.gameObject.transform, enemyCarStartVelocity);

                // Both missile tags deal the same damage: front gun power times the scaled
                // playerMissileHit, for example 2 × 6 = 12.
                health -= Data.carFrontGunPower * playerMissileHit;
                healthBarDefaultPos -= healthBarFactor * (Data.carFrontGunPower * playerMissileHit);
            }
            else if (col.CompareTag("PlayerCarPowerMissile"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnYellowEmber(col.gameObject.transform, enemyCarStartVelocity);

                health -= Data.carFrontGunPower * playerMissileHit;
                healthBarDefaultPos -= healthBarFactor * (Data.carFrontGunPower * playerMissileHit);
            }

            healthBarTransform.localPosition = new Vector3(healthBarDefaultPos, healthBarTransform.localPosition.y, healthBarTransform.localPosition.z);

            // The projectile is consumed on every hit, including hits on a wreck, which still
            // lower health and move the bar.
            Destroy(col.gameObject);

            // The carDestroyed check makes the kill count, blast, drop and slot release happen
            // once, even though a wreck keeps taking hits.
            if (health <= 0 && !carDestroyed)
            {
                Data.totalEnemyDestroyed++;

                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBigYellowBlast(transform, enemyCarStartVelocity);

                GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
                PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();
                tempPowerSpawner.isJeep = true;
                tempPowerSpawner.SpawnPower(transform);

                // The slot is freed here before carDestroyed is set, and that flag then stops
                // OnDisable from freeing it again.
                Data.enemySpawnPointLock[spawnPointLockIndex] = false;
                carDestroyed = true;
                healthBar.SetActive(false);
                brokenCar.SetActive(true);
            }
        }

        // Ramming the player or another enemy blows a live jeep up at once and still drops a
        // power-up, but the kill counter is not raised; a wreck drifts on.
        if (!carDestroyed && (col.CompareTag("PlayerCar") || col.CompareTag("EnemyBuggy") || col.CompareTag("EnemyJeep") || col.CompareTag("EnemyLongTruck") || col.CompareTag("EnemyPowerTruck") || col.CompareTag("EnemyAPC") || col.CompareTag("EnemyTank")))
        {
            GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
            tempParticleSpawner.SpawnBigYellowBlast(transform, enemyCarStartVelocity);

            GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();
            tempPowerSpawner.isJeep = true;
            tempPowerSpawner.SpawnPower(transform);

            // Destroying a live jeep leads to OnDisable, which frees its spawn slot because
            // carDestroyed is still false.
            Destroy(gameObject);
        }

        // Reaching the bottom marker removes the jeep, live or wrecked.
        if (col.CompareTag("RoadMarkerBottom"))
        {
            Destroy(gameObject);
        }
    }
}
