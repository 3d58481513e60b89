/*
 * Shows a social-media prompt panel that slides in from the right, plays cash and thumbs effects,
 * and grants a one-time currency reward after the player follows the link. Data.facebookStatus,
 * persisted through ES3, gates both the reward and the claimed marker, and SetIfNotClaimed shows
 * the panel only while it is false. Close and Later slide the panel left, then deactivate it. Yes
 * opens the link and schedules GiveReward after rewardDuration seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using ES3Types;
using UnityEngine.Analytics;

public class FacebookPopup : MonoBehaviour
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

	public Transform facebookIconTransform;
	public Transform cashRainTransform;

	public Button closeButton;
	public Button laterButton;
	public Button yesButton;




	void Awake()
	{
		closeButton.onClick.AddListener( OnCloseButtonClicked );
		yesButton.onClick.AddListener( OnYesButtonClicked);
		laterButton.onClick.AddListener( OnLaterButtonClicked);

		LoadFacebookStatus();

		if(Data.facebookStatus)
		{
			claimedObj.SetActive(true);
		}


	}

	void OnEnable()
	{
		// The panel is reset to the right on every enable, so the slide-in starts from the same
		// place even after a previous exit to the left.
		panelTransform.localPosition = new Vector3( panelRightPosX , panelTransform.localPosition.y , panelTransform.localPosition.z);

		// The cash, thumbs and car effects start only once the slide-in completes.
		panelTransform.DOLocalMoveX( panelDefaultPosX , panelAnimDuration , false).SetEase( Ease.OutExpo).OnComplete( StartAnimation );
	}

	void StartAnimation()
	{
		powerSpawner.SpawnCash( cashRainTransform.position );
		powerSpawner.SpawnFacebookThumbs( facebookIconTransform.position );
		carAnimation.Set();
	}

	public void ShowView()
	{
		Show();
	}

	/// <summary>
	/// Returns true when the panel was shown, and false when the reward was already claimed.
	/// </summary>
	public bool SetIfNotClaimed()
	{
		LoadFacebookStatus();

		if(Data.facebookStatus)
		{
			return false;
		}
		else
		{
			Show();
			return true;
		}
	}

	void OnCloseButtonClicked()
	{

		AnalyticsEvent.Custom( EventName.SOCIAL , new Dictionary<string,object>{
			{ EventName.SOCIAL , EventName.SOCIAL_FACEBOOK_CROSS }
		});


		carAnimation.CarOut();
		powerSpawner.DeactivateCash();
		powerSpawner.DeactivateFacebookThumbs();
		// Hide runs on tween completion, so the object stays active until the slide-out has
		// finished.
		panelTransform.DOLocalMoveX( panelLeftPosX , panelAnimDuration , false).SetEase( Ease.InExpo).OnComplete(Hide);
	}

	void OnLaterButtonClicked()
	{

		AnalyticsEvent.Custom( EventName.SOCIAL , new Dictionary<string,object>{
			{ EventName.SOCIAL , EventName.SOCIAL_FACEBOOK_LATER }
		});

		carAnimation.CarOut();
		powerSpawner.DeactivateCash();
		powerSpawner.DeactivateFacebookThumbs();
		panelTransform.DOLocalMoveX( panelLeftPosX , panelAnimDuration , false).SetEase( Ease.InExpo).OnComplete(Hide);
	}

	void OnYesButtonClicked()
	{

		AnalyticsEvent.Custom( EventName.SOCIAL , new Dictionary<string,object>{
			{ EventName.SOCIAL , EventName.SOCIAL_FACEBOOK_YEA }
		});

		
		Application.OpenURL( link );
		// GiveReward runs after the delay whether or not the link was actually visited.
		Invoke("GiveReward" , rewardDuration);

		powerSpawner.SpawnCash( cashRainTransform.position );
		powerSpawner.SpawnFacebookThumbs( facebookIconTransform.position );
	}

	void GiveReward()
	{
		// Repeated Yes clicks each schedule a GiveReward, but only the first passes this check,
		// because it sets the flag. For example, two clicks add currency1Reward once.
		if( !Data.facebookStatus)
		{
			// For example, with currency1 at 100 and a reward of 50, the display is set from 100
			// to 150.
			currencyUtility.SetCurrency1( true , Data.currency1 , Data.currency1 + currency1Reward );
			frameworkManager.AddCurrency1(currency1Reward);
			SetFacebookStatusTrue();
			claimedObj.SetActive(true);
		}
	}

	void Show()
	{
		gameObject.SetActive(true);

		AnalyticsEvent.Custom( EventName.SOCIAL , new Dictionary<string,object>{
			{ EventName.SOCIAL , EventName.SOCIAL_FACEBOOK_SHOW }
		});
	}


	void Hide()
	{
		gameObject.SetActive(false);
	}

	public static void LoadFacebookStatus()
	{
		// When no key exists yet, the current in-memory value is saved so that later loads find
		// it.
		if(ES3.KeyExists(ESKey.FACEBOOK_STATUS))
		{
			Data.facebookStatus = ES3.Load<bool>(  ESKey.FACEBOOK_STATUS , Data.facebookStatus);
		}
		else
		{
			ES3.Save< bool > ( ESKey.FACEBOOK_STATUS ,  Data.facebookStatus );
		}
	}

	/// <summary>
	/// Updates memory and storage together, so the claim survives restarts.
	/// </summary>
	public static void SetFacebookStatusTrue()
	{
		Data.facebookStatus = true;
		ES3.Save< bool > ( ESKey.FACEBOOK_STATUS ,  Data.facebookStatus );
	}

}
