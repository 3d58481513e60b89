/*
 * Keeps a chapter car moving while it is active. Update bobs three guns up and down every frame.
 * Each enable resets the car to carInitialPos and starts a tilt that swings to carEndRotationAngle
 * and back, and disabling kills that tilt.
 */
using UnityEngine;
using DG.Tweening;

public class ChapterCarAnimation : MonoBehaviour
{
    public Vector3 carInitialPos;
    public Vector3 carInitialRotaion;
    public float carStartRotationAngle;
    public float carEndRotationAngle;
    public float rotateAnimDuration;
    public int noOfLoops;

    //Weapon Gun Animation
    public float gunMoveSpeed;
    public float gunMoveLength;
    public Transform frontWeaponTransform;
    public Transform rightWeaponTransform;
    public Transform leftWeaponTransform;

    Tween animTweenRotation;

    void Update()
    {
        // Unlike the menu car, the bob has no flag and runs every frame, with y ranging from 0 to
        // gunMoveLength times gunMoveSpeed.
        frontWeaponTransform.localPosition = new Vector3(frontWeaponTransform.localPosition.x,
                    Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, frontWeaponTransform.localPosition.z);

        rightWeaponTransform.localPosition = new Vector3(rightWeaponTransform.localPosition.x,
                    Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, rightWeaponTransform.localPosition.z);

        leftWeaponTransform.localPosition = new Vector3(leftWeaponTransform.localPosition.x,
                    Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, leftWeaponTransform.localPosition.z);
    }

    void OnEnable()
    {
        // Kills the previous loop, so re-enabling does not stack two rotations on one transform.
        animTweenRotation.Kill();

        transform.localPosition = carInitialPos;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x,
                                                 transform.eulerAngles.y, carInitialRotaion.z);

        transform.localEulerAngles = new Vector3(0, 0, carStartRotationAngle);

        Vector3 rotateAmount = new Vector3(0, 0, carEndRotationAngle);
        // The swing starts from carStartRotationAngle, set just before, and with LoopType.Yoyo it
        // returns to that angle on every second loop.
        animTweenRotation = transform.DORotate(rotateAmount, rotateAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo);
    }

    void OnDisable()
    {
        animTweenRotation.Kill();
    }
}
