/*
 * A pickup that, once Set is called, schedules its own destruction and gets a random tilt, push
 * and spin. These are chosen by which road band its x falls in, judged against four road markers.
 * Afterwards it bounces off the side road markers with a fixed push and spin, and it vanishes when
 * the player car touches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Power : MonoBehaviour
{
    public float destroyAfterSecond;
    public Rigidbody2D rb2d;
    /// <summary>
    /// For this list and torqueList, Set picks entries 0 to 2 at random and the side-marker bounce
    /// uses entry 3, so each list needs at least four values.
    /// </summary>
    public List<float> forceList;
    public List<float> torqueList;

    float midLane;
    float rightLane = -0.5f;
    float leftLane = 0.5f;
    float rightMostLane = -1.5f;
    float leftMostLane = 1.5f;

    const int leftMostIndex = 0;
    const int leftIndex = 1;
    const int midIndex = 2;
    const int rightIndex = 3;
    const int rightMostIndex = 4;

    const int roadFirstIndex = 0;
    const int roadSecondIndex = 1;
    const int roadThirdIndex = 2;
    const int roadFourthIndex = 3;

    public void Set(List<Transform> spawnPointsTransform, List<Transform> roadMarkersTransform)
    {
        // The lifetime starts when Set is called, not when the object is created.
        Destroy(gameObject, destroyAfterSecond);

        // The chain takes the first marker whose x exceeds the pickup's; with markers in
        // increasing x, that is its band. Left of the first marker the tilt is 180 to 359 degrees,
        // since Random.Range with ints excludes its maximum.
        if (transform.position.x < roadMarkersTransform[roadFirstIndex].position.x)
        {
            int tilt = Random.Range(180, 360);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tilt);
            // The force and torque indexes range from 0 to 2.
            int force = Random.Range(0, 3);
            rb2d.AddForce(transform.up * forceList[force]);
            int torque = Random.Range(0, 3);
            rb2d.AddTorque(torqueList[torque]);
        }
        else if (transform.position.x < roadMarkersTransform[roadSecondIndex].position.x)
        {
            int tilt = Random.Range(0, 360);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tilt);
            int force = Random.Range(0, 3);
            rb2d.AddForce(transform.up * forceList[force]);
            int torque = Random.Range(0, 3);
            rb2d.AddTorque(torqueList[torque]);
        }
        else if (transform.position.x < roadMarkersTransform[roadThirdIndex].position.x)
        {
            int tilt = Random.Range(0, 360);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tilt);
            int force = Random.Range(0, 3);
            rb2d.AddForce(transform.up * forceList[force]);
            int torque = Random.Range(0, 3);
            rb2d.AddTorque(torqueList[torque]);
        }
        else if (transform.position.x < roadMarkersTransform[roadFourthIndex].position.x)
        {
            int tilt = Random.Range(0, 360);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tilt);
            int force = Random.Range(0, 3);
            rb2d.AddForce(transform.up * forceList[force]);
            int torque = Random.Range(0, 3);
            rb2d.AddTorque(torqueList[torque]);
        }
        else
        {
            int tilt = Random.Range(180, 360);
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tilt);
            int force = Random.Range(0, 3);
            // Past the last marker the push is along -up instead of up.
            rb2d.AddForce(-transform.up * forceList[force]);
            int torque = Random.Range(0, 3);
            rb2d.AddTorque(torqueList[torque]);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerCar"))
        {
            Destroy(gameObject);
        }

        if (col.CompareTag("RoadMarkerRight"))
        {
            // The right marker pushes toward -x and the left marker toward +x, both using entry 3
            // of the force and torque lists.
            rb2d.AddForce(-Vector2.right * forceList[rightIndex]);
            rb2d.AddTorque(torqueList[rightIndex]);
        }
        else if (col.CompareTag("RoadMarkerLeft"))
        {
            rb2d.AddForce(Vector2.right * forceList[rightIndex]);
            rb2d.AddTorque(torqueList[rightIndex]);
        }
    }
}
