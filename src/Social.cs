/*
 * Drives the social side menu. One button slides a panel between its open and closed X positions.
 * Four others each open a popup through its ShowView and log a SOCIAL analytics event whose value
 * names the button. A single flag, flipped on each toggle, holds the panel state.
 */
using DG.Tweening;
using Doozy.Engine.UI;
using Doozy.Engine.Utils.ColorModels;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Social : MonoBehaviour
{
    [Header("OUTLETS")]
    public InstagramPopup instagramPopup;
    public FacebookPopup facebookPopup;
    public SharePopup sharePopup;
    public RatePopup ratePopup;

    [Header("ANIMATION")]
    public float animDuration;
    public float panelOpenedPosX;
    public float panelClosedPosX;
    public Transform panelTransform;

    [Header("BUTTONS")]
    public Button social;
    public Button instagram;
    public Button facebook;
    public Button cameraButton;
    public Button rate;

    /// <summary>
    /// Starts false, so the first social click opens the panel.
    /// </summary>
    private bool isPanelOpened;

    private void Awake()
    {
        social.onClick.AddListener(OnSocialButtonClicked);
        instagram.onClick.AddListener(OnInstagramButtonClicked);
        facebook.onClick.AddListener(OnFacebookButtonClicked);
        // The camera button opens the share popup.
        cameraButton.onClick.AddListener(OnShareButtonClicked);
        rate.onClick.AddListener(OnRateButtonClicked);     
    }

    private void OnSocialButtonClicked()
    {
        // The flag is flipped when the tween starts, not when it ends.
        if (isPanelOpened)
        {
            panelTransform.DOLocalMoveX(panelClosedPosX, animDuration).SetEase(Ease.InExpo);
            isPanelOpened = false;
        }
        else
        {
            // OutExpo when opening and InExpo when closing, matching the popups' slide in and out.
            panelTransform.DOLocalMoveX(panelOpenedPosX, animDuration).SetEase(Ease.OutExpo);
            isPanelOpened = true;
        }

        // Logs the event with no parameters, unlike the popup buttons.
        AnalyticsEvent.Custom(EventName.SOCIAL, null);
    }

    private void OnInstagramButtonClicked()
    {
        instagramPopup.ShowView();

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_INSTAGRAM}
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }

    private void OnFacebookButtonClicked()
    {
        facebookPopup.ShowView();

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_FACEBOOK}
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }

    private void OnShareButtonClicked()
    {
        // SharePopup.ShowView shows the popup even when the share reward is already claimed.
        sharePopup.ShowView();

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_SHARE}
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }

    private void OnRateButtonClicked()
    {
        // RatePopup.ShowView likewise ignores whether the rate reward was claimed.
        ratePopup.ShowView();

        string eventName = EventName.SOCIAL;
        Dictionary<string, object> eventData = new Dictionary<string, object>
        {
            {EventName.SOCIAL, EventName.SOCIAL_RATE}
        };

        AnalyticsEvent.Custom(eventName, eventData);
    }
}
