/*
 * An enemy truck that carries a drop. Bullets chip its health and slide its health bar, while any
 * player missile kills it outright. At zero health it raises the kill counter, spawns a blue
 * blast, sets the PowerSpawner flag matching its own truck flags, requests a drop and destroys
 * itself. Ramming the player or another enemy does the same without raising the counter. The
 * bottom road marker removes it with no drop.
 */
using UnityEngine;

public class EnemyPowerTruck : MonoBehaviour
{
    /// <summary>
    /// Truck kind flags are checked in the order cash, drone, medi, super drone, and the first true
    /// one decides which PowerSpawner flag is set. If none is true, no flag is set before
    /// SpawnPower.
    /// </summary>
    public bool isCashTruck;
    public bool isDroneTruck;
    public bool isMediTruck;
    public bool isSuperDroneTruck;
    public int healthMultiplier;
    public float healthBarFactor;
    public float healthFinalLimit;
    /// <summary>
    /// The bar's current local x. Bullets lower it by healthBarFactor per damage point, and
    /// missiles put it straight at healthFinalLimit.
    /// </summary>
    public float healthBarDefaultPos;
    public Transform healthBarTransform;
    public float enemyCarStartVelocity;
    public Rigidbody2D enemyCarRb2d;
    public GameObject brokenCar;
    /// <summary>
    /// Set on the shot-down path before Destroy, which takes effect later, so the ramming check
    /// further on in the same call is skipped.
    /// </summary>
    bool brokenDone;

    int health;

    void OnEnable()
    {
        health = Data.enemyHealth * healthMultiplier;
        // Example: a bar going from 0.8 to -0.8 with health 20 moves 0.08 per point. Only bullet
        // hits use this factor.
        healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
    }

    void Start()
    {
        // The truck keeps this velocity; nothing in the shown code changes it.
        enemyCarRb2d.velocity = -(transform.up * enemyCarStartVelocity);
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

                // A missile of either tag ends the truck whatever health remains and moves the bar
                // to its end position.
                health = 0;
                healthBarDefaultPos = healthFinalLimit;
            }
            else if (col.CompareTag("PlayerCarPowerMissile"))
            {
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnYellowEmber(col.gameObject.transform, enemyCarStartVelocity);

                health = 0;
                healthBarDefaultPos = healthFinalLimit;
            }

            healthBarTransform.localPosition = new Vector3(healthBarDefaultPos, healthBarTransform.localPosition.y, healthBarTransform.localPosition.z);

            // The projectile is consumed on every hit.
            Destroy(col.gameObject);

            // brokenDone makes the kill path run once, even if more projectiles enter before the
            // deferred Destroy removes the truck.
            if (health <= 0 && !brokenDone)
            {
                Data.totalEnemyDestroyed++;

                brokenDone = true;
                GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
                tempParticleSpawner.SpawnBigBlueBlast(transform, enemyCarStartVelocity);

                GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
                PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();

                if (isCashTruck)
                {
                    tempPowerSpawner.isCashTruck = true;
                }
                else if (isDroneTruck)
                {
                    tempPowerSpawner.isDroneTruck = true;
                }
                else if (isMediTruck)
                {
                    tempPowerSpawner.isMediTruck = true;
                }
                else if (isSuperDroneTruck)
                {
                    tempPowerSpawner.isSuperDroneTruck = true;
                }

                tempPowerSpawner.SpawnPower(transform);
                Destroy(gameObject);
            }
        }

        // Ramming the player or another enemy destroys the truck with a drop, without raising the
        // kill counter, unless it was shot down this step.
        if (!brokenDone && (col.CompareTag("PlayerCar") || col.CompareTag("EnemyBuggy") || col.CompareTag("EnemyJeep") || col.CompareTag("EnemyLongTruck") || col.CompareTag("EnemyPowerTruck") || col.CompareTag("EnemyAPC") || col.CompareTag("EnemyTank")))
        {
            GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
            tempParticleSpawner.SpawnBigBlueBlast(transform, enemyCarStartVelocity);

            GameObject tempPowerSpawnerObj = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner tempPowerSpawner = tempPowerSpawnerObj.GetComponent<PowerSpawner>();

            // Same flag choice as the kill path, so the same PowerSpawner flag is set whichever
            // way the truck is destroyed.
            if (isCashTruck)
            {
                tempPowerSpawner.isCashTruck = true;
            }
            else if (isDroneTruck)
            {
                tempPowerSpawner.isDroneTruck = true;
            }
            else if (isMediTruck)
            {
                tempPowerSpawner.isMediTruck = true;
            }
            else if (isSuperDroneTruck)
            {
                tempPowerSpawner.isSuperDroneTruck = true;
            }

            tempPowerSpawner.SpawnPower(transform);

            Destroy(gameObject);
        }

        // The bottom marker removes the truck with no blast or drop.
        if (col.CompareTag("RoadMarkerBottom"))
        {
            Destroy(gameObject);
        }
    }
}
