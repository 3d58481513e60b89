/*
 * Drives the chapter selection menu. Set refreshes each chapter's lock overlay and progress from
 * Data.levelLockArray, where true marks a locked level, then shows the screen. A click on an
 * unlocked chapter records Data.chapterIndex and opens LevelScreen. A locked chapter only opens a
 * dialogue, and a chapter counts as locked when its lockObj is active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;

public class ChapterScreen : MonoBehaviour
{
    [System.Serializable]
    public class Chapter
    {
        public Button chapterButton;
        public GameObject lockObj;
        public Slider slider;
        public Text progressValue;
    }

    public MainMenuScreen mainMenuScreen;
    public LevelScreen levelScreen;
    public RoadMove roadMove;
    public DialogueScript dialogue;
    public List<Chapter> chapter;

    public Button backButton;

    public float handAnimDuration;
    public int handAnimLoops;
    public GameObject clickToPlayObj;
    public Image handImage;
    Tween handImageTween;

    private void Awake()
    {
        for (int i = 0; i < chapter.Count; i++)
        {
            // Copy the loop counter so each listener keeps its own chapter index; otherwise the
            // lambda would capture the shared i and every button would see chapter.Count.
            int tempIndex = i;
            chapter[i].chapterButton.onClick.AddListener(() => OnChapterButtonClicked(tempIndex));
        }
        backButton.onClick.AddListener(OnBackButtonClicked);
    }

    private void OnEnable()
    {
        roadMove.SetSpeedForUI();
    }

    public void Set()
    {
        SetLocks();
        Show();

        clickToPlayObj.SetActive(false);

        // The hint with the fading hand appears only while lock entry 3 is still true.
        if (Data.levelLockArray[3])
        {
            clickToPlayObj.SetActive(true);

            // Kill the earlier fade without completing it and reset alpha, so repeated Set calls
            // restart one yoyo fade instead of stacking tweens.
            handImageTween.Kill(false);

            handImage.color = new Color(1f, 1f, 1f, 1f);
            handImageTween = handImage.DOFade(0f, handAnimDuration).SetLoops(handAnimLoops, LoopType.Yoyo);
        }
    }

    private void SetLocks()
    {
        // Exactly five chapters are processed, so the chapter list needs at least five entries; a
        // chapter counts as locked when its first level is locked.
        for (int i = 0; i < 5; i++)
        {
            if (Data.levelLockArray[0 + i * Data.levelsPerChapter])
            {
                chapter[i].lockObj.SetActive(true);
            }
            else
            {
                chapter[i].lockObj.SetActive(false);

                int chapterProgressValue = 0;
                chapter[i].slider.value = chapterProgressValue;
                chapter[i].progressValue.text = chapterProgressValue + "/15";

                // Progress is the number of unlocked levels in this chapter's block of the lock
                // array.
                for (int k = 0; k < Data.levelsPerChapter; k++)
                {
                    int lockArrayIndex = k + i * Data.levelsPerChapter;

                    if (!Data.levelLockArray[lockArrayIndex])
                    {
                        chapterProgressValue++;
                    }
                }

                chapter[i].slider.value = chapterProgressValue;
                chapter[i].progressValue.text = chapterProgressValue + "/15";
            }
        }
    }

    void OnChapterButtonClicked(int index)
    {
        // Stored even for a locked chapter; LevelScreen.Set reads it to pick which block of levels
        // to show.
        Data.chapterIndex = index;
        if(chapter[index].lockObj.activeSelf)
        {
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.COMPLETE_PREV_SHADE));
            return;
        }
        else
        {
            AnalyticsEvent.Custom(EventName.CHAPTER_CLICK, new Dictionary<string, object> { { EventName.CHAPTER_CLICK, Data.chapterIndex + 1 } });

            levelScreen.Set();
            Hide();
        }
        
    }

    void OnBackButtonClicked()
    {
        mainMenuScreen.ShowView();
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
