/*
 * Runs the lose screen. Set picks one of three localized messages, puts six panels back at their
 * start positions, shows the popup and slides the panels in one after another. When the slide-in
 * ends, the back-to-level button appears and a glow image starts pulsing. The menu and restart
 * buttons log an analytics event, hand control to the framework manager, may show an interstitial
 * ad and then hide the popup. The revive button either resumes the game or opens the shop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;

public class LoseGamePopup : MonoBehaviour 
{
    public FrameworkManager frameworkManager;
    public HeyzapManager heyzapManager;
    public ShopPopup shopPopup;
    public Currency currencyUtility;
    /// <summary>
    /// Panels 1 and 5 and the button panel use the big duration; panels 2 to 4 use the small one.
    /// </summary>
    public float bigPanelAnimDuration;
    public float smallPanelAnimDuration;

    public Vector3 losePanel1IntialPos, losePanel1FinalPos;
    public Transform losePanel1Transform;
    public Text losePanel1Text;

    public Vector3 losePanel2IntialPos, losePanel2FinalPos;
    public Transform losePanel2Transform;

    public Vector3 losePanel3IntialPos, losePanel3FinalPos;
    public Transform losePanel3Transform;
   
    public Vector3 losePanel4IntialPos, losePanel4FinalPos;
    public Transform losePanel4Transform;

    public Vector3 losePanel5IntialPos, losePanel5FinalPos;
    public Transform losePanel5Transform;

    public Vector3 buttonPanelIntialPos, buttonPanelFinalPos;
    public Transform buttonPanelTransform;
    public GameObject backToLevelButtonObj;

    public Button backToLevelButton;
    public Button restartButton;
    public Button reviveGemButton;

    public float glowAnimDuration;
    public int glowAnimLoops;
    public Image glowImage;
    
    Tween glowTween;
    
    public LoseGamePopup()
    {
    }

	void Awake() 
	{
		backToLevelButton.onClick.AddListener(OnMenuButtonClicked);
        restartButton.onClick.AddListener(OnRestartButtonClicked);
        reviveGemButton.onClick.AddListener(OnReviveGemButtonClicked);
    }

    void OnDisable()
    {
        glowTween.Kill();
    }

    public void Set()
    {
        // The integer overload excludes the upper bound, so this yields 1, 2 or 3, one value for
        // each dialogue branch.
        int randomNumber = Random.Range(1,4);

        if(randomNumber == 1)
            losePanel1Text.text = LocalizationService.GetLocalLanguage(LocalizationKey.LOSE_DIALOGUE_11);

        else if(randomNumber == 2)
            losePanel1Text.text = LocalizationService.GetLocalLanguage(LocalizationKey.LOSE_DIALOGUE_12);

        else if(randomNumber == 3)
            losePanel1Text.text = LocalizationService.GetLocalLanguage(LocalizationKey.LOSE_DIALOGUE_13);

        // The button stays hidden until the slide-in finishes, so the player can't leave before
        // the panels settle.
        backToLevelButtonObj.SetActive(false);

        // Resetting the positions each time lets a repeated lose screen replay the slide-in from
        // the start.
        losePanel1Transform.localPosition = losePanel1IntialPos;
        losePanel2Transform.localPosition = losePanel2IntialPos;
        losePanel3Transform.localPosition = losePanel3IntialPos;
        losePanel4Transform.localPosition = losePanel4IntialPos;
        losePanel5Transform.localPosition = losePanel5IntialPos;
		buttonPanelTransform.localPosition = buttonPanelIntialPos;
		Show();
		StartAnimation();
	}

	void StartAnimation()
	{
		// Appended tweens play one after another. With bigPanelAnimDuration 0.5 and
		// smallPanelAnimDuration 0.2, the buttons arrive after 3*0.5 + 3*0.2 = 2.1 seconds.
		Sequence sequence = DOTween.Sequence();

		sequence.Append(losePanel1Transform.DOLocalMove(losePanel1FinalPos, bigPanelAnimDuration, false))
		.Append(losePanel2Transform.DOLocalMove(losePanel2FinalPos, smallPanelAnimDuration, false).SetEase(Ease.OutExpo))
		.Append(losePanel3Transform.DOLocalMove(losePanel3FinalPos, smallPanelAnimDuration, false).SetEase(Ease.OutExpo))
		.Append(losePanel4Transform.DOLocalMove(losePanel4FinalPos, smallPanelAnimDuration, false).SetEase(Ease.OutExpo))
		.Append(losePanel5Transform.DOLocalMove(losePanel5FinalPos, bigPanelAnimDuration, false))
		.Append(buttonPanelTransform.DOLocalMove(buttonPanelFinalPos, bigPanelAnimDuration, false))
		.OnComplete(OnAnimationComplete);
	}

	void OnAnimationComplete()
	{
        backToLevelButtonObj.SetActive(true);
        // Fades the glow to 30% alpha and back with Yoyo loops; in DOTween, a loop count of -1
        // repeats without end.
        glowTween = glowImage.DOFade(0.3f, glowAnimDuration).SetLoops(glowAnimLoops, LoopType.Yoyo);
    }

	void OnMenuButtonClicked()
	{
        // The event name and the parameter key are the same constant, so only the value tells the
        // choices apart.
        string key = EventName.LOSE_SCREEN;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add(EventName.LOSE_SCREEN, EventName.LOSE_MAIN_MENU);
		AnalyticsEvent.Custom(key, param);
        frameworkManager.BackToLevelScreen();
        // No ad is shown when Data.adsBuy is set.
        if (!Data.adsBuy)
            heyzapManager.ShowInterstitial();
        Hide();
	}

	void OnRestartButtonClicked()
	{
        string key = EventName.LOSE_SCREEN;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add(EventName.LOSE_SCREEN, EventName.LOSE_RESTART);
		AnalyticsEvent.Custom(key, param);
        frameworkManager.RestartGameAfterLose();
        if (!Data.adsBuy)
            heyzapManager.ShowInterstitial();
        Hide();
    }

    void OnReviveGemButtonClicked()
    {
        // The result picks the branch: true revives the game and closes the popup, false sends the
        // player to the shop.
        bool hasEnoughCurrency = frameworkManager.GemRevive();

        string key;
        Dictionary<string, object> param;

        if (hasEnoughCurrency)
        {
            key = EventName.LOSE_SCREEN;
            param = new Dictionary<string, object>();
            param.Add(EventName.LOSE_SCREEN, EventName.LOSE_REVENGE_SUCCESS);
            AnalyticsEvent.Custom(key, param);
            frameworkManager.ReviveGameAfterLose();
            Hide();
        }

        else
        {
            key = EventName.LOSE_SCREEN;
            param = new Dictionary<string, object>();
            param.Add(EventName.LOSE_SCREEN, EventName.LOSE_REVENGE_NOT_ENOUGH_CURRENCY);
            AnalyticsEvent.Custom(key, param);
            // Updates the second currency display with Data.currency2 before the shop opens. The
            // popup is not hidden here, so it remains behind the shop.
            currencyUtility.SetCurrency2(false, Data.currency2, 0);
            shopPopup.Set();
        }
    }

	void Show()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Deactivating the object also triggers OnDisable, which kills the glow tween.
	/// </summary>
	void Hide()
	{
		gameObject.SetActive(false);        
	}    
}
