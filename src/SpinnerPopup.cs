/*
 * Runs a five-star reward wheel popup. Set reads the saved star total, slides the panel in and
 * chains star tweens one after another; only when the fifth star lands does StartSpinner pick a
 * weighted reward and start the wheel. FixedUpdate turns the wheel until it has passed the chosen
 * angle a set number of times, then grants the reward, takes five stars off the saved total and
 * queues a tween sequence whose end calls Set again. The Yeah button kills that sequence, so the
 * panel slides out and hides instead.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class SpinnerPopup : MonoBehaviour
{
    public FrameworkManager frameWorkManager;
    public MusicPlayerService musicPlayerService;
    public CanvasPowerSpawner powerSpawner;
    public Currency currencyUtility;

    /// <summary>
    /// Copied from Data.totalStarsWin in Set; decides how many star tweens run.
    /// </summary>
    public int starsCompleted;
    public Text starsCompletedNos;

    /// <summary>
    /// Amounts paid for wheel results 1 to 4; the number in each name is the result it pays,
    /// followed by the currency it adds.
    /// </summary>
    public int reward1Currency1;
    public int reward2Currency2;
    public int reward3Currency1;
    public int reward4Currency2;

    public Transform cashRainTransform;

    /// <summary>
    /// Blade turn rate while the wheel is idle; bladeSpinSpeed is used while it spins.
    /// </summary>
    public float bladeDefaultSpinSpeed;
    public float bladeSpinSpeed;
    public Transform bladeTransform;

    public float spinnerSpeed;
    public Transform spinnerTransform;
    /// <summary>
    /// Index 0 is the rest angle Set puts the wheel at; indices 1 to 5 are the target z angles for
    /// each reward number, so the list needs at least six entries.
    /// </summary>
    public List<float> spinnerAngles;

    public Vector3 pointerDefaultPos;
    public Vector3 pointerFinalPos;
    public float pointerMoveAnimDuration;
    public Transform pointerTransform;

    public Transform panelTransform;
    public float panelAnimDuration;
    /// <summary>
    /// Set starts the panel at the up Y and slides it to the default Y; leaving slides it to the
    /// down Y.
    /// </summary>
    public float panelUpPosY;
    public float panelDefaultPosY;
    public float panelDownPosY;

    public float starAnimDuration;
    public List<GameObject> emptyStars;
    public List<GameObject> filledStars;
    public Vector3 defaultInitialPos;
    public Vector3 maxScale;
    public Vector3 defaultScale;

    public Button YeahButton;

    /// <summary>
    /// True while the wheel turns toward its result; FixedUpdate only counts passes and pays out
    /// while it is set.
    /// </summary>
    bool spinnerRotateStatus;
    /// <summary>
    /// Passes of the selected angle still to go before the wheel stops.
    /// </summary>
    int spinNos;
    float spinnerSelectedAngle;
    int spinnerRewardNo;

    /// <summary>
    /// Post-spin pointer and panel sequence, kept so the Yeah button can kill it before it calls
    /// Set.
    /// </summary>
    Sequence mySequence;

    private void Awake()
    {       
        YeahButton.onClick.AddListener(OnYeaButtonClicked);
    }

    private void FixedUpdate()
    {
        if (spinnerRotateStatus)
        {
            // Angle before this step's turn, used to test whether the step crossed the target;
            // inside FixedUpdate, Time.deltaTime gives the fixed step.
            float previousAngle = spinnerTransform.localEulerAngles.z;
            spinnerTransform.Rotate(new Vector3(0, 0, Time.deltaTime * spinnerSpeed));
            bladeTransform.Rotate(new Vector3(0, 0, Time.deltaTime * bladeSpinSpeed));

            // A pass counts when this step's turn carried the wheel's z angle over the selected
            // angle, however far one step turns it.
            if (Mathf.Repeat(spinnerSelectedAngle - previousAngle, 360f) < Time.deltaTime * spinnerSpeed)
            {
                // Example: previous angle 350, selected 10, step 30 gives Repeat(-340, 360) = 20,
                // which is under 30, so the pass counts. The wheel is not snapped, so it rests up
                // to one step past the selected angle.
                spinNos--;
                if (spinNos == 0)
                {
                    spinnerRotateStatus = false;

                    // Pointer pops out and back, then the panel drops; ending on Set re-reads the
                    // star total, already cut by five below, so the popup replays with the new
                    // count.
                    mySequence = DOTween.Sequence();
                    mySequence.Append(pointerTransform.DOLocalMove(pointerFinalPos, pointerMoveAnimDuration).SetEase(Ease.OutExpo));
                    mySequence.Append(pointerTransform.DOLocalMove(pointerDefaultPos, pointerMoveAnimDuration));
                    mySequence.Append(panelTransform.DOLocalMoveY(panelDownPosY, panelAnimDuration).SetEase(Ease.InExpo).OnComplete(Set));

                    // Results 1 and 3 add currency1, 2 and 4 add currency2, and 5 unlocks music;
                    // SetCurrency gets old and new totals read from Data before the Add call.
                    if (spinnerRewardNo == 1)
                    {
                        currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + reward1Currency1);
                        frameWorkManager.AddCurrency1(reward1Currency1);
                        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                        {
                        { EventName.SPINNER, EventName.SPINNER_CURRENCY1_PACK1 },
                        });
                    }
                    else if (spinnerRewardNo == 2)
                    {
                        currencyUtility.SetCurrency2(true, Data.currency2, Data.currency2 + reward2Currency2);
                        frameWorkManager.AddCurrency2(reward2Currency2);
                        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                        {
                        { EventName.SPINNER, EventName.SPINNER_CURRENCY2_PACK1 },
                        });
                    }
                    else if (spinnerRewardNo == 3)
                    {
                        currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + reward3Currency1);
                        frameWorkManager.AddCurrency1(reward3Currency1);
                        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                        {
                        { EventName.SPINNER, EventName.SPINNER_CURRENCY1_PACK2 },
                        });
                    }
                    else if (spinnerRewardNo == 4)
                    {
                        currencyUtility.SetCurrency2(true, Data.currency2, Data.currency2 + reward4Currency2);
                        frameWorkManager.AddCurrency2(reward4Currency2);
                        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                        {
                        { EventName.SPINNER, EventName.SPINNER_CURRENCY2_PACK2 },
                        });
                    }
                    else if (spinnerRewardNo == 5)
                    {
                        musicPlayerService.UnLockSpinnerMusic();
                        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                        {
                        { EventName.SPINNER, EventName.SPINNER_MUSIC_PACK },
                        });
                    }
                    // The cash effect and the rewarded event run for every result, including the
                    // music unlock.
                    powerSpawner.SpawnCash(cashRainTransform.position);                    
                    AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
                    {
                    { EventName.SPINNER, EventName.SPINNER_REWARDED },
                    });

                    // One spin costs five stars, and the new total is saved at once.
                    Data.totalStarsWin -= 5;
                    DataService.SaveTotalStarsWin();
                }
            }
        }
        else
        {
            // Idle blade turn whenever the wheel is not spinning, including while the stars
            // animate.
            bladeTransform.Rotate(new Vector3(0, 0, Time.deltaTime * bladeDefaultSpinSpeed));            
        }
    }

    public void Set()
    {
        starsCompleted = Data.totalStarsWin;
        starsCompletedNos.text = starsCompleted + "/5";

        // Reset to the rest angle so each spin starts from the same place.
        spinnerTransform.localEulerAngles = new Vector3(spinnerTransform.localEulerAngles.x, spinnerTransform.localEulerAngles.y, spinnerAngles[0]);
        pointerTransform.localPosition = pointerDefaultPos;

        panelTransform.localPosition = new Vector3(panelTransform.localPosition.x, panelUpPosY, panelTransform.localPosition.z);
        // Star tweens start only once the panel has settled.
        panelTransform.DOLocalMoveY(panelDefaultPosY, panelAnimDuration).SetEase(Ease.OutExpo).OnComplete(StartAnimation);

        // Filled stars start hidden, at the shared start point and at max scale, so each can fly
        // and shrink onto its empty slot.
        foreach (GameObject filledStarGameobject in filledStars)
        {
            filledStarGameobject.SetActive(false);
            filledStarGameobject.transform.localPosition = defaultInitialPos;
            filledStarGameobject.transform.localScale = maxScale;
        }

        Show();
    }

    void StartAnimation()
    {
        Star0();
    }

    /// <summary>
    /// Each Star method animates one filled star onto the matching empty star, and its completion
    /// calls the next; the chain stops at the first star the count does not reach. With three
    /// stars, Star0 to Star2 play and Star3 does nothing, so the wheel never starts.
    /// </summary>
    void Star0()
    {
        if (starsCompleted >= 1)
        {
            int i = 0;
            filledStars[i].SetActive(true);
            filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, starAnimDuration).SetEase(Ease.InExpo);
            // Only the scale tween carries the callback; both tweens share starAnimDuration, so
            // they end together.
            filledStars[i].transform.DOScale(defaultScale, starAnimDuration).SetEase(Ease.InExpo).OnComplete(Star1);
        }        
    }

    void Star1()
    {
        if (starsCompleted >= 2)
        {
            int i = 1;
            filledStars[i].SetActive(true);
            filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, starAnimDuration).SetEase(Ease.InExpo);
            filledStars[i].transform.DOScale(defaultScale, starAnimDuration).SetEase(Ease.InExpo).OnComplete(Star2);
        }       
    }

    void Star2()
    {
        if (starsCompleted >= 3)
        {
            int i = 2;
            filledStars[i].SetActive(true);
            filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, starAnimDuration).SetEase(Ease.InExpo);
            filledStars[i].transform.DOScale(defaultScale, starAnimDuration).SetEase(Ease.InExpo).OnComplete(Star3);
        }        
    }

    void Star3()
    {
        if (starsCompleted >= 4)
        {
            int i = 3;
            filledStars[i].SetActive(true);
            filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, starAnimDuration).SetEase(Ease.InExpo);
            filledStars[i].transform.DOScale(defaultScale, starAnimDuration).SetEase(Ease.InExpo).OnComplete(Star4);
        }       
    }

    void Star4()
    {
        if (starsCompleted >= 5)
        {
            int i = 4;
            filledStars[i].SetActive(true);
            filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, starAnimDuration).SetEase(Ease.InExpo);
            // Completing the fifth star is the only path to StartSpinner.
            filledStars[i].transform.DOScale(defaultScale, starAnimDuration).SetEase(Ease.InExpo).OnComplete(StartSpinner);
        }
    }

    void StartSpinner()
    {
        // Integer Random.Range excludes the max, so each draw hits its target once in 1000, 100,
        // 10 and 5. The checks run in order, giving results 5, 4, 3, 2 and 1 about 0.1, 1, 9.9,
        // 17.8 and 71.2 percent of the time.
        int randomSpecialNo = Random.Range(0, 1000);
        int randomBigNo = Random.Range(0, 100);
        int randomMediumNo = Random.Range(0, 10);
        int randomSmallNo = Random.Range(0, 5);

        if(randomSpecialNo == 333)
        {
            spinnerRewardNo = 5;
            spinnerSelectedAngle = spinnerAngles[spinnerRewardNo];
        }
        else if(randomBigNo == 33)
        {
            spinnerRewardNo = 4;
            spinnerSelectedAngle = spinnerAngles[spinnerRewardNo];
        }
        else if(randomMediumNo == 3)
        {
            spinnerRewardNo = 3;
            spinnerSelectedAngle = spinnerAngles[spinnerRewardNo];
        }
        else if (randomSmallNo == 1)
        {
            spinnerRewardNo = 2;
            spinnerSelectedAngle = spinnerAngles[spinnerRewardNo];
        }
        else
        {
            spinnerRewardNo = 1;
            spinnerSelectedAngle = spinnerAngles[spinnerRewardNo];
        }

        // Four or five passes of the target before stopping.
        spinNos = Random.Range(4, 6);
        spinnerRotateStatus = true;
    }

    void OnYeaButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.SPINNER, new Dictionary<string, object>()
        {
        { EventName.SPINNER, EventName.SPINNER_YEA },
        });

        powerSpawner.DeactivateCash();

        // Killing the sequence stops its pending call to Set, so the panel hides rather than
        // reopening; clearing the flag also halts a spin still running, and since payment happens
        // only when the pass count reaches zero, that spin pays nothing.
        mySequence.Kill();
        spinnerRotateStatus = false;
        // Hide runs once the panel has dropped.
        panelTransform.DOLocalMoveY(panelDownPosY, panelAnimDuration).SetEase(Ease.InExpo).OnComplete(Hide);
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
