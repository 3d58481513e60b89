/*
 * Set moves the particle along its negative up axis at the given speed, then destroys it after
 * destroyAfterSecond.
 */
using UnityEngine;

public class Particle : MonoBehaviour {
  public float destroyAfterSecond;
  public Rigidbody2D rb2d;
  private float velocity;
  public void Set(float moveVelocity) {
    velocity = moveVelocity;
    rb2d.velocity = - (transform.up * velocity);
    
    Destroy(gameObject, destroyAfterSecond);
  }
}
