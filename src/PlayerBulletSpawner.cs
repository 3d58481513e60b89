/*
 * While the mouse button or any touch is held and firing is enabled, spawns one bullet every
 * fireRate seconds at this object's position and rotation. The bullet moves along its up axis and
 * is removed after destroyBulletAfterSecond.
 */
using UnityEngine;

public class PlayerBulletSpawner : MonoBehaviour
{
    public ParticleSystem flash;
    public bool frontGun;
    public bool sideGun;
    public float destroyBulletAfterSecond;
    public float bulletVelocity;
    public float fireRate;
    private float fireTime = 0.0f;
    public PlayerFrontBullet frontBulletPrefab;
    public PlayerSideBullet sideBulletPrefab;
    void FixedUpdate()
    {
        if(Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            if(Time.time > fireTime && Data.playerCarFireEnabled)
            {
                // The cooldown restarts even when neither gun flag is set, and in that case no
                // bullet or flash appears.
                fireTime = Time.time + fireRate;
                // frontGun wins when both flags are set, so one spawner fires only one bullet
                // type.
                if (frontGun)
                {
                    FireFrontBullet();
                    flash.Play();
                }
                else if (sideGun)
                {
                    FireSideBullet();
                    flash.Play();
                }
            }
        }
    }
    void FireFrontBullet()
    {
        PlayerFrontBullet bullet = Instantiate(frontBulletPrefab, transform.position, transform.rotation);
        bullet.bulletRb2d.velocity = transform.up * bulletVelocity;
        Destroy(bullet.gameObject, destroyBulletAfterSecond);
    }
    void FireSideBullet()
    {
        PlayerSideBullet bullet = Instantiate(sideBulletPrefab, transform.position, transform.rotation);
        bullet.bulletRb2d.velocity = transform.up * bulletVelocity;
        Destroy(bullet.gameObject, destroyBulletAfterSecond);
    }
}
