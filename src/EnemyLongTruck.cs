/*
 * A long enemy truck keeps the downward speed set in Start for its whole life. Its turret aims at
 * the player's stored position and fires one shot per fireRate seconds, until the truck passes
 * below the player's y or is killed. Hits from the four player projectile tags lower health and
 * slide the health bar. At zero health the truck counts as destroyed, requests a drop with
 * isLongTruck set, shows its wreck and stops firing, but stays in play. Ramming destroys a live
 * truck with a drop, the bottom road marker removes it, and OnDisable frees its spawn slot.
 */
using UnityEngine;

public class EnemyLongTruck : MonoBehaviour
{
    /// <summary>
    /// Scaled in place by Data.carSideGunPower in each OnEnable and used as the missile damage
    /// factor.
    /// </summary>
    public int playerMissileHit;
    public int healthMultiplier;
    public float healthBarFactor;
    public float healthFinalLimit;
    /// <summary>
    /// Holds the bar's current local x. Hits lower it, and the shown code never resets it.
    /// </summary>
    public float healthBarDefaultPos;
    public Transform healthBarTransform;
    public GameObject healthBar;

    public float enemyCarStartVelocity;
    public Rigidbody2D enemyCarRb2d;
    public GameObject brokenCar;
    /// <summary>
    /// Set at the kill. It stops a second kill count and the ramming branch, while the wreck keeps
    /// the start velocity.
    /// </summary>
    bool isBroken;
    int spawnPointLockIndex;

    public Transform turretTransform;
    public Transform bulletSpawnerTransform;
    public float destroyBulletAfterSecond;
    public float bulletVelocity;
    public float fireRate;
    float fireTime;
    public EnemyBullet bulletPrefab;

    int health;
    /// <summary>
    /// Starts true. Once it is cleared, by passing the player or by the kill, nothing shown sets it
    /// back.
    /// </summary>
    bool isFireEnabled = true;

    void OnEnable()
    {
        health = Data.enemyHealth * healthMultiplier;
        // Example: a bar going from 1 to a limit of -1 with health 40 moves 0.05 per damage point.
        // Health 0 here divides by zero.
        healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
        playerMissileHit *= Data.carSideGunPower;
    }

    void OnDisable()
    {
        // This runs unconditionally. The kill path does not free the slot, so it is freed only
        // when the truck is disabled or destroyed.
        Data.enemySpawnPointLock[spawnPointLockIndex] = false;
    }

    void Start()
    {
        enemyCarRb2d.velocity = -(transform.up * enemyCarStartVelocity);
    }

    void Update()
    {
        // Firing stops for good once the truck's y is below the player's, so the truck never
        // shoots after passing the player.
        if (transform.position.y < Data.playerCarPositionUtiltiy.y)
        {
            isFireEnabled = false;
        }

        if (isFireEnabled)
        {
            Vector3 direction = Data.playerCarPositionUtiltiy - turretTransform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            Quaternion rotation = new Quaternion();
            rotation.eulerAngles = new Vector3(0.0f, 0.0f, angle - 90.0f);
            // The -90 turns the turret's local up toward the player. A player to the right (angle
            // 0) gives a z rotation of -90.
            turretTransform.rotation = rotation;

            // One shot per fireRate seconds. fireTime starts at 0, so the first enabled frame with
            // Time.time above 0 fires at once.
            if (Time.time > fireTime)
            {
                fireTime = Time.time + fireRate;
                Fire();
            }
        }
    }

    void Fire()
    {
        EnemyBullet bullet = Instantiate(bulletPrefab, bulletSpawnerTransform.position, bulletSpawnerTransform.rotation);
        bullet.bulletRb2d.velocity = bulletSpawnerTransform.up * bulletVelocity;
        Destroy(bullet.gameObject, destroyBulletAfterSecond);
    }

    public void SetSpawnPointIndex(int index)
    {
        spawnPointLockIndex = index;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerFrontBullet") || col.CompareTag("PlayerSideBullet") || col.CompareTag("PlayerCarMissile") || col.CompareTag("PlayerCarPowerMissile"))
        {
            if (col.CompareTag("PlayerFrontBullet"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBlueEmber(col.gameObject.transform, enemyCarStartVelocity);

                health -= Data.carFrontGunPower;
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

                // Missile damage is front gun power times the scaled playerMissileHit. With both
                // gun powers 2 and a base of 3, that is 2 × 6 = 12.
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

            // Every hit consumes the projectile, including hits on the wreck, which keep lowering
            // health and moving the bar.
            Destroy(col.gameObject);

            // isBroken makes the kill count and drop happen once. The truck is not destroyed here;
            // the wreck stays in play until the bottom marker removes it.
            if (health <= 0 && !isBroken)
            {
                Data.totalEnemyDestroyed++;

                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBigYellowBlast(transform, enemyCarStartVelocity);

                GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
                PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();
                tempPowerSpawner.isLongTruck = true;
                tempPowerSpawner.SpawnPower(transform);

                healthBar.SetActive(false);
                brokenCar.SetActive(true);
                // Clearing isFireEnabled stops both aiming and firing in Update.
                isFireEnabled = false;
                isBroken = true;
            }
        }

        // Collisions with the player or other enemies blow a live truck up with a drop, without
        // raising the kill counter; a wreck moves on.
        if (!isBroken && (col.CompareTag("PlayerCar") || col.CompareTag("EnemyBuggy") || col.CompareTag("EnemyJeep") || col.CompareTag("EnemyLongTruck") || col.CompareTag("EnemyPowerTruck") || col.CompareTag("EnemyAPC") || col.CompareTag("EnemyTank")))
        {
            GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
            tempParticleSpawner.SpawnBigYellowBlast(transform, enemyCarStartVelocity);

            GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();
            tempPowerSpawner.isLongTruck = true;
            tempPowerSpawner.SpawnPower(transform);

            // Destroying the truck triggers OnDisable, which frees its spawn slot.
            Destroy(gameObject);
        }

        if (col.CompareTag("RoadMarkerBottom"))
        {
            // Live or wrecked, the truck is removed here.
            Destroy(gameObject);
        }
    }
}
