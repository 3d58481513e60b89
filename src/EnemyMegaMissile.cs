/*
 * A missile waits fireAfterSecond seconds with its alert marker shown, and in chase mode follows
 * the player's x until launch. It then flies along its up axis at enemyMissileVelocity. The bottom
 * road marker removes it, as does hitting the player car, which also spawns a big blast.
 */
using UnityEngine;

public class EnemyMegaMissile : MonoBehaviour
{
    public float enemyMissileVelocity;
    public Rigidbody2D enemyMissileRb2d;
    public GameObject alertSignalObj;
    public Transform alertSignalTransform;
    public float fireAfterSecond;
    public bool chaseMode;
    bool firedStatus;
    Vector3 carPos;

    void Start()
    {
        // Only the alert's y changes, to a fixed world height; its x and z stay as they were.
        alertSignalTransform.position = new Vector3(alertSignalTransform.position.x, 4.0f, alertSignalTransform.position.z);
        Invoke("Fire", fireAfterSecond);
    }

    void Update()
    {
        if (chaseMode && !firedStatus)
        {
            // Tracking ends at launch because Fire sets firedStatus.
            transform.position = new Vector3(Data.playerCarPositionUtiltiy.x, transform.position.y, transform.position.z);
        }
    }

    void Fire()
    {
        firedStatus = true;
        alertSignalObj.SetActive(false);
        enemyMissileRb2d.velocity = transform.up * enemyMissileVelocity;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("RoadMarkerBottom"))
        {
            Destroy(gameObject);
        }
        else if (col.CompareTag("PlayerCar"))
        {
            GameObject tempParticleSpawnerObj = GameObject.FindWithTag("ParticleSpawner");
            ParticleSpawner tempParticleSpawner = tempParticleSpawnerObj.GetComponent<ParticleSpawner>();
            tempParticleSpawner.SpawnBigYellowBlast(transform, 0);

            Destroy(gameObject);
        }
    }
}
