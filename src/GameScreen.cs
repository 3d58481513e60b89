/*
 * Drives the in-game HUD from the static Data values: a health slider, health images tinted by a
 * 30% threshold, a cash label, and a damage flash with an optional camera shake. Set sizes the
 * slider, refreshes both readouts and activates the screen. Both damage methods share one overlay
 * image, so each first kills both fade sequences and cancels any pending hide before starting its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameScreen : MonoBehaviour 
{    
    public Slider carHealthSlider;
    public List<Image> healthImage;
    public Text cashText;

    public Camera mainCamera;
    public float shakeDuration;
    public float shakeStrength;

    public GameObject playerDamageImageObject;
    public Image playerDamageImage;
    public float damageFadeDuration;
    public float damageScreenDuration;
    public float bulletDamageFadeDuration;
    public float bulletDamageScreenDuration;

    private Sequence carDamageSequence;
    private Sequence bulletDamageSequence;

    #region Methods

    /// <summary>
    /// The slider's maxValue is set before UpdateHealth because a Unity Slider clamps its value to
    /// maxValue, so an older, smaller maximum would cap the displayed health.
    /// </summary>
    public void Set() 
    {
		carHealthSlider.maxValue = Data.playerCarTotalHealthUtitility;
        UpdateHealth();        
        UpdateCash();
        Show();
	}

    public void Deactivate()
    {
        Hide();
    }

    public void UpdateHealth()
    {
        carHealthSlider.value = Data.playerCarHealthUtility;
        // Example: a total of 100 gives a threshold of 30, so a health of 30 tints the images
        // orange-red and a health of 31 keeps them cyan-green.
        float l_healthCheck = Data.playerCarTotalHealthUtitility * 0.3f;
        if(Data.playerCarHealthUtility <= l_healthCheck)
        {
            foreach (var item in healthImage)
            {
                item.color = new Color(1,0.25f,0,1);   
            }
        }
        else
        {
            foreach (var item in healthImage)
            {
                item.color = new Color(0,1,0.75f,1);
            }
        }
    }

    public void UpdateCash()
    {
        cashText.text = Data.playerCashEarnedInGameUtility.ToString();
    }

    public void PlayerCarDamage()
    {
        // Both sequences are stopped because they fade the same image, and a running tween would
        // otherwise fight the new one over its alpha.
        carDamageSequence.Kill(false);
        bulletDamageSequence.Kill(false);

        // The shake uses vibrato 10 and randomness 0, and it runs on its own tween, so it is not
        // stopped by the Kill calls above.
        mainCamera.DOShakePosition(shakeDuration,shakeStrength, 10 , 0);

        // Alpha is reset to 0 so the flash always starts from transparent, even if a killed
        // sequence left the image partly faded.
        playerDamageImage.color = new Color(1, 1, 1, 0);
        playerDamageImageObject.SetActive(true);
        carDamageSequence = DOTween.Sequence();
        carDamageSequence.Append(playerDamageImage.DOFade(1,damageFadeDuration));
        carDamageSequence.Append(playerDamageImage.DOFade(0,damageFadeDuration));
        // Hiding is timed separately from the fade; if damageScreenDuration is shorter than twice
        // damageFadeDuration, the image disappears before its fade-out ends. An earlier pending
        // hide is cancelled so it cannot hide the image during this newer flash.
        CancelInvoke("playerDamageImageDeactive");
        Invoke("playerDamageImageDeactive", damageScreenDuration);
    }

    public void PlayerCarBulletDamage()
    {
        // This is the same flash as PlayerCarDamage but with its own durations and no camera
        // shake.
        carDamageSequence.Kill(false);
        bulletDamageSequence.Kill(false);

        playerDamageImage.color = new Color(1, 1, 1, 0);
        playerDamageImageObject.SetActive(true);
        bulletDamageSequence = DOTween.Sequence();
        bulletDamageSequence.Append(playerDamageImage.DOFade(1,bulletDamageFadeDuration));
        bulletDamageSequence.Append(playerDamageImage.DOFade(0,bulletDamageFadeDuration));
        CancelInvoke("playerDamageImageDeactive");
        Invoke("playerDamageImageDeactive", bulletDamageScreenDuration);
    }

    private void playerDamageImageDeactive()
    {
        playerDamageImageObject.SetActive(false);
    }
    #endregion

    #region Show & Hide

    private void Show () 
    {
		gameObject.SetActive (true);
	}

	private void Hide ()
	{
		gameObject.SetActive (false);
	}

	#endregion
}
