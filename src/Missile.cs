/*
 * Exposes a missile's Rigidbody2D and Transform for MissileSpawner to launch.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public Rigidbody2D missileRb2d;
    public Transform missileTransform;
}
