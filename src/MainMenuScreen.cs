/*
 * Runs the main menu, where the player spends currency1 to raise three car stats (health, front
 * gun and side gun), each capped at level 10. Levels, price tables and balances are read from and
 * written to static members of Data. Each purchase deducts the price, raises the level, saves both
 * through DataService and then redraws the currency, bars and prices. Activating the object
 * restarts the road and car animations and pulses a hand hint over each upgrade the player can
 * afford. Play hides the menu, which sends the car out through OnDisable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MainMenuScreen : MonoBehaviour
{
    [Header("GAME")]
    public RoadMove roadMove;
    public RoadMove roadRightMove;
    public RoadMove roadLeftMove;

    public CarAnimation carAnimation;

    public Slider carHealthBar;
    public Slider carFrontGunBar;
    public Slider carSideGunBar;

    public Text carHealthUpgradeValue;
    public Button carHealthUpgradeButton;
    public Text carHealthUpgradePrice;

    public Text carFrontGunUpgradeValue;
    public Button carFrontGunUpgradeButton;
    public Text carFrontGunUpgradePrice;

    public Text carSideGunUpgradeValue;
    public Button carSideGunUpgradeButton;
    public Text carSideGunUpgradePrice;

    /// <summary>
    /// Seconds for one fade from full alpha to 0.3. A yoyo loop spends this again fading back.
    /// </summary>
    public float handAnimDuration;
    /// <summary>
    /// Loop count passed to DOTween's SetLoops, where -1 repeats without end.
    /// </summary>
    public int handAnimLoops;

    public GameObject healthHandImageObj;
    public GameObject frontGunHandImageObj;
    public GameObject sideGunHandImageObj;

    public Image healthHandImage;
    public Image frontGunHandImage;
    public Image sideGunHandImage;

    /// <summary>
    /// Kept so that ShowHandsAnim can stop the previous pulse before starting a new one.
    /// </summary>
    private Tween healthHandTween;
    private Tween frontGunHandTween;
    private Tween sideGunTween;

    [Header("FRAMEWORK")]
    public ChapterScreen chapterScreen;
    public DialogueScript dialogue;
    public ShopPopup shopPopup;
    public LanguagePopup languagePopup;

    public Button currency1Button;
    public Text currency1Text;
    public Button currency2Button;
    public Text currency2Text;

    public Button shop;
    public Button setting;
    public Button play;

    /// <summary>
    /// Listeners are added once here rather than in OnEnable, so hiding and showing the menu does
    /// not stack duplicate handlers.
    /// </summary>
    private void Awake()
    {
        carHealthUpgradeButton.onClick.AddListener(OnCarHealthUpgradeButtonClicked);
        carFrontGunUpgradeButton.onClick.AddListener(OnCarFrontGunUpgradeButtonClicked);
        carSideGunUpgradeButton.onClick.AddListener(OnCarSideGunUpgradeButtonClicked);

        currency1Button.onClick.AddListener(OnCurrency1ButtonClicked);
        currency2Button.onClick.AddListener(OnCurrency2ButtonClicked);

        shop.onClick.AddListener(OnShopButtonClicked);
        setting.onClick.AddListener(OnSettingButtonClicked);
        play.onClick.AddListener(OnPlayButtonClicked);
    }

    /// <summary>
    /// Runs on every activation, including through ShowView. It resets the scene's moving parts and
    /// re-evaluates which upgrades are affordable.
    /// </summary>
    private void OnEnable()
    {
        UpdateCurrency();
        roadMove.SetSpeedForUI();
        roadRightMove.SetSpeedForUI();
        roadLeftMove.SetSpeedForUI();
        carAnimation.Set();
        ShowHandsAnim();
    }

    /// <summary>
    /// Reached when Hide deactivates the object after Play, so the car leaves as the chapter screen
    /// opens.
    /// </summary>
    private void OnDisable()
    {
        carAnimation.CarOut();
    }

    public void ShowView()
    {
        Show();
    }

    /// <summary>
    /// The label is built from the slider's value, not from Data. It shows the level after the
    /// slider's own range is applied; level 3 gives "3/10".
    /// </summary>
    public void UpdateUpgradeBars()
    {
        carHealthBar.value = Data.carHealthPower;
        carHealthUpgradeValue.text = (carHealthBar.value) + "/10";

        carFrontGunBar.value = Data.carFrontGunPower;
        carFrontGunUpgradeValue.text = (carFrontGunBar.value) + "/10";

        carSideGunBar.value = Data.carSideGunPower;
        carSideGunUpgradeValue.text = (carSideGunBar.value) + "/10";
    }

    /// <summary>
    /// A price array is indexed by the current level, so entry n is the cost of going from level n
    /// to n+1. For example, level 4 shows carHealthUpgradePrice[4].
    /// </summary>
    public void UpdateUpgradePrices()
    {
        if (Data.carHealthPower < 10)
            carHealthUpgradePrice.text = Data.carHealthUpgradePrice[Data.carHealthPower].ToString();
        else
        {
            // At level 10 there is no next price. The button is made non-interactable and the
            // label shows MAX instead.
            carHealthUpgradeButton.interactable = false;
            carHealthUpgradePrice.text = "MAX";
        }

        if (Data.carFrontGunPower < 10)
            carFrontGunUpgradePrice.text = Data.carFrontGunUpgradePrice[Data.carFrontGunPower].ToString();
        else
        {
            carFrontGunUpgradeButton.interactable = false;
            carFrontGunUpgradePrice.text = "MAX";
        }

        if (Data.carSideGunPower < 10)
            carSideGunUpgradePrice.text = Data.carSideGunUpgradePrice[Data.carSideGunPower].ToString();
        else
        {
            carSideGunUpgradeButton.interactable = false;
            carSideGunUpgradePrice.text = "MAX";
        }
    }

    private void OnCarHealthUpgradeButtonClicked()
    {
        // This bare event fires on every tap, whether or not the purchase goes through.
        AnalyticsEvent.Custom(EventName.HEALTH_UPGRADE, null);

        if (Data.currency1 >= Data.carHealthUpgradePrice[Data.carHealthPower] && Data.carHealthPower < 10)
        {
            AnalyticsEvent.Custom(EventName.HEALTH_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
            {
                {EventName.HEALTH_UPGRADE, EventName.HEALTH_UPGRADE_SUCCESS}
            });

            // Level 9 is the last purchasable step, so this buy completes the stat at 10.
            if (Data.carHealthPower == 9)
            {
                AnalyticsEvent.Custom(EventName.HEALTH_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
                {
                    {EventName.HEALTH_UPGRADE, EventName.HEALTH_UPGRADE_COMPLETE}
                });
            }

            // The charge must come before the increment. Otherwise it would use the next level's
            // price. For example, with 500 currency, level 2 and a price[2] of 150, the result is
            // 350 currency, level 3, and the bar reads 3/10.
            Data.currency1 -= Data.carHealthUpgradePrice[Data.carHealthPower];
            Data.carHealthPower++;
            // Both values are saved together, so a restart cannot keep the new level without the
            // deduction.
            DataService.SaveCurrency1();
            DataService.SaveCarHealthPower();
            UpdateCurrency();
            UpdateUpgradeBars();
            UpdateUpgradePrices();
            carAnimation.SetVinylAnimation();
        }
        else
        {
            // An unaffordable tap opens the shop so the player can get more currency.
            shopPopup.Set();
        }

        // Runs on both branches, because a purchase lowers currency1 and may make other upgrades
        // unaffordable.
        ShowHandsAnim();
    }

    private void OnCarFrontGunUpgradeButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.FRONT_GUN_UPGRADE, null);

        // Same flow as the health upgrade, using the front gun's level, price table and save call.
        if (Data.currency1 >= Data.carFrontGunUpgradePrice[Data.carFrontGunPower] && Data.carFrontGunPower < 10)
        {
            AnalyticsEvent.Custom(EventName.FRONT_GUN_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
            {
                {EventName.FRONT_GUN_UPGRADE, EventName.FRONT_GUN_UPGRADE_SUCCESS}
            });

            if (Data.carFrontGunPower == 9)
            {
                AnalyticsEvent.Custom(EventName.FRONT_GUN_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
                {
                    {EventName.FRONT_GUN_UPGRADE, EventName.FRONT_GUN_UPGRADE_COMPLETE}
                });
            }

            Data.currency1 -= Data.carFrontGunUpgradePrice[Data.carFrontGunPower];
            Data.carFrontGunPower++;
            DataService.SaveCurrency1();
            DataService.SaveCarFrontGunPower();
            UpdateCurrency();
            UpdateUpgradeBars();
            UpdateUpgradePrices();
            carAnimation.SetVinylAnimation();
        }
        else
        {
            shopPopup.Set();
        }

        ShowHandsAnim();

    }

    private void OnCarSideGunUpgradeButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.SIDE_GUN_UPGRADE, null);

        // Same flow as the health upgrade, using the side gun's level, price table and save call.
        if (Data.currency1 >= Data.carSideGunUpgradePrice[Data.carSideGunPower] && Data.carSideGunPower < 10)
        {
            AnalyticsEvent.Custom(EventName.SIDE_GUN_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
            {
                {EventName.SIDE_GUN_UPGRADE, EventName.SIDE_GUN_UPGRADE_SUCCESS}
            });

            if (Data.carSideGunPower == 9)
            {
                AnalyticsEvent.Custom(EventName.SIDE_GUN_UPGRADE, new System.Collections.Generic.Dictionary<string, object>
            {
                {EventName.SIDE_GUN_UPGRADE, EventName.SIDE_GUN_UPGRADE_COMPLETE}
            });
            }

            Data.currency1 -= Data.carSideGunUpgradePrice[Data.carSideGunPower];
            Data.carSideGunPower++;
            DataService.SaveCurrency1();
            DataService.SaveCarSideGunPower();
            UpdateCurrency();
            UpdateUpgradeBars();
            UpdateUpgradePrices();
            carAnimation.SetVinylAnimation();
        }
        else
        {
            shopPopup.Set();
        }

        ShowHandsAnim();
    }

    void ShowHandsAnim()
    {
        // Old tweens are stopped first so that pulses do not stack when this runs after every tap
        // and every enable.
        healthHandTween.Kill();
        frontGunHandTween.Kill();
        sideGunTween.Kill();

        healthHandImageObj.SetActive(false);
        frontGunHandImageObj.SetActive(false);
        sideGunHandImageObj.SetActive(false);

        // Alpha is restored to 1 because a tween killed mid-fade leaves its image partly
        // transparent.
        healthHandImage.color = new Color(1, 1, 1, 1);
        frontGunHandImage.color = new Color(1, 1, 1, 1);
        sideGunHandImage.color = new Color(1, 1, 1, 1);

        // The level check comes first, so short-circuiting keeps the price array from being
        // indexed at level 10.
        if (Data.carHealthPower < 10 && Data.currency1 >= Data.carHealthUpgradePrice[Data.carHealthPower])
        {
            healthHandImageObj.SetActive(true);
            // Fades to 30% alpha and back, yoyo style, for handAnimLoops loops.
            healthHandTween = healthHandImage.DOFade(0.3f, handAnimDuration).SetLoops(handAnimLoops, LoopType.Yoyo);
        }
        if (Data.carFrontGunPower < 10 && Data.currency1 >= Data.carFrontGunUpgradePrice[Data.carFrontGunPower] && Data.carFrontGunPower < 10)
        {
            frontGunHandImageObj.SetActive(true);
            frontGunHandTween = frontGunHandImage.DOFade(0.3f, handAnimDuration).SetLoops(handAnimLoops, LoopType.Yoyo);
        }
        if (Data.carSideGunPower < 10 && Data.currency1 >= Data.carSideGunUpgradePrice[Data.carSideGunPower] && Data.carSideGunPower < 10)
        {
            sideGunHandImageObj.SetActive(true);
            sideGunTween = sideGunHandImage.DOFade(0.3f, handAnimDuration).SetLoops(handAnimLoops, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Called on enable and after each purchase, so the labels follow the stored balances.
    /// </summary>
    public void UpdateCurrency()
    {
        currency1Text.text = Data.currency1.ToString();
        currency2Text.text = Data.currency2.ToString();
    }

    /// <summary>
    /// Both currency buttons and the shop button open the same shop popup. They differ only in the
    /// analytics event they log.
    /// </summary>
    private void OnCurrency1ButtonClicked()
    {
        shopPopup.Set();
        AnalyticsEvent.Custom(EventName.CURRENCY_1_PLUS, null);
    }

    private void OnCurrency2ButtonClicked()
    {
        shopPopup.Set();
        AnalyticsEvent.Custom(EventName.CURRENCY_2_PLUS, null);
    }

    private void OnShopButtonClicked()
    {
        shopPopup.Set();
        AnalyticsEvent.Custom(EventName.SHOP, null);
    }

    private void OnSettingButtonClicked()
    {
    }

    private void OnPlayButtonClicked()
    {
        // Every stat must be at least level 1 before play. One unbought stat is enough to show the
        // localized prompt instead.
        if (Data.carHealthPower == 0 || Data.carFrontGunPower == 0 || Data.carSideGunPower == 0)
        {
            dialogue.Set(LocalizationService.GetLocalLanguage(LocalizationKey.UPGRADE_POWERS));

            AnalyticsEvent.Custom(EventName.PLAY, new System.Collections.Generic.Dictionary<string, object>
            {
                {EventName.PLAY, EventName.PLAY_POWER_NOT_UPGRADED}
            });
        }
        else
        {
            AnalyticsEvent.Custom(EventName.PLAY, null);

            // The chapter screen is set up before this menu is hidden. Hiding triggers OnDisable
            // and the car's exit animation.
            chapterScreen.Set();
            Hide();
        }
    }

    private void Show()
    {
        // If the object was inactive, this runs OnEnable, which refreshes currency and hints.
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
