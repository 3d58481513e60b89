/*
 * Runs a boss tank. Set must run first: it copies the waypoints, turns on drones, sets the mega
 * missile switch and sizes the health bar from the starting health. Update then runs timers that
 * ask the game for mega missiles and the power spawner for pickups, moves between random
 * waypoints, aims the turret at the player's stored position, and starts the Fire coroutine on a
 * timer. The shared firing flag stops movement while a burst runs. Player projectiles lower health
 * and slide the bar; at zero the tank explodes, drops its cash load and reports a level win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTank : MonoBehaviour {
  /// <summary>
  /// Seconds between mega missile calls. megaMissileTime holds the Time.time after which the next
  /// call may happen.
  /// </summary>
  public float megaMissileRate;
  private float megaMissileTime;

  public float powerRate;
  private float powerTime;

  public float cashRate;
  private float cashTime;

  /// <summary>
  /// Damage taken per player missile or power missile. Set multiplies it by Data.carSideGunPower,
  /// so a second Set call on the same tank would scale it again.
  /// </summary>
  public int playerMissileHit;

  /// <summary>
  /// Always overwritten in Set, so the inspector value is not used.
  /// </summary>
  public float healthBarFactor;
  public float healthFinalLimit;
  /// <summary>
  /// Starts as the bar's full local x, then tracks its current x. Each hit moves it toward
  /// healthFinalLimit.
  /// </summary>
  public float healthBarDefaultPos;
  public Transform healthBarTransform;

  /// <summary>
  /// Index of the first waypoint in the list given to Set. Later targets come from
  /// lowestMovementPoint up to, but not including, highestMovementPoints. All of these must be
  /// valid indexes into that list.
  /// </summary>
  public int firstMovementPointIndex;
  public int lowestMovementPoint;
  public int highestMovementPoints;
  public float speed;
  private int currentMovementPointIndex;

  /// <summary>
  /// A burst fires consecutiveNosOfFire bullet pairs, one pair every consecutiveFireRate seconds. A
  /// new burst starts every fireRate seconds.
  /// </summary>
  public int consecutiveNosOfFire;
  public float consecutiveFireRate;
  public float destroyBulletAfterSecond;
  public float bulletVelocity;
  public float fireRate;
  private float fireTime;
  public EnemyBullet bulletPrefab;

  public Transform turret;
  public Transform leftBulletSpawnerTransform;
  public Transform rightBulletSpawnerTransform;
  private List<Transform> bossMovementPoints = new List<Transform>();

  /// <summary>
  /// True while a Fire burst runs. Update skips movement while it is set.
  /// </summary>
  private bool firing;

  private int health;

  private bool rightDroneActive;
  private bool leftDroneActive;
  public GameObject rightDrone;
  public GameObject leftDrone;
  public Transform rightDroneBulletSpawner;
  public Transform leftDroneBulletSpawner;
  public EnemyMissile missilePrefab;

  private bool megaMissileActive;

  /// <summary>
  /// Set on the first lethal hit so the death sequence runs only once.
  /// </summary>
  private bool destroyed;

  /// <summary>
  /// Takes the waypoints, the drone count (1 is right only, 2 is both, anything else is none), the
  /// mega missile switch and the starting health.
  /// </summary>
  public void Set(List<Transform> pointsTransform, int enemyDroneNo, bool megaMissileStatus, int enemyHealth) {
    playerMissileHit *= Data.carSideGunPower;
    // The points are copied into a private list, so later changes to the caller's list do not
    // affect the route.
    bossMovementPoints.Clear();
    foreach (var point in pointsTransform) {
      bossMovementPoints.Add(point);
    }

    currentMovementPointIndex = firstMovementPointIndex;

    // setting up drones
    if (enemyDroneNo == 1) {
      rightDroneActive = true;
      rightDrone.SetActive(true);
    } else if (enemyDroneNo == 2) {
      rightDroneActive = true;
      leftDroneActive = true;
      rightDrone.SetActive(true);
      leftDrone.SetActive(true);
    }

    // setting up enemy mega missile
    megaMissileActive = megaMissileStatus;

    // setting up health
    health = enemyHealth;
    // Health bar units per health point, taken off the bar. For example, from 0 to a final limit
    // of -5 with 100 health gives 0.05 per point. enemyHealth must not be zero: the division would
    // be a float division by zero.
    healthBarFactor = (healthBarDefaultPos - healthFinalLimit) / health;
  }
  
  // Update is called once per frame
  private void Update() {
    // Update method is for the entire boss, it's not only for the turret
    if (Time.time > megaMissileTime && megaMissileActive) {
      // The timer starts at zero, so the first mega missile call comes on the first frame with the
      // switch on. Later calls come every megaMissileRate seconds.
      megaMissileTime = Time.time + megaMissileRate;
      var gameGameObject = GameObject.FindWithTag("CarGame");
      var carGame = gameGameObject.GetComponent<CarGame>();
      carGame.EnemyBossMegaMissileCall();
    }

    if (Time.time > powerTime) {
      // Schedules the next power drop powerRate seconds out.
      powerTime = Time.time + powerRate;
      var powerGameObject = GameObject.FindWithTag("PowerSpawner");
      var powerSpawner = powerGameObject.GetComponent<PowerSpawner>();
      // Integer Random.Range excludes the upper bound, so randomPower is 0 or 1. This gives a medi
      // truck or a drone truck drop with even odds.
      var randomPower = Random.Range(0, 2);
      if (randomPower == 0) {
        powerSpawner.isMediTruck = true;
      } else if (randomPower == 1) {
        powerSpawner.isDroneTruck = true;
      }
      // The spawner reads the flag and clears all flags after spawning. The flag set just above
      // therefore applies only to this drop.
      powerSpawner.SpawnPower(transform);
    }

    if (Time.time > cashTime) {
      // Schedules the next cash drop. If this fires on the same frame as the power drop, the
      // earlier SpawnPower call has already cleared its flags, so the drops do not mix.
      cashTime = Time.time + cashRate;
      var powerGameObject = GameObject.FindWithTag("PowerSpawner");
      var powerSpawner = powerGameObject.GetComponent<PowerSpawner>();
      powerSpawner.isCashTruck = true;
      powerSpawner.SpawnPower(transform);
    }
    
    if (!firing) {
      // Vector2.MoveTowards drops z, and the assignment sets z to 0. The equality check below can
      // only succeed for waypoints at z 0.
      transform.position = Vector2.MoveTowards(transform.position,
        bossMovementPoints[currentMovementPointIndex].position, speed * Time.deltaTime);
      if (transform.position == bossMovementPoints[currentMovementPointIndex].position) {
        // This may pick the current point again. In that case the check succeeds on the next frame
        // and another point is drawn. For example, lowest 0 and highest 4 give indexes 0 to 3.
        currentMovementPointIndex = Random.Range(lowestMovementPoint, highestMovementPoints);
      }
    }

    // setting turret rotation always in direction of the player
    var direction = Data.playerCarPositionUtiltiy - turret.position;
    // Atan2 gives the angle from the positive x axis. For example, a player straight above gives
    // direction (0, 1) and angle 90.
    var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    var rotation = new Quaternion();
    // Subtracting 90 turns the turret's up axis toward the player. In the example above, angle 90
    // gives a z rotation of 0, so up points along +y at the player.
    rotation.eulerAngles = new Vector3(0, 0, angle - 90);
    turret.rotation = rotation;

    // Firing from every side of the boss
    if (Time.time > fireTime) {
      // Setting the flag before the coroutine starts freezes movement from this frame on, until
      // the burst ends.
      firing = true;
      fireTime = Time.time + fireRate;
      StartCoroutine("Fire");
    }
  }

  private IEnumerator Fire() {
    // A local count is used so the public setting stays unchanged between bursts.
    var currentConsecutiveNosOfFire = consecutiveNosOfFire;
    while (currentConsecutiveNosOfFire > 0) {
      // Each pair waits first. For example, 3 shots at 0.2 seconds fire at 0.2, 0.4 and 0.6
      // seconds after the burst starts. A count of zero or less fires no bullets.
      yield return new WaitForSeconds(consecutiveFireRate);
      currentConsecutiveNosOfFire--;
      // left
      var leftBullet = Instantiate(bulletPrefab, leftBulletSpawnerTransform.position, leftBulletSpawnerTransform.rotation);
      // Bullets fly along their spawner's up axis and are destroyed after destroyBulletAfterSecond
      // seconds if they hit nothing.
      leftBullet.bulletRb2d.velocity = leftBulletSpawnerTransform.up * bulletVelocity;
      Destroy(leftBullet.gameObject, destroyBulletAfterSecond);

      // right
      var rightBullet = Instantiate(bulletPrefab, rightBulletSpawnerTransform.position, rightBulletSpawnerTransform.rotation);
      rightBullet.bulletRb2d.velocity = rightBulletSpawnerTransform.up * bulletVelocity;
      Destroy(rightBullet.gameObject, destroyBulletAfterSecond);
    }

    // Drone missiles fire once per burst, right after the last bullet pair. They reuse the bullet
    // speed and lifetime.
    if (rightDroneActive) {
      var rightMissile = Instantiate(missilePrefab, rightDroneBulletSpawner.position,
        rightDroneBulletSpawner.rotation);
      rightMissile.missileRb2d.velocity = rightDroneBulletSpawner.up * bulletVelocity;
      Destroy(rightMissile.gameObject, destroyBulletAfterSecond);
    }
    
    if (leftDroneActive) {
      var leftMissile = Instantiate(missilePrefab, leftDroneBulletSpawner.position,
        leftDroneBulletSpawner.rotation);
      leftMissile.missileRb2d.velocity = leftDroneBulletSpawner.up * bulletVelocity;
      Destroy(leftMissile.gameObject, destroyBulletAfterSecond);
    }

    // Movement resumes once the drone missiles are out.
    firing = false;
  }

  /// <summary>
  /// Only the four player projectile tags matter. Each tag spawns an ember at the projectile,
  /// subtracts its damage and moves the bar by healthBarFactor times that damage.
  /// </summary>
  private void OnTriggerEnter2D(Collider2D col) {
    if (col.CompareTag("PlayerFrontBullet") || col.CompareTag("PlayerSideBullet") ||
        col.CompareTag("PlayerCarMissile") || col.CompareTag("PlayerCarPowerMissile")) {
      if (col.CompareTag("PlayerFrontBullet")) {
        var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
        var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
        particleSpawner.SpawnBlueEmber(col.gameObject.transform, 0f);
        // For example, with health 10 and front gun power 4, hits take health to 6, 2 and then -2.
        health -= Data.carFrontGunPower;
        healthBarDefaultPos -= healthBarFactor * Data.carFrontGunPower;
      }
      else if (col.CompareTag("PlayerSideBullet")) {
        var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
        var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
        particleSpawner.SpawnBlueEmber(col.gameObject.transform, 0f);
        health -= Data.carSideGunPower;
        healthBarDefaultPos -= healthBarFactor * Data.carSideGunPower;
      }
      else if (col.CompareTag("PlayerCarMissile")) {
        var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
        var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
        particleSpawner.SpawnYellowEmber(col.gameObject.transform, 0f);
        // Both missile kinds use playerMissileHit, the value scaled in Set.
        health -= playerMissileHit;
        healthBarDefaultPos -= healthBarFactor * playerMissileHit;
      }
      else if (col.CompareTag("PlayerCarPowerMissile")) {
        var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
        var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
        particleSpawner.SpawnYellowEmber(col.gameObject.transform, 0f);
        health -= playerMissileHit;
        healthBarDefaultPos -= healthBarFactor * playerMissileHit;
      }

      // An overshoot such as -2 is clamped to 0, and the bar snaps to healthFinalLimit so it never
      // moves past its end.
      if (health <= 0) {
        health = 0;
        healthBarDefaultPos = healthFinalLimit;
      }

      var healthBarTransformPosition = new Vector3(healthBarDefaultPos, healthBarTransform.localPosition.y,
        healthBarTransform.localPosition.z);
      healthBarTransform.localPosition = healthBarTransformPosition;
      // The projectile is removed after every counted hit, lethal or not.
      Destroy(col.gameObject);
      // Destroy takes effect at the end of the frame, so more triggers can arrive on this frame.
      // The destroyed flag keeps the death sequence to one run.
      if (health <= 0 && !destroyed) {
        destroyed = true;
        var particleGameObject = GameObject.FindWithTag("ParticleSpawner");
        var particleSpawner = particleGameObject.GetComponent<ParticleSpawner>();
        particleSpawner.SpawnBigYellowBlast(transform, 0f);

        var powerGameObject = GameObject.FindWithTag("PowerSpawner");
        var powerSpawner = powerGameObject.GetComponent<PowerSpawner>();
        // The isTank flag picks the tank's cash drop, and SpawnPower clears it again.
        powerSpawner.isTank = true;
        powerSpawner.SpawnPower(transform);

        var gameGameObject = GameObject.FindWithTag("CarGame");
        var carGame = gameGameObject.GetComponent<CarGame>();
        // The win is reported before the tank removes itself.
        carGame.LevelWin();

        Destroy(gameObject);
      }
    }
  }
}
