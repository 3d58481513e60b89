using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Level-won popup; Set shows the level's game cash, the stars earned, the chapter's shade bonus and
/// the total, and pays the total into currency1. Each button logs its choice under the WIN_SCREEN
/// event.
/// </summary>
public class WinGamePopup : MonoBehaviour
{
    public FrameworkManager frameworkManager;
    public HeyzapManager heyzapManager;
    public Currency currencyUtility;
    public DialogueScript dialogue;

    /// <summary>
    /// One bonus per chapter, indexed by the chapter index.
    /// </summary>
    public List<int> shadeBonus;

    public Text gameCashValue;
    public Text shadeBonusValue;
    public Text totalValue;

    /// <summary>
    /// One star each for level completed, 70% health and 90% of enemies destroyed.
    /// </summary>
    public List<GameObject> stars;

    public Button backToLevelButton;
    public Button restartButton;
    public Button nextLevelButton;
    public Button doubleCashButton;

    int totalCash;
    bool doubleCashPaid;

    void Awake()
    {
        backToLevelButton.onClick.AddListener(OnMenuButtonClicked);
        restartButton.onClick.AddListener(OnRestartButtonClicked);
        nextLevelButton.onClick.AddListener(OnNextLevelButtonClicked);
        doubleCashButton.onClick.AddListener(OnDoubleCashButtonClicked);
    }

    public void Set(int cash, int starsWon, int chapterIndex)
    {
        totalCash = cash + shadeBonus[chapterIndex];

        gameCashValue.text = cash.ToString();
        shadeBonusValue.text = shadeBonus[chapterIndex].ToString();
        totalValue.text = totalCash.ToString();

        for (int i = 0; i < stars.Count; i++)
        {
            stars[i].SetActive(i < starsWon);
        }

        // A new win can be doubled once.
        doubleCashPaid = false;
        doubleCashButton.interactable = true;

        // Data.currency1 is read before AddCurrency1, so the counter runs from the old balance.
        currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + totalCash);
        frameworkManager.AddCurrency1(totalCash);

        Show();
    }

    /// <summary>
    /// Called once the double-cash video has been watched: pays the total again, once per win.
    /// </summary>
    public void VideoAdShown()
    {
        if (doubleCashPaid)
            return;

        doubleCashPaid = true;
        doubleCashButton.interactable = false;
        currencyUtility.SetCurrency1(true, Data.currency1, Data.currency1 + totalCash);
        frameworkManager.AddCurrency1(totalCash);

        LogEvent(EventName.WIN_DOUBLE_COMPLETED);
    }

    void OnMenuButtonClicked()
    {
        LogEvent(EventName.WIN_MAIN_MENU);
        frameworkManager.BackToLevelScreen();
        // Interstitials are skipped for players who bought ad removal.
        if (!Data.adsBuy)
            heyzapManager.ShowInterstitial();
        Hide();
    }

    void OnRestartButtonClicked()
    {
        LogEvent(EventName.WIN_RESTART);
        frameworkManager.RestartLevel();
        if (!Data.adsBuy)
            heyzapManager.ShowInterstitial();
        Hide();
    }

    void OnNextLevelButtonClicked()
    {
        LogEvent(EventName.WIN_NEXT_LEVEL);
        frameworkManager.PlayNextLevel();
        Hide();
    }

    void OnDoubleCashButtonClicked()
    {
        LogEvent(EventName.WIN_DOUBLE);

        // The ad id is set before the video is requested, so the watched video pays the double.
        Data.adId = AdId.DOUBLE_CASH;
        if (heyzapManager.ShowRewardedVideo())
        {
            LogEvent(EventName.WIN_DOUBLE_AVAILABLE);
        }
        else
        {
            LogEvent(EventName.WIN_DOUBLE_NOT_AVAILABLE);
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.CHECK_INTERNET_CONNECTION));
        }
    }

    void LogEvent(string value)
    {
        AnalyticsEvent.Custom(EventName.WIN_SCREEN, new Dictionary<string, object> { { EventName.WIN_SCREEN, value } });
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
