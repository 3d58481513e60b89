using UnityEngine;

public class EnemyDroneMovement : MonoBehaviour
{
    public float speed;
    public float length;

    // Update is called once per frame
    void Update()
    {
        // PingPong bounces between 0 and length, so height ranges from 0 to length times speed.
        transform.localPosition = new Vector3(transform.localPosition.x,Mathf.PingPong(Time.time, length) * speed,transform.localPosition.z);
    }
}
