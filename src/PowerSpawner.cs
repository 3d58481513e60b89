/*
 * Spawns pickup drops for a destroyed or timed enemy. The caller sets one vehicle flag, then calls
 * SpawnPower with the spot to drop from. The flags are checked in a fixed order and only the first
 * true one is used. The chosen branch creates a set mix of cash, cash power, drone, medi or super
 * power prefabs at that position with no rotation. Each instance gets the same two lists through
 * Power.Set. Afterwards every flag is cleared, so each flag covers exactly one call. A call with
 * no flag set creates nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerSpawner : MonoBehaviour {
  /// <summary>
  /// Passed, as the same list objects, to every Power this spawner creates.
  /// </summary>
  public List<Transform> spawnPointsTransform;
  /// <summary>
  /// Also passed, unchanged, to every created Power, together with the spawn points.
  /// </summary>
  public List<Transform> roadMarkersTransform;

  /// <summary>
  /// The single cash pickup that makes up most of every cash drop.
  /// </summary>
  public Power cashSinglePrefab;

  public Power cashPowerPrefab;
  public Power dronePowerPrefab;
  public Power mediPowerPrefab;
  public Power superPowerPrefab;

  /// <summary>
  /// One flag per drop kind. If several are true at once, the earliest branch in SpawnPower wins
  /// and the others are cleared without spawning.
  /// </summary>
  public bool isBuggy;

  public bool isCashTruck;
  public bool isDroneTruck;
  public bool isMediTruck;
  public bool isSuperDroneTruck;
  public bool isLongTruck;

  public bool isJeep;

  public bool isApc;

  public bool isTank;

  /// <summary>
  /// Each instance gets its lists right after Instantiate, before its first Update. Every instance
  /// starts at objectTransform.position.
  /// </summary>
  public void SpawnPower(Transform objectTransform) {
    // Checked first, so a buggy flag overrides every other flag set at the same time.
    if (isBuggy) {
      // Spawning 2 cash power
      var buggyCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      buggyCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var buggyCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      buggyCash2.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isCashTruck) {
      // Spawning 3 cash power
      var cashTruckCashPower = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      cashTruckCashPower.Set(spawnPointsTransform, roadMarkersTransform);

      var cashTruckCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      cashTruckCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var cashTruckCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      cashTruckCash2.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isDroneTruck) {
      // Spawning 1 drone power and 2 cash power
      var droneTruckDroneTruckPower = Instantiate(dronePowerPrefab, objectTransform.position, Quaternion.identity);
      droneTruckDroneTruckPower.Set(spawnPointsTransform, roadMarkersTransform);

      var droneTruckCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      droneTruckCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var droneTruckCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      droneTruckCash2.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isMediTruck) {
      // Spawning 1 medi power
      var mediTruckMediPower = Instantiate(mediPowerPrefab, objectTransform.position, Quaternion.identity);
      mediTruckMediPower.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isSuperDroneTruck) {
      // Spawning 1 super power and 2 cash power
      var superDroneTruckSuperPower = Instantiate(superPowerPrefab, objectTransform.position, Quaternion.identity);
      superDroneTruckSuperPower.Set(spawnPointsTransform, roadMarkersTransform);

      var superDroneTruckCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      superDroneTruckCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var superDroneTruckCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      superDroneTruckCash2.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isLongTruck) {
      // Spawning 6 cash power
      var longTruckCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var longTruckCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash2.Set(spawnPointsTransform, roadMarkersTransform);

      var longTruckCash3 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash3.Set(spawnPointsTransform, roadMarkersTransform);

      var longTruckCash4 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash4.Set(spawnPointsTransform, roadMarkersTransform);

      var longTruckCash5 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash5.Set(spawnPointsTransform, roadMarkersTransform);

      var longTruckCash6 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      longTruckCash6.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isJeep) {
      // Spawning 7 cash power
      var jeepCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash2.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash3 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash3.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash4 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash4.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash5 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash5.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash6 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash6.Set(spawnPointsTransform, roadMarkersTransform);

      var jeepCash7 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      jeepCash7.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isApc) {
      // Spawning 10 cash power and 3 cash power particle
      var apcCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash2.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash3 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash3.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash4 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash4.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash5 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash5.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash6 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash6.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash7 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash7.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash8 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash8.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash10 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      apcCash10.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash11 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      apcCash11.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash12 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      apcCash12.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash13 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash13.Set(spawnPointsTransform, roadMarkersTransform);

      var apcCash14 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      apcCash14.Set(spawnPointsTransform, roadMarkersTransform);
    } else if (isTank) {
      // Spawning 15 cash power and 6 cash power particle
      var tankCash1 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash1.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash2 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash2.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash3 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash3.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash4 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash4.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash5 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash5.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash6 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash6.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash7 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash7.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash8 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash8.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash9 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash9.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash10 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash10.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash11 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash11.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash12 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash12.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash13 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash13.Set(spawnPointsTransform, roadMarkersTransform);

      // The six cash power pickups are created between the single cash groups.
      var tankPower1 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower1.Set(spawnPointsTransform, roadMarkersTransform);

      var tankPower2 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower2.Set(spawnPointsTransform, roadMarkersTransform);

      var tankPower3 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower3.Set(spawnPointsTransform, roadMarkersTransform);

      var tankPower4 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower4.Set(spawnPointsTransform, roadMarkersTransform);

      var tankPower5 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower5.Set(spawnPointsTransform, roadMarkersTransform);

      var tankPower6 = Instantiate(cashPowerPrefab, objectTransform.position, Quaternion.identity);
      tankPower6.Set(spawnPointsTransform, roadMarkersTransform);

      // The last two single cash bring the single count to fifteen.
      var tankCash17 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash17.Set(spawnPointsTransform, roadMarkersTransform);

      var tankCash18 = Instantiate(cashSinglePrefab, objectTransform.position, Quaternion.identity);
      tankCash18.Set(spawnPointsTransform, roadMarkersTransform);
    }

    // Every flag is cleared whichever branch ran, even when none did. A flag set without a
    // following call therefore waits for the next call, and any flag the chosen branch skipped is
    // lost.
    isBuggy = false;
    isCashTruck = false;
    isDroneTruck = false;
    isMediTruck = false;
    isSuperDroneTruck = false;
    isLongTruck = false;
    isJeep = false;
    isApc = false;
    isTank = false;
  }
}
