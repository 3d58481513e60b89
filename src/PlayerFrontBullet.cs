/*
 * Exposes a front bullet's Rigidbody2D and Transform for PlayerBulletSpawner.
 */
using UnityEngine;

public class PlayerFrontBullet : MonoBehaviour
{
    public Transform bulletTransform;
    public Rigidbody2D bulletRb2d;
}
