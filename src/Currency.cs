/*
 * Animates two on-screen currency counters. Each setter shows the counter's panel, starts a
 * DOTween scale shake on its icon, and then either arms a per-frame count-up or writes the start
 * value at once. Update drives each armed count-up by advancing the shared lerp fraction and
 * writing the interpolated integer until the final value is shown. When the shake completes, its
 * callback clears the count-up flag and hides the panel, so a count-up that takes longer than the
 * shake stops at whatever value it had reached.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Currency : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Progress of the count-up, from 0 to 1. Both counters share it, so when both are counting it
    /// advances twice per frame.
    /// </summary>
    public float lerp;
    [Header("Icon Shake")]
    public float iconShakeDuration;
    public float iconShakeStrength;

    [Header("Root Currency Adding")]
    public float currencyAddDuration;

    //Main Screen Controller
    public int currency1StartLimit;
    public int currency1FinalLimit;
    public Text currency1;
    public Transform currency1IconTransform;
    public GameObject currency1Obj;

    //Car Selection
    public int currency2StartLimit;
    public int currency2FinalLimit;
    public Text currency2;
    public Transform currency2IconTransform;
    public GameObject currency2Obj;

    private bool increaseCurrency1;
    private bool increaseCurrency2;

    private Tween shakeTweenCurrency1;
    private Tween shakeTweenCurrency2;

    #endregion

    void Update() 
    {
        if(increaseCurrency1)
        {
            UpdateCurrency1();
        } 
        if(increaseCurrency2)
        {
            UpdateCurrency2();
        }} 
    void UpdateCurrency1() 
    {
        // With currencyAddDuration of 2 seconds, each frame adds deltaTime / 2, so lerp reaches 1
        // after about 2 seconds.
        lerp += Time.deltaTime / currencyAddDuration;
        int lerpLimit = (int)Mathf.Lerp(currency1StartLimit, currency1FinalLimit, lerp);
        currency1.text = lerpLimit.ToString();
            // Mathf.Lerp clamps t to 1, so the final value appears once lerp reaches 1. Before
            // that the cast truncates: start 100, final 200 and lerp 0.505 give 150.5, shown as
            // 150.
            if (lerpLimit == currency1FinalLimit)
            {
                increaseCurrency1  = false;
            }
    }
    void UpdateCurrency2() 
    {
        lerp = lerp + Time.deltaTime/currencyAddDuration;
        int lerpLimit = (int)Mathf.Lerp(currency2StartLimit, currency2FinalLimit, lerp);

        currency2.text = lerpLimit.ToString();
        
        if(lerpLimit == currency2FinalLimit)
        {
            increaseCurrency2  = false;
        }
    }

    public void SetCurrency1(bool increaseStatus, int currencyStartLimit, int currencyFinalLimit) 
    {

        // Killing the previous shake keeps its completion callback from hiding the panel partway
        // through the new animation.
        shakeTweenCurrency1.Kill();

        currency1Obj.SetActive(true);

        // Arguments are duration, strength, vibrato 3, randomness 45 and fadeOut true.
        shakeTweenCurrency1 = currency1IconTransform.DOShakeScale(iconShakeDuration, iconShakeStrength, 3, 45, true).OnComplete(OnCurrency1AnimComplete);

        if(increaseStatus)
        {
            currency1StartLimit = currencyStartLimit;
            currency1FinalLimit = currencyFinalLimit;
            lerp=0;
            increaseCurrency1  = true;
        }
        else
        {
            // Without an increase, only the start value is shown, and currencyFinalLimit is
            // ignored.
            currency1StartLimit = currencyStartLimit;
            currency1.text = currency1StartLimit.ToString();
        }
    }

    /// <summary>
    /// Runs when the shake ends: it stops any unfinished count-up and hides the panel.
    /// </summary>
    void OnCurrency1AnimComplete()
    {
        increaseCurrency1 = false;
        currency1Obj.SetActive(false);
    }

    /// <summary>
    /// Mirrors SetCurrency1 for the second counter. It resets the same shared lerp, so starting one
    /// count-up restarts the progress of the other.
    /// </summary>
    public void SetCurrency2(bool increaseStatus, int currencyStartLimit, int currencyFinalLimit) 
    {

        shakeTweenCurrency2.Kill();
        currency2Obj.SetActive(true);

        shakeTweenCurrency2 = currency2IconTransform.DOShakeScale(iconShakeDuration, iconShakeStrength, 3, 45, true).OnComplete(OnCurrency2AnimComplete);

        if(increaseStatus)
        {
            currency2StartLimit = currencyStartLimit;
            currency2FinalLimit = currencyFinalLimit;
            lerp=0;
            increaseCurrency2  = true;
        }
        else
        {
            currency2StartLimit = currencyStartLimit;
            currency2.text = currency2StartLimit.ToString();
        }
    }
    void OnCurrency2AnimComplete()
    {
        increaseCurrency2 = false;
        currency2Obj.SetActive(false);
    }
}
