/*
 * Runs a language picker panel: thirteen buttons each switch the game's localization, store the
 * chosen index in Data.languageNo, save it, reschedule local notifications and log an analytics
 * event. Data.languageNo also drives what the panel shows, since UpdateTick turns on the matching
 * tick object and Update moves the glow onto the matching button every frame. The panel slides in
 * from the right whenever the object is enabled and slides out to the left before Hide deactivates
 * it, so ShowView and the close button form the open and close pair.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Must sit on the popup's root object, because Show and Hide toggle this gameObject and that
/// toggling is what fires the slide-in in OnEnable.
/// </summary>
public class LanguagePopup : MonoBehaviour
{
    /// <summary>
    /// Its Set is called right after each Assign call, so it runs once the new language is already
    /// in place.
    /// </summary>
    [SerializeField] public UpdateText     updateText;
    [SerializeField] public Button         closeButton;

    [SerializeField] public Transform      panelTransform;
    /// <summary>
    /// Shared by the slide-in and slide-out tweens, in seconds as DOTween durations are.
    /// </summary>
    [SerializeField] public float          panelAnimDuration;
    /// <summary>
    /// Local X positions: the panel starts at panelRightPosX, rests at panelDefaultPosX and leaves
    /// toward panelLeftPosX, so it always crosses right to left.
    /// </summary>
    [SerializeField] public float          panelRightPosX;
    [SerializeField] public float          panelDefaultPosX;
    [SerializeField] public float          panelLeftPosX;

    [SerializeField] public Transform      buttonGlowTransform;
    /// <summary>
    /// Indexed by Data.languageNo, so entry n must be the button for LocalizationLanguage value n;
    /// with fewer than 13 entries, Update throws every frame once a higher language is chosen.
    /// </summary>
    [SerializeField] public List<Transform> languageButtonsTransform;

    [SerializeField] public Button englishButton;
    [SerializeField] public Button arabicButton;
    [SerializeField] public Button germanButton;
    [SerializeField] public Button spanishButton;
    [SerializeField] public Button frenchButton;
    [SerializeField] public Button italianButton;
    [SerializeField] public Button portugueseButton;
    [SerializeField] public Button chineseSimplifiedButton;
    [SerializeField] public Button chineseTraditionalButton;
    [SerializeField] public Button russianButton;
    [SerializeField] public Button koreanButton;
    [SerializeField] public Button japaneseButton;
    [SerializeField] public Button turkishButton;

    /// <summary>
    /// Follows the same index rule as languageButtonsTransform: tickObj[n] is the tick for language
    /// n, and UpdateTick needs every entry to be non-null.
    /// </summary>
    [SerializeField] public List<GameObject> tickObj; // Made of gameobjects

    /// <summary>
    /// Awake runs once per object, so each listener is attached once however often the popup is
    /// hidden and shown; attaching them in OnEnable would stack duplicates.
    /// </summary>
    private void Awake()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);

        englishButton.onClick.AddListener(OnEnglishButtonClicked);
        arabicButton.onClick.AddListener(OnArabicButtonClicked);
        germanButton.onClick.AddListener(OnGermanButtonClicked);
        spanishButton.onClick.AddListener(OnSpanishButtonClicked);
        frenchButton.onClick.AddListener(OnFrenchButtonClicked);
        italianButton.onClick.AddListener(OnItalianButtonClicked);
        portugueseButton.onClick.AddListener(OnPortugueseButtonClicked);
        chineseSimplifiedButton.onClick.AddListener(OnChineseSimplifiedButtonClicked);
        chineseTraditionalButton.onClick.AddListener(OnChineseTraditionalButtonClicked);
        russianButton.onClick.AddListener(OnRussianButtonClicked);
        koreanButton.onClick.AddListener(OnKoreanButtonClicked);
        japaneseButton.onClick.AddListener(OnJapaneseButtonClicked);
        turkishButton.onClick.AddListener(OnTurkishButtonClicked);
    }

    /// <summary>
    /// Copies the selected button's world position every frame, so the glow stays on that button
    /// even if the button moves.
    /// </summary>
    void Update()
    {
        buttonGlowTransform.position = languageButtonsTransform[Data.languageNo].position;
    }

    /// <summary>
    /// Unity calls this on every activation, so each Show restarts the entrance: X snaps to
    /// panelRightPosX with Y and Z kept, and OutExpo eases it to panelDefaultPosX, fast at first
    /// and slow at the end. The tick is refreshed here so it matches Data.languageNo on every
    /// opening.
    /// </summary>
    private void OnEnable()
    {
        panelTransform.localPosition = new Vector3(panelRightPosX, panelTransform.localPosition.y, panelTransform.localPosition.z);

        panelTransform.DOLocalMoveX(panelDefaultPosX, panelAnimDuration).SetEase(Ease.OutExpo);

        UpdateTick();
    }

    /// <summary>
    /// Activating the object triggers OnEnable and its slide-in.
    /// </summary>
    public void ShowView()
    {
        Show();
    }

    /// <summary>
    /// Hide is deferred to OnComplete so the object stays active until the InExpo slide to
    /// panelLeftPosX ends; deactivating at once would hide the panel before it moved.
    /// </summary>
    private void OnCloseButtonClicked()
    {
        panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration).SetEase(Ease.InExpo).OnComplete(Hide);
    }

    private void OnOkButtonClicked()
    {
        Hide();
    }

    /// <summary>
    /// Turns every tick off, then turns on only tickObj[Data.languageNo], so exactly one tick
    /// shows; for example, Japanese (11) leaves only tickObj[11] active.
    /// </summary>
    private void UpdateTick()
    {
        foreach (var item in tickObj)
        {
            item.SetActive(false);
        }

        tickObj[Data.languageNo].SetActive(true);
    }

    /// <summary>
    /// Each language handler runs the same steps in the same order, and they differ only in the
    /// Assign call, the LocalizationLanguage value and the analytics value.
    /// </summary>
    private void OnEnglishButtonClicked()
    {
        LocalizationService.AssignEnglish();

        // Runs after AssignEnglish, so the refresh happens with the new language already assigned.
        updateText.Set();

        // Update and UpdateTick read this field, so the glow moves on the next frame and the tick
        // moves at the end of this handler.
        Data.languageNo = LocalizationLanguage.ENGLISH;

        // Called only after Data.languageNo holds the new value.
        DataService.SaveLanguage();

        // All pending local notifications are cancelled before the 24-hour one is scheduled, so
        // earlier queued ones are replaced rather than left alongside it.
        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        // Logs a Unity Analytics custom event whose single parameter, keyed by EventName.LANGUAGE,
        // names the chosen language.
        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.ENGLISH }
        });

        UpdateTick();
    }

    private void OnArabicButtonClicked()
    {
        LocalizationService.AssignArabic();

        updateText.Set();

        // Arabic is index 1, so tickObj[1] and languageButtonsTransform[1] become the active tick
        // and the glow target.
        Data.languageNo = LocalizationLanguage.ARABIC;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.ARABIC }
        });

        UpdateTick();
    }

    private void OnGermanButtonClicked()
    {
        LocalizationService.AssignGerman();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.GERMAN;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.GERMAN }
        });

        UpdateTick();
    }

    private void OnSpanishButtonClicked()
    {
        LocalizationService.AssignSpanish();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.SPANISH;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.SPANISH }
        });

        UpdateTick();
    }

    private void OnFrenchButtonClicked()
    {
        LocalizationService.AssignFrench();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.FRENCH;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.FRENCH }
        });

        UpdateTick();
    }

    private void OnItalianButtonClicked()
    {
        LocalizationService.AssignItalian();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.ITALIAN;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.ITALIAN }
        });

        UpdateTick();
    }

    private void OnPortugueseButtonClicked()
    {
        LocalizationService.AssignPortuguese();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.PORTUGUESE;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.PORTUGUESE }
        });

        UpdateTick();
    }

    private void OnChineseSimplifiedButtonClicked()
    {
        LocalizationService.AssignChineseSimplified();

        updateText.Set();

        // Chinese Simplified and Traditional are separate entries, 7 and 8, and each has its own
        // button, tick and Assign call.
        Data.languageNo = LocalizationLanguage.CHINESE_SIMPLIFIED;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.CHINESE_SIMPLIFIED }
        });

        UpdateTick();
    }

    private void OnChineseTraditionalButtonClicked()
    {
        LocalizationService.AssignChineseTraditional();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.CHINESE_TRADITIONAL;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.CHINESE_TRADITIONAL }
        });

        UpdateTick();
    }

    private void OnRussianButtonClicked()
    {
        LocalizationService.AssignRussian();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.RUSSIAN;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.RUSSIAN }
        });

        UpdateTick();
    }

    private void OnKoreanButtonClicked()
    {
        LocalizationService.AssignKorean();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.KOREAN;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.KOREAN }
        });

        UpdateTick();
    }

    private void OnJapaneseButtonClicked()
    {
        LocalizationService.AssignJapanese();

        updateText.Set();

        Data.languageNo = LocalizationLanguage.JAPANESE;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.JAPANESE }
        });

        UpdateTick();
    }

    private void OnTurkishButtonClicked()
    {
        LocalizationService.AssignTurkish();

        updateText.Set();

        // Turkish is 12, the highest index, so tickObj and languageButtonsTransform need at least
        // 13 entries for this UpdateTick and for the next Update.
        Data.languageNo = LocalizationLanguage.TURKISH;

        DataService.SaveLanguage();

        NotificationScript.CancelAllLocalNotifications();
        NotificationScript.SetTwentyFourHourNotification();

        AnalyticsEvent.Custom(EventName.LANGUAGE, new Dictionary<string, object>
        {
            { EventName.LANGUAGE, EventName.TURKISH }
        });

        UpdateTick();
    }

    /// <summary>
    /// Activating the object fires OnEnable, which resets the panel and animates it in.
    /// </summary>
    private void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Reached from the close tween's OnComplete, and the next Show starts again from
    /// panelRightPosX.
    /// </summary>
    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
