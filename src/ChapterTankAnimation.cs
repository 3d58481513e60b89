/*
 * Loops a chapter tank while it is active. On enable the body slides between tankIntialPos and
 * tankFinalPos, and the turret swings between its start and end angles, each with its own duration
 * and loop count. On disable both loops are killed.
 */
using UnityEngine;
using DG.Tweening;

public class ChapterTankAnimation : MonoBehaviour
{
    public Vector3 tankIntialPos;
    public Vector3 tankFinalPos;
    public float tankMoveAnimDuration;
    public int moveNoOfLoops;

    public Transform tankTurretTransform;
    public Vector3 tankTurretInitialRotation;
    public float tankTurretStartRotationAngle;
    public float tankTurretEndRotationAngle;
    public float rotateAnimDuration;
    public int rotationNoOfLoops;

    Tween animTweenMove;
    Tween animTweenRotation;

    void OnEnable()
    {
        // Clears the loops from a previous enable so they do not stack.
        animTweenMove.Kill();
        animTweenRotation.Kill();

        transform.localPosition = tankIntialPos;
        animTweenMove = transform.DOLocalMove(tankFinalPos, tankMoveAnimDuration).SetLoops(moveNoOfLoops, LoopType.Yoyo);

        tankTurretTransform.localEulerAngles = new Vector3(tankTurretTransform.eulerAngles.x,
                                                 tankTurretTransform.eulerAngles.y, tankTurretInitialRotation.z);

        tankTurretTransform.localEulerAngles = new Vector3(0, 0, tankTurretStartRotationAngle);

        Vector3 rotateAmount = new Vector3(0, 0, tankTurretEndRotationAngle);
        // Uses local rotation, so the turret swings relative to the tank body.
        animTweenRotation = tankTurretTransform.DOLocalRotate(rotateAmount, rotateAnimDuration).SetLoops(rotationNoOfLoops, LoopType.Yoyo);
    }

    void OnDisable()
    {
        animTweenMove.Kill();
        animTweenRotation.Kill();
    }
}
