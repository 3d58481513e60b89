/*
 * Drives a menu car. Set slides and turns it from carInitialPos into view, then starts a blue
 * smoke burst, a looping tilt of carTransform and the per-frame gun bob in Update. CarOut kills
 * those tweens and slides the car to carFinalPos, where the object deactivates. SetVinylAnimation
 * pulses vinylTransform's scale between two red smoke bursts, then shows one of five random
 * upgrade lines through the dialogue. Each tween is kept in a field so later calls can kill it.
 */
using UnityEngine;
using DG.Tweening;

public class CarAnimation : MonoBehaviour
{
    public DialogueScript dialogue;
    public ParticleSpawner particleSpawner;
    public GameSpawnPoint gameSpawnPoint;

    //Car Animation
    public float carInDuration;
    public float carOutDuration;
    public Vector3 carInitialPos;
    public Vector3 carViewPos;
    public Vector3 carFinalPos;
    public Vector3 carInitialRotaion;
    public Vector3 carViewRotation;
    public float carRotationAngle;
    public float rotateAnimDuration;
    public int noOfLoops;
    public Transform carTransform;

    //Weapon Gun Animation
    public float gunMoveSpeed;
    public float gunMoveLength;
    public Transform frontWeaponTransform;
    public Transform rightWeaponTransform;
    public Transform leftWeaponTransform;
    /// <summary>
    /// Stays false while the car drives in, so the guns only bob once OnCarSetComplete has run.
    /// </summary>
    bool gunMovementEnabled;

    //Vinyl Pop Animation
    public float vinylDefaultSize;
    public float vinylAnimSize;
    public float vinylAnimDuration;
    public Transform vinylTransform;

    Tween animTween1;
    Tween animTween2;
    Tween animTweenRotation;
    Tween vinylTween;

    void Update()
    {
        if (gunMovementEnabled)
        {
            // Each gun keeps its x and z, and y follows PingPong, which climbs from 0 to
            // gunMoveLength and back, scaled by gunMoveSpeed. With gunMoveLength 0.5 and
            // gunMoveSpeed 0.2, y goes from 0 to 0.1 and back every second. All three guns read
            // the same Time.time, so they move together.
            frontWeaponTransform.localPosition = new Vector3(frontWeaponTransform.localPosition.x,
                        Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, frontWeaponTransform.localPosition.z);

            rightWeaponTransform.localPosition = new Vector3(rightWeaponTransform.localPosition.x,
                        Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, rightWeaponTransform.localPosition.z);

            leftWeaponTransform.localPosition = new Vector3(leftWeaponTransform.localPosition.x,
                        Mathf.PingPong(Time.time, gunMoveLength) * gunMoveSpeed, leftWeaponTransform.localPosition.z);
        }
    }

    public void Set()
    {
        // Reactivates the object that OnReachFinalPos turns off, so the car can come back after
        // CarOut.
        gameObject.SetActive(true);
        
        // Killing a running out move here keeps its OnReachFinalPos from hiding a car that has
        // just been set again.
        animTween1.Kill();
        animTween2.Kill();
        animTweenRotation.Kill();

        gunMovementEnabled = false;
        transform.localPosition = carInitialPos;
        transform.localEulerAngles = new Vector3(transform.eulerAngles.x,
                                                 transform.eulerAngles.y, carInitialRotaion.z);

        // Gives the body a fixed tilt of 5 degrees for the swing to start from.
        carTransform.localEulerAngles = new Vector3(0, 0, 5);

        animTween1 = transform.DOLocalMove(carViewPos, carInDuration).SetEase(Ease.OutExpo);
        // Both tweens share carInDuration, and the completion hook is attached only to the
        // rotation.
        animTween2 = transform.DOLocalRotate(carViewRotation, carInDuration)
                                      .SetEase(Ease.OutExpo).OnComplete(OnCarSetComplete);
    }

    void OnCarSetComplete()
    {
        particleSpawner.SpawnBlueSmokeBrust(gameSpawnPoint.mainMenuParticlePoint, 0.0f);

        gunMovementEnabled = true;
        Vector3 rotateAmount = new Vector3(0, 0, carRotationAngle);
        // DORotate aims at a world rotation, so the body swings between its current tilt and
        // carRotationAngle. Yoyo sends every second loop back, so noOfLoops 4 gives two full
        // swings out and back.
        animTweenRotation = carTransform.DORotate(rotateAmount, rotateAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo);
    }

    public void SetVinylAnimation()
    {
        particleSpawner.SpawnRedSmokeBrust(gameSpawnPoint.mainMenuParticlePoint, 0.0f);

        Sequence vinylSequence = DOTween.Sequence();
        // Kept so CarOut can kill it, and a kill there also drops the pending OnVinylAnimComplete,
        // so no dialogue shows.
        vinylTween = vinylSequence;
        vinylSequence.Append(vinylTransform.DOScale(vinylAnimSize, vinylAnimDuration)
                                           .SetEase(Ease.OutExpo));
        // The scale goes up and then back down, each step taking vinylAnimDuration, so the pulse
        // lasts twice that before the callback fires on the whole sequence.
        vinylSequence.Append(vinylTransform.DOScale(vinylDefaultSize, vinylAnimDuration)
                                           .SetEase(Ease.InExpo)).OnComplete(OnVinylAnimComplete);
    }

    void OnVinylAnimComplete()
    {
        particleSpawner.SpawnRedSmokeBrust(gameSpawnPoint.mainMenuParticlePoint, 0.0f);
        // The upper bound is exclusive, so the value is 1 to 5 and each of the five lines is
        // equally likely.
        int randomNumForDialogue = Random.Range(1, 6);

        if (randomNumForDialogue == 1)
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_DIALOGUE_1));
        else if (randomNumForDialogue == 2)
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_DIALOGUE_2));
        else if (randomNumForDialogue == 3)
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_DIALOGUE_3));
        else if (randomNumForDialogue == 4)
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_DIALOGUE_4));
        else if (randomNumForDialogue == 5)
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_DIALOGUE_5));
    }
    
    public void CarOut()
    {
        animTween1.Kill();
        animTween2.Kill();
        animTweenRotation.Kill();
        // Stops every running animation, including the tilt loop and the vinyl pulse, before the
        // car leaves.
        vinylTween.Kill();

        // Kept in animTween1, so a Set before the car is out stops this move.
        animTween1 = transform.DOLocalMove(carFinalPos, carOutDuration)
                            .SetEase(Ease.InExpo).OnComplete(OnReachFinalPos);
    }

    void OnReachFinalPos()
    {
        // Hides the car, which also stops Update and its gun bob until Set runs again.
        gameObject.SetActive(false);
    }
}
