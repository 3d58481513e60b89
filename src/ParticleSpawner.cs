/*
 * Spawns one-off particle effects. Each method copies a source position, moves it one unit toward
 * negative z, creates the matching prefab with no rotation, and passes a speed to Particle.Set.
 * Set moves the instance along its negative up axis. With no rotation that axis points along
 * negative y, so a speed of 2 gives velocity (0, -2). Each prefab's own lifetime decides when the
 * instance is removed. Other scripts reach the spawner by its tag; every call shown in them passes
 * speed 0, so those effects stay in place.
 */
using UnityEngine;

public class ParticleSpawner : MonoBehaviour {
  /// <summary>
  /// The fixed point used by PlasmaBlast, which takes no source transform.
  /// </summary>
  public Transform startLevelPoint;
  
  public Particle playerYellowEmberPrefab;
  
  public Particle blueSmokeBrustPrefab;
  public Particle yellowSmokeBrustPrefab;
  public Particle redSmokeBrustPrefab;
  public Particle greenSmokeBrustPrefab;

  public Particle blueEmberPrefab;
  public Particle yellowEmberPrefab;

  public Particle smallBlueBlastPrefab;
  public Particle smallYellowBlastPrefab;

  public Particle bigBlueBlastPrefab;
  public Particle bigYellowBlastPrefab;

  public Particle plasmaBlastPrefab;

  /// <summary>
  /// Spawns the plasma blast one unit below startLevelPoint on z, with no movement.
  /// </summary>
  public void PlasmaBlast() {
    var spawnPosition = new Vector3(startLevelPoint.position.x, startLevelPoint.position.y,
      startLevelPoint.position.z - 1);
    var newInstance = Instantiate(plasmaBlastPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(0f);
  }
  
  /// <summary>
  /// Only the source position is used. The source's rotation is ignored because the instance gets
  /// the identity rotation.
  /// </summary>
  public void SpawnPlayerYellowEmber(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(playerYellowEmberPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }

  public void SpawnBlueSmokeBrust(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(blueSmokeBrustPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  public void SpawnYellowSmokeBrust(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(yellowSmokeBrustPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  public void SpawnRedSmokeBrust(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(redSmokeBrustPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  public void SpawnGreenSmokeBrust(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(greenSmokeBrustPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  /// <summary>
  /// Used where player bullets hit the boss, at the bullet's position.
  /// </summary>
  public void SpawnBlueEmber(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(blueEmberPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  /// <summary>
  /// Used where player missiles hit the boss.
  /// </summary>
  public void SpawnYellowEmber(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(yellowEmberPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  public void SpawnSmallBlueBlast(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(smallBlueBlastPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  /// <summary>
  /// Used where an enemy missile hits the player car.
  /// </summary>
  public void SpawnSmallYellowBlast(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(smallYellowBlastPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  public void SpawnBigBlueBlast(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(bigBlueBlastPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
  
  /// <summary>
  /// Used where the boss tank dies, at the tank's position.
  /// </summary>
  public void SpawnBigYellowBlast(Transform objectTransform, float velocity) {
    var spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y,
      objectTransform.position.z - 1);
    var newInstance = Instantiate(bigYellowBlastPrefab, spawnPosition, Quaternion.identity);
    newInstance.Set(velocity);
  }
}
