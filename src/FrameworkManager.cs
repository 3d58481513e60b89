/*
 * Coordinates screens and saved progress. On start it loads the persisted values into the static
 * Data store, then sets language and text, refreshes currency and shows the daily reward panel.
 * Other code calls its public methods, which forward to GameManager and the popups, update Data
 * and save currency, unlocks and stars through DataService as they change. A won level takes two
 * calls in order: InstantLevelWin scores and saves the stars, then LevelWin shows them.
 */
using UnityEngine;
using UnityEngine.Analytics;
using VoxelBusters.NativePlugins;

public class FrameworkManager : MonoBehaviour
{
    public UpdateText updateText;
    public MainMenuScreen mainMenuScreen;
    public GameManager gameManager;
    public LevelScreen levelScreen;
    public LoseGamePopup loseGamePopup;
    public WinGamePopup winPopup;
    public ShopPopup shopPopup;
    public Language language;
    public DailyRewardService dailyRewardService;

    /// <summary>The stars of the last won run, which the win popup shows.</summary>
    int levelStarsWon;

    void Awake()
    {
        AnalyticsEvent.GameStart();
        // This must run first, because the gameStartCount check and the currency refresh below
        // read Data fields that only these loads fill.
        ProcessDatabase();
        LocalizationService.AssignLanguageOnGameStart();
        updateText.Set();
        if (Data.gameStartCount == 1)
        {
            language.FirstTimeGameStart();
        }

        mainMenuScreen.UpdateCurrency();
        dailyRewardService.ShowDailyRewardPanel();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means the handler is not called while this
    /// component is disabled.
    /// </summary>
    void OnEnable()
    {
        NotificationService.DidLaunchWithLocalNotificationEvent += DidLaunchWithLocalNotificationEvent;
    }

    void OnDisable()
    {
        NotificationService.DidLaunchWithLocalNotificationEvent -= DidLaunchWithLocalNotificationEvent;
    }

    void DidLaunchWithLocalNotificationEvent(CrossPlatformNotification _notification)
    {
        AnalyticsEvent.Custom(EventName.NOTIFICATION_LAUNCH);
    }

    void ProcessDatabase()
    {
        DataService.LoadGameStartCount();
        DataService.LoadLanguage();
        DataService.LoadCurrency1();
        DataService.LoadCurrency2();
        DataService.LoadLevelLockArray();
        DataService.LoadLevelStarsArray();
        DataService.LoadTotalStarsWin();
        DataService.LoadAdsBuy();
        DataService.LoadMusicPackBuy();
        DataService.LoadRoyalPackBuy();
    }

    public void AddCurrency1(int amount)
    {
        // There is no range check, so a negative amount lowers the balance; each change is saved
        // and shown at once.
        Data.currency1 += amount;
        DataService.SaveCurrency1();
        mainMenuScreen.UpdateCurrency();
    }

    public void AddCurrency2(int amount)
    {
        Data.currency2 += amount;
        DataService.SaveCurrency2();
        mainMenuScreen.UpdateCurrency();
    }

    public void LevelButtonClicked()
    {
        gameManager.PlayGame();
    }

    public void BackToLevelScreen()
    {
        gameManager.QuitGame();
        levelScreen.Set();
    }

    public void InstantLevelWin()
    {
        // The last level has no next level to unlock; with 60 levels, for example, index 59 skips
        // this step.
        if (Data.totalLevelIndex < Data.totalNoOfLevels - 1) { 
            Data.levelLockArray[Data.totalLevelIndex + 1] = false;
            DataService.SaveLevelLockArray();
        }

        // Stars are rebuilt from zero: one for the win, one if health is at least 70% of its start
        // value, and one if at least 90% of spawned enemies were destroyed. For example, a total
        // health of 200 needs 140, and 20 enemies need 18 kills.
        int bestStars = Data.levelStarsArray[Data.totalLevelIndex];
        Data.levelStarsArray[Data.totalLevelIndex] = 0;
        Data.levelStarsArray[Data.totalLevelIndex]++;
        float playerCarHealthPercent = (Data.playerCarTotalHealthUtitility / 100f) * 70f;
        if (Data.playerCarHealthUtility >= playerCarHealthPercent) {
            Data.levelStarsArray[Data.totalLevelIndex]++;
        }
        float destroyedEnemyPercent = (Data.totalEnemyGenerated / 100f) * 90f;
        if (Data.totalEnemyDestroyed >= destroyedEnemyPercent) {
            Data.levelStarsArray[Data.totalLevelIndex]++;
        }
        // The level keeps its best run, and only stars above that best are added to the total.
        levelStarsWon = Data.levelStarsArray[Data.totalLevelIndex];
        Data.levelStarsArray[Data.totalLevelIndex] = Mathf.Max(bestStars, levelStarsWon);
        DataService.SaveLevelStarsArray();

        // Only the improvement is added: a best of 2 and a 3-star run add 1, while a 1-star run
        // adds 0.
        Data.totalStarsWin += Data.levelStarsArray[Data.totalLevelIndex] - bestStars;
        DataService.SaveTotalStarsWin();
    }

    public void LevelWin()
    {
        // Only InstantLevelWin sets levelStarsWon, so without that call first the popup shows an
        // earlier run's stars.
        winPopup.Set(Data.playerCashEarnedInGameUtility, levelStarsWon, Data.chapterIndex);
        gameManager.LevelWin();
    }

    public void RestartLevel()
    {
        gameManager.RestartGame();
    }

    public void PlayNextLevel()
    {
        // On the final level there is no next level, so the same level restarts.
        if(Data.totalLevelIndex >= (Data.totalNoOfLevels - 1))
        {
            RestartLevel();
        }
        else
        {
            // Each chapter holds levels 0 to 14: after level 14 of chapter 1 comes level 0 of
            // chapter 2, while totalLevelIndex keeps counting across chapters.
            if(Data.levelIndex == 14)
            {
                Data.levelIndex = 0;
                Data.chapterIndex++;
            }
            else
            {
                Data.levelIndex++;
            }
            Data.totalLevelIndex++;
            gameManager.PlayGame();
        }
    }

    public void LevelLose()
    {
        loseGamePopup.Set();
        gameManager.LoseGame();
    }

    public void RestartGameAfterLose()
    {
        gameManager.RestartGameAfterLose();
    }

    public void ReviveGameAfterLose()
    {
        gameManager.ReviveGameAfterLose();
    }

    public bool GemRevive()
    {
        // A revive costs 5 of currency2; with fewer, nothing changes and the method returns false.
        if(Data.currency2 >= 5)
        {
            Data.currency2 -= 5;
            DataService.SaveCurrency2();
            mainMenuScreen.UpdateCurrency();
            return true;
        }
        return false;
    }
}
