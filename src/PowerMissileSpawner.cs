/*
 * Fires a missile from this transform every fireRate seconds while the shared
 * Data.powerMissileSpawnerEnabled flag is set, restarting the flash particles with each shot.
 */
using UnityEngine;

public class PowerMissileSpawner : MonoBehaviour
{
    public PowerMissile missilePrefab;
    public Transform missileParentTransform;
    public ParticleSystem flash;
    float fireTime;
    public float destroyMissileAfterSecond;
    public float missileVelocity;
    public float fireRate;

    void FixedUpdate()
    {
      

        if (Time.time > fireTime&&Data.powerMissileSpawnerEnabled) {
            // Stopping before Play restarts the flash even if the previous one is still playing.
            flash.Stop();
            flash.Play();
            fireTime = Time.time + fireRate;
            Fire();
        }
    }
    void Fire()
    {
        PowerMissile tempMissilie = Instantiate<PowerMissile>(missilePrefab, transform.position, transform.rotation);
        tempMissilie.missileRb2d.velocity = transform.up * missileVelocity;
        tempMissilie.missileTransform.SetParent(missileParentTransform);
        // Each missile moves along this transform's up axis and is scheduled for destruction after
        // destroyMissileAfterSecond seconds.
        Destroy(tempMissilie.gameObject,destroyMissileAfterSecond);
    }
}
