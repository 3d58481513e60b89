/*
 * Holds a power missile's Rigidbody2D and Transform references.
 */
using UnityEngine;

public class PowerMissile : MonoBehaviour
{
    public Rigidbody2D missileRb2d;
    public Transform missileTransform;
}
