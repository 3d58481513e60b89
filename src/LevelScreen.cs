/*
 * Shows the levels of the chapter in Data.chapterIndex with lock overlays and earned stars, and
 * starts an unlocked level through FrameworkManager. A button's global lock-array entry is its
 * position plus chapterIndex times levelsPerChapter. The back button re-runs ChapterScreen.Set so
 * chapter progress is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class LevelScreen : MonoBehaviour
{
    [System.Serializable]
    public class Level
    {
        public Button levelButton;
        public GameObject lockObj;
        public List<GameObject> fillStars;
    }

    public FrameworkManager frameworkManager;
    public ChapterScreen chapterScreen;
    public RoadMove roadMove;
    public RoadMove roadRightMove;
    public RoadMove roadLeftMove;
    public DialogueScript dialogue;
    public List<Level> level;

    public Button backButton;

    private void Awake()
    {
        for (int i = 0; i < level.Count; i++)
        {
            // Per-iteration copy so each listener receives its own level position.
            int tempIndex = i;
            level[i].levelButton.onClick.AddListener(() => OnLevelButtonClicked(tempIndex));
        }
        backButton.onClick.AddListener(OnBackButtonClicked);
    }

    private void OnEnable()
    {
        roadMove.SetSpeedForUI();
        roadRightMove.SetSpeedForUI();
        roadLeftMove.SetSpeedForUI();
    }

    public void Set()
    {
        SetLocks();
        Show();
    }

    private void SetLocks()
    {
        for (int i = 0; i < Data.levelsPerChapter; i++)
        {
            // Offset into the flat per-level arrays: with chapterIndex 1 and levelsPerChapter 15,
            // button 4 reads entry 19.
            int lockArrayIndex = i + Data.chapterIndex * Data.levelsPerChapter;

            if (Data.levelLockArray[lockArrayIndex])
            {
                level[i].lockObj.SetActive(true);
            }
            else
            {
                level[i].lockObj.SetActive(false);

                // All three stars are cleared first, so a reused button shows no stars left from
                // another chapter. fillStars needs at least three entries and at least as many as
                // the stored star count.
                for (int j = 0; j < 3; j++)
                {
                    level[i].fillStars[j].SetActive(false);
                }

                for (int k = 0; k < Data.levelStarsArray[lockArrayIndex]; k++)
                {
                    level[i].fillStars[k].SetActive(true);
                }
            }
        }
    }

    public void OnLevelButtonClicked(int index)
    {
        // Set before the lock check, so it changes even when the click only opens the dialogue;
        // levelIndex is set only for an unlocked level.
        Data.totalLevelIndex = index + Data.chapterIndex * Data.levelsPerChapter;

        if(level[index].lockObj.activeSelf)
        {
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.COMPLETE_PREV_LEVEL));
            return;
        }
        else
        {
            Data.levelIndex = index;

            AnalyticsEvent.Custom(EventName.LEVEL_CLICK, new Dictionary<string, object> { { EventName.LEVEL_CLICK, Data.levelIndex + 1 } });

            frameworkManager.LevelButtonClicked();
            Hide();
        }
        
    }

    void OnBackButtonClicked()
    {
        chapterScreen.Set();
        Hide();
    }

    private void Show()
    {
        this.gameObject.SetActive(true);
    }

    private void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
