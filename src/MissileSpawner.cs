/*
 * While firing is enabled, flashes and spawns a missile at this object's position and rotation
 * every fireRate seconds, launches it along its up axis and destroys it after
 * destroyMissileAfterSecond.
 */
using UnityEngine;

public class MissileSpawner : MonoBehaviour
{
    public ParticleSystem flash;
    public float destroyMissileAfterSecond;
    public float missileVelocity;
    public float fireRate;
    private float fireTime = 0.0f;
    public Missile missilePrefab;
    void FixedUpdate()
    {
        if(Time.time > fireTime && Data.playerCarFireEnabled)
        {
            flash.Play();
            // The cooldown is checked once per physics step, so a fireRate of 0.5 gives at most
            // two shots per second.
            fireTime = Time.time + fireRate;
            Fire();
        }
    }
    void Fire()
    {
        Missile missile = Instantiate(missilePrefab, transform.position, transform.rotation);
        missile.missileRb2d.velocity = transform.up * missileVelocity;
        Destroy(missile.gameObject, destroyMissileAfterSecond);
    }
}
