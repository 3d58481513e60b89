/*
 * Drives an enemy car down the screen at a fixed speed and tracks its damage from player
 * projectiles on a health bar. Gun bullets subtract their power. Either missile kills it outright
 * and marks the death for a yellow blast instead of blue. On a kill it counts toward
 * Data.totalEnemyDestroyed, spawns a blast and a power drop, and destroys itself. Touching the
 * player or another enemy vehicle also destroys it, and reaching the bottom road marker removes it
 * with no effects.
 */
using UnityEngine;

public class EnemyBuggy : MonoBehaviour
{
    public int health; 
    public float healthBarFactor; //per intensity
    public float healthFinalLimit;
    public float healthBarDefaultPos;
    public Transform healthBarTransform;
    public float enemyCarStartVelocity;
    public Rigidbody2D enemyCarRb2d;
    bool isYellowBlast;
    bool destroyed;
    
    void OnEnable()
    {
        // The inspector health is added on top of the shared Data.enemyHealth; for example, 10
        // plus 20 gives 30. OnEnable runs before Start, so the factor is ready before any hit.
        health = Data.enemyHealth + health;
        // Example: from 0 to a limit of -1.5 with health 30 gives 0.05 per point taken off the
        // bar, so the bar reaches the limit at zero health.
        healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
    }
    void Start()
    {
        // The velocity is the negative of local up, so the car moves along its own down direction;
        // it keeps that velocity unless physics changes it.
        enemyCarRb2d.velocity = -(transform.up * enemyCarStartVelocity);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("PlayerFrontBullet") || col.CompareTag("PlayerSideBullet") || col.CompareTag("PlayerCarMissile") || col.CompareTag("PlayerCarPowerMissile"))
        {
            if(col.CompareTag("PlayerFrontBullet"))
            {
                GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnBlueEmber(col.gameObject.transform, enemyCarStartVelocity);

                health = health - Data.carFrontGunPower;
                // Gun hits have no floor here. With factor 0.05 and side power 3, each hit takes 3
                // health and moves the bar 0.15.
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * Data.carFrontGunPower);
            }else if(col.CompareTag("PlayerSideBullet"))
            {
                GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnBlueEmber(col.gameObject.transform, enemyCarStartVelocity);

                health = health - Data.carSideGunPower;
                healthBarDefaultPos = healthBarDefaultPos - (healthBarFactor * Data.carSideGunPower);
            }else if(col.CompareTag("PlayerCarMissile"))
            {
                GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnYellowEmber(col.gameObject.transform, enemyCarStartVelocity);
                // Marks a missile kill, so the death branch below spawns the yellow blast rather
                // than the blue one.
                isYellowBlast = true;
                // A missile ends the car regardless of remaining health, so the bar jumps straight
                // to its final limit.
                health = 0;
                healthBarDefaultPos = healthFinalLimit;
            }else if(col.CompareTag("PlayerCarPowerMissile"))
            {
                GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                particleScript.SpawnYellowEmber(col.gameObject.transform, enemyCarStartVelocity);
                isYellowBlast = true;
                health = 0;
                healthBarDefaultPos = healthFinalLimit;
            }
            
            healthBarTransform.localPosition = new Vector3(healthBarDefaultPos,healthBarTransform.localPosition.y,healthBarTransform.localPosition.z);

            Destroy(col.gameObject);
            // The destroyed flag stops a second projectile in the same step from counting the kill
            // twice or spawning a second blast and drop.
            if(health <= 0 && !destroyed)
            {
                destroyed = true;
                Data.totalEnemyDestroyed++;
                if(isYellowBlast)
                {
                    GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                    ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                    particleScript.SpawnSmallYellowBlast(transform, enemyCarStartVelocity);
                }else{
                    GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
                    ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
                    particleScript.SpawnSmallBlueBlast(transform, enemyCarStartVelocity);
                }

                GameObject powerSpawner = GameObject.FindWithTag("PowerSpawner");
                PowerSpawner powerScript = powerSpawner.GetComponent<PowerSpawner>();
                powerScript.isBuggy = true;
                powerScript.SpawnPower(transform);
                Destroy(gameObject);
            }

        }

        // Collision with the player or any other enemy vehicle destroys this buggy at once and
        // still drops a power-up, but does not count toward totalEnemyDestroyed; a buggy already
        // shot down this step has had its blast and drop.
        if(!destroyed && (col.CompareTag("PlayerCar") || col.CompareTag("EnemyBuggy") || col.CompareTag("EnemyJeep") || col.CompareTag("EnemyLongTruck") || col.CompareTag("EnemyPowerTruck") || col.CompareTag("EnemyAPC") || col.CompareTag("EnemyTank")))
        {
            GameObject particleSpawner = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner particleScript = particleSpawner.GetComponent<ParticleSpawner>();
            particleScript.SpawnSmallBlueBlast(transform, enemyCarStartVelocity);

            GameObject powerSpawner = GameObject.FindWithTag("PowerSpawner");
            PowerSpawner powerScript = powerSpawner.GetComponent<PowerSpawner>();
            powerScript.isBuggy = true;
            powerScript.SpawnPower(transform);
            Destroy(gameObject);
        }

        // Leaving past the bottom marker removes the car without a blast, a drop or a kill count.
        if(col.CompareTag("RoadMarkerBottom"))
        {
            Destroy(gameObject);
        }
    }
}
