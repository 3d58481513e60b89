/*
 * Spins a blade about its Z axis every frame. Tapping its button logs an analytics event and opens
 * the spinner popup.
 */
using DG.Tweening;
using Doozy.Engine.UI;
using Doozy.Engine.Utils.ColorModels;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Spinner : MonoBehaviour
{
    [Header("OUTLETS")]
    public SpinnerPopup spinnerPopup;

    [Header("BUTTONS")]
    public Button spinnerButton;

    [Header("SPINNER")]
    public float rotateSpeed;
    public Transform bladeTransform;

    private void Awake()
    {
        spinnerButton.onClick.AddListener(OnSpinnerButtonClicked);
    }

    private void Update()
    {
        // rotateSpeed is in degrees per second, scaled by frame time, so 90 gives a quarter turn
        // each second.
        bladeTransform.Rotate(new Vector3(0f, 0f, Time.deltaTime * rotateSpeed));
    }

    private void OnSpinnerButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.SPINNER, null);

        spinnerPopup.Set();
    }
}
