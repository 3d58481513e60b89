/*
 * When the player car enters this bullet's trigger, the bullet spawns a player yellow ember at its
 * own position through the tagged particle spawner and destroys itself.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
  public Transform bulletTransform;
  public Rigidbody2D bulletRb2d;
  private void OnTriggerEnter2D(Collider2D col) {
    if (col.CompareTag("PlayerCar")) {
      var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
      var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
      particleSpawner.SpawnPlayerYellowEmber(transform, 0f);
      Destroy(gameObject);
    }
  }
}
