/*
 * Runs a daily login reward panel that reads a saved 1-based day counter and UTC timestamp through
 * ES3, moves to the next day once 24 hours have passed, grants that day's currency straight away
 * through frameworkManager, and shows the panel with that day's slot enabled and earlier slots
 * ticked. Every claim button shares one handler, which animates the currency display from the
 * before and after amounts recorded at grant time, spawns cash and hides the panel. Local
 * notifications are rescheduled whenever the record is created or the day advances. The index and
 * currency fields carry state from ShowDailyRewardPanel to OnClaimButtonClicked, so a click relies
 * on a prior show.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Linq;
using Random = UnityEngine.Random;

public class DailyRewardService : MonoBehaviour
{
    public FrameworkManager frameworkManager;
    public CanvasPowerSpawner powerSpawner;
    public Currency currencyUtility;

    public float blinkAnimDuration;
    public int noOfLoops;

    public Transform cashRainTransform; 
    public Transform rewardPanel;
    
    public List<Image> rewardGlowImage;
    public List<RewardData> rewardList;

    /// <summary>
    /// The 1-based day number, persisted under REWARD_DAY_NO_KEY, and index is dayNo - 1 into
    /// rewardList and rewardGlowImage.
    /// </summary>
    private int dayNo = 1;
    private int index;
        
    private string REWARD_TIME_KEY = "rewardTime";
    private string REWARD_DAY_NO_KEY = "giftDayNo";
    
    private Tween blinkAnimTween;
    
    /// <summary>
    /// Written by ClaimReward and read later by OnClaimButtonClicked to animate the currency
    /// counter from the old total to the new one.
    /// </summary>
    private int currencyBeforeReward;
    private int currencyAfterReward;

    TimeSpan twentyFourHoursTimeSpan =new TimeSpan(24,0,0);
    
    private void Awake()
    {
        // Indexes 0 to 4 directly, so rewardList needs at least five entries or Awake throws.
        rewardList[0].claimButton.onClick.AddListener(OnClaimButtonClicked);
        rewardList[1].claimButton.onClick.AddListener(OnClaimButtonClicked);
        rewardList[2].claimButton.onClick.AddListener(OnClaimButtonClicked);
        rewardList[3].claimButton.onClick.AddListener(OnClaimButtonClicked);
        rewardList[4].claimButton.onClick.AddListener(OnClaimButtonClicked);
    }
    private void OnDisable()
    {
        blinkAnimTween.Kill();
    }

    public void ShowDailyRewardPanel()
    {
        if (ES3.KeyExists(REWARD_TIME_KEY))
        {
            // If the day key is missing, the current dayNo is kept as the default.
            dayNo = ES3.Load<int>(REWARD_DAY_NO_KEY, dayNo);
        
            // Once every reward has been reached, the panel is never shown again, and only the
            // 24-hour notification is rescheduled.
            if (dayNo >= rewardList.Count)
            {
                NotificationScript.CancelAllLocalNotifications();
                NotificationScript.SetTwentyFourHourNotification();
                
                return;
            }
            
            DateTime currentTime = DateTime.UtcNow;
                
            // Falling back to now gives a zero difference, which takes the early return below.
            DateTime timeStamp = ES3.Load<DateTime>(REWARD_TIME_KEY, DateTime.UtcNow);
                
            TimeSpan timeDifference = currentTime - timeStamp;
            
            // Example: saved at 10:00 and reopened at 09:59 the next day gives 23:59, so nothing
            // is shown. On success the stamp resets to the current time rather than to saved plus
            // 24 hours, so the next window counts from this opening.
            if (timeDifference >= twentyFourHoursTimeSpan)
            {
                ES3.Save(REWARD_TIME_KEY, DateTime.UtcNow);
                dayNo++;
                ES3.Save(REWARD_DAY_NO_KEY, dayNo);

                // Reaching the last day switches from the daily gift notification to the 24-hour
                // one.
                if (dayNo == rewardList.Count)
                {
                    NotificationScript.CancelAllLocalNotifications();
                    NotificationScript.SetTwentyFourHourNotification();
                }
                else
                {
                    NotificationScript.CancelAllLocalNotifications();
                    NotificationScript.SetDailyGiftNotification();
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            // On first run the starting day and the current time are saved, and day 1 is shown and
            // granted at once.
            ES3.Save(REWARD_TIME_KEY, DateTime.UtcNow);
            ES3.Save(REWARD_DAY_NO_KEY, dayNo);
            NotificationScript.CancelAllLocalNotifications();
            NotificationScript.SetDailyGiftNotification();
        }
        
        // Example: dayNo 3 gives index 2, the third slot.
        index = dayNo - 1;
            
        rewardList[index].claimButton.interactable = true;
        rewardList[index].handObj.SetActive(true);

        // The reward is credited here, before any click; the click only animates the display. The
        // branches differ only in how many earlier slots get ticks and the day number sent to
        // analytics. A dayNo above 5 matches no branch, so the panel shows without a grant.
        if (dayNo == 1)
        {
            // Fades the glow to zero and back in yoyo loops, noOfLoops times, to make the current
            // slot blink.
            blinkAnimTween = rewardGlowImage[index].DOFade(0f, blinkAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo).OnComplete(OnAnimComplete);
            ClaimReward(rewardList[index].isCurrency1,
                rewardList[index].isCurrency2, 
                rewardList[index].key, 
                rewardList[index].rewardValue);
            AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, new Dictionary<string, object>
            {
                {EventName.DAILY_REWARD_NO, 1}
            });
        }
        else if (dayNo == 2)
        {
            blinkAnimTween = rewardGlowImage[index].DOFade(0f, blinkAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo).OnComplete(OnAnimComplete);
            ClaimReward(rewardList[index].isCurrency1,
                rewardList[index].isCurrency2,
                rewardList[index].key,
                rewardList[index].rewardValue);
            // Marks every earlier day as already claimed.
            rewardList[0].tickObj.SetActive(true);
            AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, new Dictionary<string, object>
            {
                {EventName.DAILY_REWARD_NO, 2}
            });
        }
        else if (dayNo == 3)
        {
            blinkAnimTween = rewardGlowImage[index].DOFade(0f, blinkAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo).OnComplete(OnAnimComplete);
            ClaimReward(
                rewardList[index].isCurrency1,
                rewardList[index].isCurrency2,
                rewardList[index].key,
                rewardList[index].rewardValue);
            rewardList[0].tickObj.SetActive(true);
            rewardList[1].tickObj.SetActive(true);
            AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, new Dictionary<string, object>
            {
                {EventName.DAILY_REWARD_NO, 3}
            });
        }
        else if (dayNo == 4)
        {
            blinkAnimTween = rewardGlowImage[index].DOFade(0f, blinkAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo).OnComplete(OnAnimComplete);
            ClaimReward(
                rewardList[index].isCurrency1,
                rewardList[index].isCurrency2,
                rewardList[index].key,
                rewardList[index].rewardValue);
            rewardList[0].tickObj.SetActive(true);
            rewardList[1].tickObj.SetActive(true);
            rewardList[2].tickObj.SetActive(true);
            AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, new Dictionary<string, object>
            {
                {EventName.DAILY_REWARD_NO, 4}
            });
        } 
        else if (dayNo == 5)
        {
            blinkAnimTween = rewardGlowImage[index].DOFade(0f, blinkAnimDuration).SetLoops(noOfLoops, LoopType.Yoyo).OnComplete(OnAnimComplete);
            ClaimReward(
                rewardList[index].isCurrency1,
                rewardList[index].isCurrency2,
                rewardList[index].key,
                rewardList[index].rewardValue);
            rewardList[0].tickObj.SetActive(true);
            rewardList[1].tickObj.SetActive(true);
            rewardList[2].tickObj.SetActive(true);
            rewardList[3].tickObj.SetActive(true);
            AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, new Dictionary<string, object>
            {
                {EventName.DAILY_REWARD_NO, 5}
            });
        }

        Show();
    }

    
    /// <summary>
    /// Restores full alpha on every glow image, because the yoyo fade can stop partway or at zero
    /// depending on the loop count.
    /// </summary>
    private void OnAnimComplete()
    {
        foreach (Image image in rewardGlowImage)
        {
            image.color = new Color(image.color.r,image.color.g,image.color.b, 1f);

        }
    }

    /// <summary>
    /// currency1 wins if both flags are set. If neither is set, nothing is credited and the before
    /// and after fields keep their old values.
    /// </summary>
    public void ClaimReward(bool currency1Status,bool currency2Status,string key,int value)
    {
        if (currency1Status)
        {
            currencyBeforeReward = Data.currency1;
            frameworkManager.AddCurrency1(value);
            currencyAfterReward = Data.currency1;
        }
        else if (currency2Status)
        {
            currencyBeforeReward = Data.currency2;
            frameworkManager.AddCurrency2(value);
            currencyAfterReward = Data.currency2;
        }
        else
        {
            
        }
    }

    /// <summary>
    /// Uses the index from the last ShowDailyRewardPanel call, whichever button fired.
    /// </summary>
    public void OnClaimButtonClicked()
    {
        if (rewardList[index].isCurrency1)
        {
            currencyUtility.SetCurrency1(true,currencyBeforeReward,currencyAfterReward);
        }
        else if (rewardList[index].isCurrency2)
        {
            currencyUtility.SetCurrency2(true,currencyBeforeReward,currencyAfterReward);
        } 
        powerSpawner.SpawnCash(cashRainTransform.position);
        
        // A second event under the same name, this time with no parameters, separate from the
        // numbered one sent when the reward was granted.
        AnalyticsEvent.Custom(EventName.CLAIM_DAILY_REWARD, null);
        Hide();
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-slot settings from the inspector: which currency and how much to grant, plus the tick,
    /// button and hand objects for that day.
    /// </summary>
    [System.Serializable]
        public class RewardData
        {
            public bool isCurrency1;
            public bool isCurrency2;
            public string key;
            public int rewardValue;
            public GameObject tickObj;
            public Button claimButton;
            public GameObject handObj;
        }
}
