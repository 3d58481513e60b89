/*
 * Holds scene transforms for other code to read. It has no behaviour.
 */
using UnityEngine;

public class GameSpawnPoint : MonoBehaviour {
  public Transform mainMenuParticlePoint;
  public Transform rightPoint1;
  public Transform leftPoint1;
  public Transform rightPoint2;
  public Transform leftPoint2;
}
