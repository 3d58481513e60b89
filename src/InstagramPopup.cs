/*
 * A slide-in popup plays cash and like effects and lets the player open a link for a one-time
 * currency1 reward. The claimed flag lives in Data.instagramStatus and is mirrored to ES3 storage
 * by the static helpers; Awake loads it and shows claimedObj if already set. Yes opens the link
 * and schedules GiveReward after rewardDuration, while close and later log analytics and slide the
 * panel out before deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class InstagramPopup : MonoBehaviour 
{
	public FrameworkManager frameworkManager;
	public Currency currencyUtility;
	public CarAnimation carAnimation;
	public CanvasPowerSpawner powerSpawner;
	public string link;
	public float rewardDuration;
	public int currency1Reward;
	public GameObject claimedObj;

	public Transform panelTransform;
	public float panelAnimDuration;
	public float panelRightPosX;
	public float panelDefaultPosX;
	public float panelLeftPosX;

	public Transform instagramIconTransform;
	public Transform cashRainTransform;

	public Button closeButton;
	public Button laterButton;
	public Button yesButton;

	/// <summary>
	/// Awake runs once per component, so listeners added here don't stack when the popup is
	/// re-enabled.
	/// </summary>
	private void Awake()
	{
		closeButton.onClick.AddListener(OnCloseButtonClicked);
		yesButton.onClick.AddListener(OnYesButtonClicked);
		laterButton.onClick.AddListener(OnLaterButtonClicked);

		LoadInstagramStatus();
		if(Data.instagramStatus)
			claimedObj.SetActive(true);
	}

	void OnEnable()
	{
		// Resetting to panelRightPosX on every enable makes each slide-in start from the same
		// place; effects wait for the tween to finish.
		panelTransform.localPosition = new Vector3 (panelRightPosX, panelTransform.localPosition.y, panelTransform.localPosition.z);
		panelTransform.DOLocalMoveX (panelDefaultPosX, panelAnimDuration, false).SetEase (Ease.OutExpo).OnComplete (() => StartAnimation ());
	}

	void StartAnimation()
	{
		powerSpawner.SpawnCash(cashRainTransform.position);
		powerSpawner.SpawnInstagramLikes(instagramIconTransform.position);
		carAnimation.Set();
	}

	public void ShowView()
	{
		Show();
	}

	/// <summary>
	/// The stored status is reloaded first, so a claim saved elsewhere blocks showing; the result
	/// says whether the popup was shown.
	/// </summary>
	public bool SetIfNotClaimed()
	{
        LoadInstagramStatus();
		if(Data.instagramStatus)
			return false;
		Show();
		return true;
	}

	void OnCloseButtonClicked()
	{
		AnalyticsEvent.Custom(EventName.SOCIAL,
			new Dictionary<string, object>{ { EventName.SOCIAL, EventName.SOCIAL_INSTAGRAM_CROSS } });
		carAnimation.CarOut();
		powerSpawner.DeactivateCash();
		powerSpawner.DeactivateInstagramLikes();
		panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration, false).SetEase(Ease.InExpo).OnComplete(() => Hide() );
	}

	void OnLaterButtonClicked()
	{
		AnalyticsEvent.Custom(EventName.SOCIAL,
			new Dictionary<string, object>{ { EventName.SOCIAL, EventName.SOCIAL_INSTAGRAM_LATER } });
		carAnimation.CarOut();
		powerSpawner.DeactivateCash();
		powerSpawner.DeactivateInstagramLikes();
		panelTransform.DOLocalMoveX(panelLeftPosX, panelAnimDuration, false).SetEase(Ease.InExpo).OnComplete(() => Hide() );
	}

	void OnYesButtonClicked()
	{
		AnalyticsEvent.Custom(EventName.SOCIAL,
			new Dictionary<string, object>{ { EventName.SOCIAL, EventName.SOCIAL_INSTAGRAM_YEA } });
		Application.OpenURL(link);
		// Invoke finds GiveReward by name, so renaming that method requires changing this string.
		Invoke("GiveReward", rewardDuration);
		powerSpawner.SpawnCash(cashRainTransform.position);
		powerSpawner.SpawnInstagramLikes(instagramIconTransform.position);
	}

	void GiveReward()
	{
		// Each Yes press schedules another GiveReward, so this guard keeps the reward to one
		// grant.
		if (!Data.instagramStatus) {
			// With currency1 at 100 and a reward of 50, this receives 100 and 150 before the
			// reward is added.
			currencyUtility.SetCurrency1 (true, Data.currency1, Data.currency1 + currency1Reward);
			frameworkManager.AddCurrency1 (currency1Reward);
			SetInstagramStatusTrue ();
			claimedObj.SetActive (true);
		}
	}

	void Show()
	{
		gameObject.SetActive(true);
		AnalyticsEvent.Custom(EventName.SOCIAL,
			new Dictionary<string, object>{ { EventName.SOCIAL, EventName.SOCIAL_INSTAGRAM_SHOW } });
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}

	#region NotClaimedFileHandling

	public static void LoadInstagramStatus()
	{
		// If the key is missing, the in-memory value is saved so the key exists afterward.
		if (ES3.KeyExists (ESKey.INSTAGRAM_STATUS))
			Data.instagramStatus = ES3.Load<bool> (ESKey.INSTAGRAM_STATUS, Data.instagramStatus);
		else
			ES3.Save (ESKey.INSTAGRAM_STATUS, Data.instagramStatus);
	}

	public static void SetInstagramStatusTrue()
	{
		Data.instagramStatus = true;
		ES3.Save (ESKey.INSTAGRAM_STATUS, Data.instagramStatus);
	}

	#endregion
}
