/*
 * Runs the rate-the-game popup. Enabling the object slides the panel in from the right. When that
 * slide finishes, a cash rain starts along with five star animations, each started by the previous
 * one's completion, and the car animation is triggered at the last star. Close and later slide the
 * panel left and deactivate the object. Yes opens the link and grants the reward after a delay.
 * Data.rateStatus, mirrored to Easy Save storage by the two static methods, guards every grant.
 */
using DG.Tweening;
using Doozy.Engine.UI;
using Doozy.Engine.Utils.ColorModels;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class RatePopup : MonoBehaviour
{
    [Header("OUTLETS")]
    public FrameworkManager frameworkManager;
    public Currency currencyUtility;
    public CarAnimation carAnimation;
    public CanvasPowerSpawner powerSpawner;

    [Header("SHARE IMAGE")]
    public string link;

    [Header("REWARD SYSTEM")]
    public float rewardDuration;
    public int currency1Reward;
    public int currency2Reward;
    public GameObject claimedObj;

    [Header("PANEL ANIMATION")]
    public Transform panelTransform;
    public float panelAnimDuration;
    public float panelRightPosX;
    public float panelDefaultPosX;
    public float panelLeftPosX;

    [Header("PICTURE ANIMATION")]
    public float animDuration;
    public List<GameObject> emptyStars;
    public List<GameObject> filledStars;
    public Vector3 defaultInitialPos;
    public Vector3 maxScale;
    public Vector3 defaultScale;

    [Header("CASH RAIN")]
    public Transform cashRainTransform;

    [Header("BUTTONS")]
    public Button closeButton;
    public Button laterButton;
    public Button yesButton;

    /// <summary>
    /// Runs once before the first OnEnable, so the listeners are not added again when the popup
    /// reopens. The claimed marker appears at startup when storage already says the reward was
    /// taken.
    /// </summary>
    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        yesButton.onClick.AddListener(OnYesButtonClicked);
        laterButton.onClick.AddListener(OnLaterButtonClicked);

        LoadRateStatus();
        if (Data.rateStatus)
        {
            claimedObj.SetActive(true);
        }
    }

    void OnEnable()
    {
        // Resetting to the right on every enable is what lets the slide-in replay, since closing
        // leaves the panel at panelLeftPosX.
        panelTransform.localPosition = new Vector3(panelRightPosX, panelTransform.localPosition.y, panelTransform.localPosition.z);

        panelTransform.DOLocalMoveX(panelDefaultPosX, panelAnimDuration)
            .SetEase(Ease.OutExpo)
            .OnComplete(() => StartAnimation());

        // Hides each filled star and returns it to defaultInitialPos at maxScale, so the star
        // sequence starts from the same pose on every open.
        foreach (var item in filledStars)
        {
            item.SetActive(false);
            item.transform.localPosition = defaultInitialPos;
            item.transform.localScale = maxScale;
        }
    }

    private void StartAnimation()
    {
        powerSpawner.SpawnCash(cashRainTransform.position);
        Star0();
    }

    /// <summary>
    /// Each StarN reveals filledStars[N], moves it onto emptyStars[N]'s local position and shrinks
    /// it to defaultScale. The scale tween's completion starts the next star, so both lists need at
    /// least five entries. With animDuration 0.4, the fifth star starts 1.6 s after the first.
    /// </summary>
    private void Star0()
    {
        int i = 0;
        filledStars[i].SetActive(true);
        filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, animDuration).SetEase(Ease.InExpo);
        filledStars[i].transform.DOScale(defaultScale, animDuration).SetEase(Ease.InExpo).OnComplete(() => Star1());
    }

    private void Star1()
    {
        int i = 1;
        filledStars[i].SetActive(true);
        filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, animDuration).SetEase(Ease.InExpo);
        filledStars[i].transform.DOScale(defaultScale, animDuration).SetEase(Ease.InExpo).OnComplete(() => Star2());
    }

    private void Star2()
    {
        int i = 2;
        filledStars[i].SetActive(true);
        filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, animDuration).SetEase(Ease.InExpo);
        filledStars[i].transform.DOScale(defaultScale, animDuration).SetEase(Ease.InExpo).OnComplete(() => Star3());
    }

    private void Star3()
    {
        int i = 3;
        filledStars[i].SetActive(true);
        filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, animDuration).SetEase(Ease.InExpo);
        filledStars[i].transform.DOScale(defaultScale, animDuration).SetEase(Ease.InExpo).OnComplete(() => Star4());
    }

    private void Star4()
    {
        int i = 4; 
        filledStars[i].SetActive(true);
        filledStars[i].transform.DOLocalMove(emptyStars[i].transform.localPosition, animDuration).SetEase(Ease.InExpo);
        filledStars[i].transform.DOScale(defaultScale, animDuration).SetEase(Ease.InExpo);

        // Runs when the last star's tweens start, not when they finish.
        carAnimation.Set();
    }

    /// <summary>
    /// Shows the popup even when the reward was already claimed, unlike SetIfNotClaimed.
    /// </summary>
    public void ShowView()
    {
        Show();
    }

    /// <summary>
    /// Re-reads the stored status so a claim saved elsewhere is seen. Returns false and stays
    /// hidden when already rated; otherwise shows the popup and returns true.
    /// </summary>
    public bool SetIfNotClaimed()
    {
        LoadRateStatus();

        if (Data.rateStatus)
        {
            return false;
        }

        Show();
        return true;
    }

    /// <summary>
    /// Close and later differ only in the analytics value they log.
    /// </summary>
    private void OnCloseButtonClicked()
    {
        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_RATE_CROSS},
        };

        AnalyticsEvent.Custom(eventName, eventData);

        carAnimation.CarOut();
        powerSpawner.DeactivateCash();

        // Hide runs from the completion callback, so the panel is seen leaving before the object
        // is deactivated.
        panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration)
            .SetEase(Ease.InExpo)
            .OnComplete(() => Hide());

    }

    private void OnLaterButtonClicked()
    {
        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_RATE_LATER},
        };

        AnalyticsEvent.Custom(eventName, eventData);

        carAnimation.CarOut();
        powerSpawner.DeactivateCash();

        panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration)
            .SetEase(Ease.InExpo)
            .OnComplete(() => Hide());
    }

    private void OnYesButtonClicked()
    {
        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_RATE_YEA},
        };

        AnalyticsEvent.Custom(eventName, eventData);

        Application.OpenURL(link);

        // Each tap schedules another GiveReward, but the rateStatus check inside it lets only the
        // first one pay out.
        Invoke(nameof(GiveReward), rewardDuration);

        powerSpawner.SpawnCash(cashRainTransform.position);
    }

    private void GiveReward()
    {
        if (!Data.rateStatus)
        {
            // Data.currency1 is read before the framework calls below, so with 100 coins and a
            // reward of 50 the display gets 100 and 150.
            currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + currency1Reward);
            currencyUtility.SetCurrency2(true, Data.currency2, Data.currency2 + currency2Reward);

            frameworkManager.AddCurrency1(currency1Reward);
            frameworkManager.AddCurrency2(currency2Reward);

            // Saving the flag stops later scheduled calls and future SetIfNotClaimed calls from
            // granting again.
            SetRateStatusTrue();

            claimedObj.SetActive(true);
        }
    }

    private void Show()
    {
        this.gameObject.SetActive(true);

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_RATE_SHOW},
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// When no key is stored yet, the current in-memory value is saved so the key exists from then
    /// on; otherwise the stored value replaces it.
    /// </summary>
    public static void LoadRateStatus()
    {
        if (ES3.KeyExists(ESKey.RATE_STATUS))
        {
            Data.rateStatus = ES3.Load(ESKey.RATE_STATUS, Data.rateStatus);
        }
        else
        {
            ES3.Save(ESKey.RATE_STATUS, Data.rateStatus);
        }
    }

    public static void SetRateStatusTrue()
    {
        Data.rateStatus = true;
        ES3.Save(ESKey.RATE_STATUS, Data.rateStatus);
    }
}
