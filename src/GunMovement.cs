/*
 * While firing is enabled, bobs the local y between 0 and length times speed, with one round trip
 * every 2×length seconds.
 */
using UnityEngine;

public class GunMovement : MonoBehaviour
{
    public float speed;
    public float length;
    void Update()
    {
        if(Data.playerCarFireEnabled)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(Time.time, length) * speed, transform.localPosition.z);
        }
    }
}
