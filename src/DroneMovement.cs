/*
 * Slides a drone from its initial to its final local position with an OutExpo tween, then bobs it
 * vertically while a health bar steps left once per second. Set starts both the entry tween and
 * the repeating health-bar drain. The bob in Update runs only after the entry tween completes.
 * Either TimeUp method clears droneSet, stops the drain and flies the drone back before
 * deactivating it.
 */
using UnityEngine;
using DG.Tweening;
public class DroneMovement : MonoBehaviour
{
    public float healthBarFactor;
    public float healthFinalLimit;
    public float healthBarDefaultPos;
    public Transform healthBarTransform;



    public bool isRightDrone;
    public bool isLeftDrone;
    public float droneSetSpeed;
    public Vector3 rightDroneInitialPos;
    public Vector3 leftDroneInitialPos;
    public Vector3 rightDroneFinalPos;
    public Vector3 leftDroneFinalPos;
   
    public float speed;
    public float length;

    bool droneSet;

    public void Set(float duration)
    {
        gameObject.SetActive(true);
        healthBarTransform.localPosition = new Vector3(0, 0,0 );
        healthBarDefaultPos = 0;
        // Each one-second tick moves the bar by this amount, so after duration ticks it has moved
        // healthFinalLimit; e.g. a limit of 2 over 20 seconds gives 0.1 per tick.
        healthBarFactor = healthFinalLimit / duration;
        droneSet = false;
        
        if (isRightDrone) {
            transform.localPosition = rightDroneInitialPos;
            transform.DOLocalMove(rightDroneFinalPos, droneSetSpeed, false).SetEase(Ease.OutExpo).OnComplete(DroneSetComplete);

             
        }
           
        else if (isLeftDrone)
        {
            transform.localPosition = leftDroneInitialPos;
            transform.DOLocalMove(leftDroneFinalPos , droneSetSpeed, false).SetEase(Ease.OutExpo).OnComplete(DroneSetComplete);
             
           
        }
        // The first tick comes one second after Set, then one every second until a TimeUp method
        // cancels it.
        InvokeRepeating("HealthBarProcess", 1, 1);

    }
    void HealthBarProcess()
    {
        healthBarDefaultPos -= healthBarFactor;
        healthBarTransform.localPosition = new Vector3(healthBarDefaultPos, healthBarTransform.localPosition.y,healthBarTransform.localPosition.z );
    }
    void DroneSetComplete()
    {
        droneSet = true;
    }
    void Update()
    {
        if (droneSet) {
            // PingPong swings between 0 and length, so y spans 0 to length*speed and replaces
            // whatever y the entry tween left.
            transform.localPosition = new Vector3(transform.localPosition.x, Mathf.PingPong(Time.time, length) * speed, transform.localPosition.z);
        } 
    }

    public void RightDroneTimeUp()
    {
        CancelInvoke("HealthBarProcess");
        droneSet = false;
        transform.DOLocalMove(rightDroneInitialPos, droneSetSpeed).OnComplete(OnRightDroneInitialPosDone);
    }
    void OnRightDroneInitialPosDone()
    {
        gameObject.SetActive(false);
    }
    public void LeftDroneTimeUp()
    {
        CancelInvoke("HealthBarProcess");
        droneSet = false;
        transform.DOLocalMove(leftDroneInitialPos, droneSetSpeed).SetEase(Ease.InExpo).OnComplete(OnLeftDroneInitialPosDone);
    }
    void OnLeftDroneInitialPosDone()
    {
        gameObject.SetActive(false);
    }
}
