/*
 * Runs the shop popup. Set picks a random localized quote and activates the object, and OnEnable
 * then requests billing products, syncs the buy/sold objects from the Data flags, and slides the
 * panel into place. StartAnimation runs when that slide finishes. Button handlers only start a
 * purchase, restore or rewarded video and log an analytics event. Rewards, saved ownership flags
 * and sold-state changes happen in the public VideoAdShown and ...Bought/...Restored methods.
 * Those methods are not called from this class, so nothing is granted until an outside caller runs
 * them. Closing removes the cash, slides the panel out, and deactivates the object when the slide
 * ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using UnityEngine.Analytics;

public class ShopPopup : MonoBehaviour
{
	public FrameworkManager frameWorkManager;
	public IAPService iapService;
	public MusicPlayerService musicPlayerService;
	public HeyzapManager heyzapManager;
	public CanvasPowerSpawner powerSpawner;
	public DialogueScript dialogue;
	public Currency currencyUtility;
	public Transform panelTransform;
	public float panelAnimDuration;
	public float panelUpPosY;
	public float panelDefaultPosY;
	public float panelDownPosY;
	public Transform cashRainTransform;
	public float quoteAnimDuration;
	public Transform quotePanelTransform;
	public Text quoteText;
	public int videoAdCurrency1Reward;
	public int currency1PackReward;
	public int currency2PackReward;
	public int megaPackCurrency1Reward;
	public int megaPackCurrency2Reward;
	public int royalPackCurrency1Reward;
	public int royalPackCurrency2Reward;
	public Button videoAdsButton;
	public GameObject noAdsBuyObj;
	public GameObject noAdsSoldObj;
	public Button noAdsButton;
	public Text noAdsButtonText;
	public Button currency1PackButton;
	public Text currency1PackButtonText;
	public Button currency2PackButton;
	public Text currency2PackButtonText;
	public GameObject musicPackBuyObj;
	public GameObject musicPackSoldObj;
	public Button musicPackButton;
	public Text musicPackButtonText;
	public Button megaPackButton;
	public Text megaPackButtonText;
	public float iconShakeDuration;
	public float iconShakeStrength;
	public Transform shakeIcon;
	public GameObject royalPackBuyObj;
	public GameObject royalPackSoldObj;
	public Button royalPackButton;
	public Text royalPackButtonText;
	public Button restoreButton;
	public Text restoreButtonText;
	public Button closeButton;

	/// <summary>
	/// Kept so the royal-pack icon shake can be killed before a new one starts and when the popup
	/// is disabled. Without this, repeated opens would stack shake tweens on the same icon.
	/// </summary>
	Tween shakeTween;

	/// <summary>
	/// Listeners are added once here rather than in OnEnable, so showing and hiding the popup many
	/// times never registers duplicate click handlers.
	/// </summary>
	void Awake ()
	{
		videoAdsButton.onClick.AddListener (OnVideoAdBuyButtonClicked);
		noAdsButton.onClick.AddListener (OnNoAdsBuyButtonClicked);
		currency1PackButton.onClick.AddListener (OnCurrency1PackBuyButtonClicked);
		currency2PackButton.onClick.AddListener (OnCurrency2PackBuyButtonClicked);
		musicPackButton.onClick.AddListener (OnMusicPackBuyButtonClicked);
		megaPackButton.onClick.AddListener (OnMegaPackBuyButtonClicked);
		royalPackButton.onClick.AddListener (OnRoyalPackBuyButtonClicked);
		restoreButton.onClick.AddListener (OnRestoreButtonClicked);
		closeButton.onClick.AddListener (OnCloseButtonClicked);
	}

	void OnDisable ()
	{
		shakeTween.Kill ();
	}

	void OnEnable ()
	{
		iapService.RequestBillingProducts ();
		// The quote panel is collapsed to zero width so StartAnimation can grow it back to full
		// width.
		quotePanelTransform.localScale = new Vector3 (0f, 1f, 1f);
		// The panel is snapped to the up position first so every open plays the same slide.
		// StartAnimation is chained to the end of the slide, so the quote and cash start only
		// after the panel has arrived.
		panelTransform.localPosition = new Vector3 (panelTransform.localPosition.x, panelUpPosY, panelTransform.localPosition.z);
		panelTransform.DOLocalMoveY (panelDefaultPosY, panelAnimDuration).SetEase (Ease.OutExpo).OnComplete (StartAnimation);
		// Each buy/sold pair is re-synced from the Data flags on every open, because the Bought
		// and Restored methods only flip the objects that are active at that moment.
		if (Data.adsBuy) 
		{
			noAdsBuyObj.SetActive (false);
			noAdsSoldObj.SetActive (true);
		} 
		else 
		{
			noAdsBuyObj.SetActive (true);
			noAdsSoldObj.SetActive (false);
		}
		if (Data.musicBuy) 
		{
			musicPackBuyObj.SetActive (false);
			musicPackSoldObj.SetActive (true);
		} 
		else 
		{
			musicPackBuyObj.SetActive (true);
			musicPackSoldObj.SetActive (false);
		}
		if (Data.royalPackBuy) 
		{
			royalPackBuyObj.SetActive (false);
			royalPackSoldObj.SetActive (true);
		} 
		else 
		{
			// The royal icon shakes only while the royal pack is unowned. The arguments are 3
			// vibrations, 45 degrees of randomness and fade-out on.
			shakeTween.Kill ();
			shakeTween = shakeIcon.DOShakeScale (iconShakeDuration, iconShakeStrength, 3, 45f, true);
			royalPackBuyObj.SetActive (true);
			royalPackSoldObj.SetActive (false);
		}
	}

	/// <summary>
	/// Runs from the OnComplete of the panel slide started in OnEnable.
	/// </summary>
	void StartAnimation ()
	{
		quotePanelTransform.DOScaleX (1f, quoteAnimDuration).SetEase (Ease.OutExpo);
		powerSpawner.SpawnCash (cashRainTransform.position);
	}

	public void Set ()
	{
		// The int overload of Random.Range excludes its upper bound, so randomQuote is 1 to 5.
		// Each value selects one of five dialogue keys, so the text is always replaced.
		int randomQuote = Random.Range (1, 6);
		if (randomQuote == 1) 
		{
			quoteText.text = LocalizationService.GetLocalLanguage (LocalizationKey.SHOP_DIALOGUE_1);
		} 
		else if (randomQuote == 2) 
		{
			quoteText.text = LocalizationService.GetLocalLanguage (LocalizationKey.SHOP_DIALOGUE_2);
		} 
		else if (randomQuote == 3) 
		{
			quoteText.text = LocalizationService.GetLocalLanguage (LocalizationKey.SHOP_DIALOGUE_3);
		} 
		else if (randomQuote == 4) 
		{
			quoteText.text = LocalizationService.GetLocalLanguage (LocalizationKey.SHOP_DIALOGUE_4);
		} 
		else if (randomQuote == 5) 
		{
			quoteText.text = LocalizationService.GetLocalLanguage (LocalizationKey.SHOP_DIALOGUE_5);
		}
		// Activating the object triggers OnEnable and the entry animation. If the popup is already
		// active, OnEnable does not run again and only the quote text changes.
		Show ();
	}

	public void VideoAdShown ()
	{
		// Both totals are read from Data.currency1 before AddCurrency1 runs. For example, with 100
		// held and a reward of 50, SetCurrency1 receives 100 and 150.
		currencyUtility.SetCurrency1 (true, Data.currency1, Data.currency1 + videoAdCurrency1Reward);
		frameWorkManager.AddCurrency1 (videoAdCurrency1Reward);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_VIDEO_COMPLETED }
		});
	}

	public void NoAdsBought ()
	{
		// The sold state is flipped here directly, since OnEnable would only show it on the next
		// open.
		DataService.SaveAdsBuy ();
		noAdsBuyObj.SetActive (false);
		noAdsSoldObj.SetActive (true);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_NO_ADS_BOUGHT }
		});
	}

	public void NoAdsRestored ()
	{
		// Identical to NoAdsBought apart from the logged event name.
		DataService.SaveAdsBuy ();
		noAdsBuyObj.SetActive (false);
		noAdsSoldObj.SetActive (true);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_RESTORE_NO_ADS }
		});
	}

	public void Currency1PackBought ()
	{
		currencyUtility.SetCurrency1 (true, Data.currency1, Data.currency1 + currency1PackReward);
		frameWorkManager.AddCurrency1 (currency1PackReward);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_CURRENCY_1_PACK_BOUGHT }
		});
	}

	public void Currency2PackBought ()
	{
		currencyUtility.SetCurrency2 (true, Data.currency2, Data.currency2 + currency2PackReward);
		frameWorkManager.AddCurrency2 (currency2PackReward);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_CURRENCY_2_PACK_BOUGHT }
		});
	}

	public void MusicPackBought ()
	{
		// MusicPackRestored differs from this only by skipping the cash rain and logging a
		// different event.
		musicPlayerService.UnLockShopMusicPack ();
		DataService.SaveMusicPackBuy ();
		musicPackBuyObj.SetActive (false);
		musicPackSoldObj.SetActive (true);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_MUSIC_PACK_BOUGHT }
		});
	}

	public void MusicPackRestored ()
	{
		musicPlayerService.UnLockShopMusicPack ();
		DataService.SaveMusicPackBuy ();
		musicPackBuyObj.SetActive (false);
		musicPackSoldObj.SetActive (true);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_RESTORE_MUSIC_PACK }
		});
	}

	public void MegaPackBought ()
	{
		// Each currency is read just before its own add, so the old and new values passed to
		// SetCurrency1 and SetCurrency2 each match their own add.
		currencyUtility.SetCurrency1 (true, Data.currency1, Data.currency1 + megaPackCurrency1Reward);
		frameWorkManager.AddCurrency1 (megaPackCurrency1Reward);
		currencyUtility.SetCurrency2 (true, Data.currency2, Data.currency2 + megaPackCurrency2Reward);
		frameWorkManager.AddCurrency2 (megaPackCurrency2Reward);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_MEGA_PACK_BOUGHT }
		});
	}

	public void RoyalPackBought ()
	{
		// The royal pack grants both currencies and unlocks its music. It also saves the ads flag
		// and marks no-ads as sold, so buying it covers ad removal too.
		currencyUtility.SetCurrency1 (true, Data.currency1, Data.currency1 + royalPackCurrency1Reward);
		frameWorkManager.AddCurrency1 (royalPackCurrency1Reward);
		currencyUtility.SetCurrency2 (true, Data.currency2, Data.currency2 + royalPackCurrency2Reward);
		frameWorkManager.AddCurrency2 (royalPackCurrency2Reward);
		musicPlayerService.UnLockShopRoyalMusicPack ();
		DataService.SaveAdsBuy ();
		DataService.SaveRoyalPackBuy ();
		royalPackBuyObj.SetActive (false);
		royalPackSoldObj.SetActive (true);
		noAdsBuyObj.SetActive (false);
		noAdsSoldObj.SetActive (true);
		powerSpawner.SpawnCash (cashRainTransform.position);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_ROYAL_PACK_BOUGHT }
		});
	}

	public void RoyalPackRestored ()
	{
		// A restore repeats only the ownership effects. No currency is granted, unlike
		// RoyalPackBought.
		musicPlayerService.UnLockShopRoyalMusicPack ();
		DataService.SaveAdsBuy ();
		DataService.SaveRoyalPackBuy ();
		royalPackBuyObj.SetActive (false);
		royalPackSoldObj.SetActive (true);
		noAdsBuyObj.SetActive (false);
		noAdsSoldObj.SetActive (true);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_RESTORE_ROYAL_PACK }
		});
	}

	void OnVideoAdBuyButtonClicked ()
	{
		// Data.adId is set to FREE_GIFT before the video is requested.
		Data.adId = AdId.FREE_GIFT;
		// A false result shows the internet-connection dialogue instead. SHOP_VIDEO_AVAILABLE is
		// logged only on success, while SHOP_VIDEO below is logged on every click.
		if (heyzapManager.ShowRewardedVideo () == false) 
		{
			dialogue.Set (LocalizationService.GetLocalLanguage (LocalizationKey.CHECK_INTERNET_CONNECTION));
		} 
		else 
		{
			AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
				{ EventName.SHOP, EventName.SHOP_VIDEO_AVAILABLE }
			});
		}

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_VIDEO }
		});
	}

	void OnRestoreButtonClicked ()
	{
		// Only starts the restore. The popup changes only when the Restored methods are called.
		iapService.RestorePurchases ();

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_RESTORE }
		});
	}

	void OnNoAdsBuyButtonClicked ()
	{
		// No-ads, music and royal packs are bought as non-consumables, while both currency packs
		// and the mega pack are consumables. Each product is looked up in
		// NPSettings.Billing.Products by its IAPId key.
		iapService.BuyNonConsumableItem (NPSettings.Billing.Products [IAPId.NO_ADS_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_NO_ADS }
		});
	}

	void OnCurrency1PackBuyButtonClicked ()
	{
		iapService.BuyConsumableItem (NPSettings.Billing.Products [IAPId.CURRENCY_1_PACK_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_CURRENCY_1_PACK }
		});
	}

	void OnCurrency2PackBuyButtonClicked ()
	{
		iapService.BuyConsumableItem (NPSettings.Billing.Products [IAPId.CURRENCY_2_PACK_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_CURRENCY_2_PACK }
		});
	}

	void OnMusicPackBuyButtonClicked ()
	{
		iapService.BuyNonConsumableItem (NPSettings.Billing.Products [IAPId.MUSIC_PACK_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_MUSIC_PACK }
		});
	}

	void OnMegaPackBuyButtonClicked ()
	{
		iapService.BuyConsumableItem (NPSettings.Billing.Products [IAPId.MEGA_PACK_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_MEGA_PACK }
		});
	}

	void OnRoyalPackBuyButtonClicked ()
	{
		iapService.BuyNonConsumableItem (NPSettings.Billing.Products [IAPId.ROYAL_PACK_ID]);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_ROYAL_PACK }
		});
	}

	void OnCloseButtonClicked ()
	{
		// The cash is removed before the exit slide. Hide runs when the slide ends, and the
		// deactivation triggers OnDisable, which kills the shake.
		powerSpawner.DeactivateCash ();
		panelTransform.DOLocalMoveY (panelDownPosY, panelAnimDuration).SetEase (Ease.InExpo).OnComplete (Hide);
	}

	void Show ()
	{
		gameObject.SetActive (true);

		AnalyticsEvent.Custom (EventName.SHOP, new Dictionary<string, object> {
			{ EventName.SHOP, EventName.SHOP_SHOW }
		});
	}

	void Hide ()
	{
		gameObject.SetActive (false);
	}
}
