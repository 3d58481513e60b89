/*
 * When the player car enters this missile's trigger, the missile spawns a small yellow blast at
 * its own position through the tagged particle spawner and removes itself.
 */
using UnityEngine;

public class EnemyMissile : MonoBehaviour {
  public Rigidbody2D missileRb2d;
  public Transform missileTransform;

  private void OnTriggerEnter2D(Collider2D col) {
    if (col.CompareTag("PlayerCar")) {
      var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
      var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
      particleSpawner.SpawnSmallYellowBlast(transform, 0f);
      Destroy(gameObject);
    }
  }
}
