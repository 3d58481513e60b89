/*
 * Bobs the object vertically each frame, with y set to PingPong(time, gunMoveLength) times
 * gunMoveSpeed.
 */
using UnityEngine;

public class MainScreenWeaponAnimaton : MonoBehaviour
{
    public float gunMoveSpeed;
    public float gunMoveLength;
    void Update()
    {
        transform.localPosition = new Vector3(transform.localPosition.x,Mathf.PingPong(Time.time, gunMoveLength)* gunMoveSpeed, transform.localPosition.z);
    }
}
