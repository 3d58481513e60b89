/*
 * Flies the object from initialPos to finalPos with a tween. The shared missile-spawner flag stays
 * on and the exhaust particles play until the object arrives.
 */
using UnityEngine;
using DG.Tweening;
public class PowerDrone : MonoBehaviour
{
    public ParticleSystem backFire;
    public Vector3 initialPos;
    public Vector3 finalPos;
    
    public float animDuration;
    
    public void Show()
    {
        backFire.Play();
        transform.position = initialPos;
        Data.powerMissileSpawnerEnabled = true;
        transform.DOMove(finalPos, animDuration,false).OnComplete(OnReachDestination);
    }
    public void OnReachDestination()
    {
        backFire.Stop();
        Data.powerMissileSpawnerEnabled = false;
    }
}
