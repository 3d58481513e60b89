/*
 * Runs the share popup. Enabling the object slides the panel in from the right with the picture
 * enlarged, then shrinks the picture and starts a cash rain. Yes builds a native share sheet with
 * text and an image. When the sheet reports back, one currency reward is granted if
 * Data.shareStatus is still false, and that flag is saved with Easy Save. Close and later log
 * their event, stop the cash and slide the panel out before deactivating the object.
 */
using DG.Tweening;
using Doozy.Engine.UI;
using Doozy.Engine.Utils.ColorModels;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class SharePopup : MonoBehaviour
{
    [Header("SHARE IMAGE")]
    public string shareString;
    public Texture2D imageTexture;

    [Header("OUTLETS")]
    public FrameworkManager frameworkManager;
    public Currency currencyUtility;
    public CanvasPowerSpawner powerSpawner;

    [Header("REWARD SYSTEM")]
    public int currency1Reward;
    public GameObject claimedObj;

    [Header("PANEL ANIMATION")]
    public Transform panelTransform;
    public float panelAnimDuration;
    public float panelRightPosX;
    public float panelDefaultPosX;
    public float panelLeftPosX;

    [Header("PICTURE ANIMATION")]
    public Transform pictureTransform;
    public float pictureAnimDuration;
    public Vector3 pictureLargeSize;
    public Vector3 pictureDefaultSize;

    [Header("CASH RAIN")]
    public Transform cashRainTransform;

    [Header("BUTTONS")]
    public Button closeButton;
    public Button laterButton;
    public Button yesButton;

    /// <summary>
    /// Listeners are added once here, before the first OnEnable. The claimed marker shows at
    /// startup when the share reward was already taken.
    /// </summary>
    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        yesButton.onClick.AddListener(OnYesButtonClicked);
        laterButton.onClick.AddListener(OnLaterButtonClicked);
        
        LoadShareStatus();
        if (Data.shareStatus)
        {
            claimedObj.SetActive(true);
        }
    }

    void OnEnable()
    {
        panelTransform.localPosition = new Vector3(panelRightPosX, panelTransform.localPosition.y, panelTransform.localPosition.z);

        // The picture is set large before the slide so StartAnimation can scale it back down each
        // time the popup opens.
        pictureTransform.localScale = pictureLargeSize;
        panelTransform.DOLocalMoveX(panelDefaultPosX, panelAnimDuration)
            .SetEase(Ease.OutExpo)
            .OnComplete(() => StartAnimation());
    }

    private void StartAnimation()
    {
        pictureTransform.DOScale(pictureDefaultSize, pictureAnimDuration);
        powerSpawner.SpawnCash(cashRainTransform.position);
    }

    public void ShowView()
    {
        Show();
    }

    /// <summary>
    /// Reloads the stored flag, then shows the popup and returns true only when the share reward
    /// has not been claimed.
    /// </summary>
    public bool SetIfNotClaimed()
    {
        LoadShareStatus();

        if (Data.shareStatus)
        {
            return false;
        }

        Show();
        return true;
    }

    private void OnCloseButtonClicked()
    {
        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_SHARE_CROSS},
        };

        AnalyticsEvent.Custom(eventName, eventData);

        powerSpawner.DeactivateCash();

        // Hide waits for the slide-out; OnEnable puts the panel back at panelRightPosX on the next
        // open.
        panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration)
            .SetEase(Ease.InExpo)
            .OnComplete(() => Hide());

    }

    private void OnLaterButtonClicked()
    {
        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_SHARE_LATER},
        };

        AnalyticsEvent.Custom(eventName, eventData);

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
            {EventName.SOCIAL, EventName.SOCIAL_SHARE_YEA},
        };

        AnalyticsEvent.Custom(eventName, eventData);

        ShareSheet _shareSheet = new ShareSheet();
        // The text is the localized string for LocalizationKey.NAME_OF_NOTIFICATION, then " -> ",
        // then shareString.
        _shareSheet.Text = LocalizationService.GetLocalLanguage(LocalizationKey.NAME_OF_NOTIFICATION) + " -> " + shareString;
        _shareSheet.AttachImage(imageTexture);

        // Anchors the sheet's popover to the last touch before the sheet is shown.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);

        powerSpawner.SpawnCash(cashRainTransform.position);
    }

    /// <summary>
    /// _result is not read, so any reported outcome grants the reward. The shareStatus check and
    /// the save below limit it to once across sessions. Data.currency1 is read for the display
    /// before AddCurrency1 runs, giving 200 and 220 for 200 coins and a reward of 20.
    /// </summary>
    private void FinishedSharing(eShareResult _result)
    {
        if (!Data.shareStatus)
        {
            currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + currency1Reward);

            frameworkManager.AddCurrency1(currency1Reward);

            SetShareStatusTrue();

            claimedObj.SetActive(true);
        }
    }

    private void Show()
    {
        this.gameObject.SetActive(true);

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_SHARE_SHOW},
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the stored flag when the key exists; otherwise writes the in-memory value so the key
    /// exists afterwards.
    /// </summary>
    public static void LoadShareStatus()
    {
        if (ES3.KeyExists(ESKey.SHARE_STATUS))
        {
            Data.shareStatus = ES3.Load(ESKey.SHARE_STATUS, Data.shareStatus);
        }
        else
        {
            ES3.Save(ESKey.SHARE_STATUS, Data.shareStatus);
        }
    }

    public static void SetShareStatusTrue()
    {
        Data.shareStatus = true;
        ES3.Save(ESKey.SHARE_STATUS, Data.shareStatus);
    }
}
