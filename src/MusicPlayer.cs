/*
 * Drives the music player panel and logs an analytics event for each control. Its buttons forward
 * to MusicPlayerService, which calls back into SettextPanelAnim and MusicLockedStatus after every
 * track change to refresh the scrolling name, the play/pause sprite, the lock overlay and the
 * glow. The repeat toggle writes Data.musicRepeat, which the service reads only when it advances
 * on its own. The panel holds no track state itself; it reads isMusicPlaying to decide what the
 * play/pause button does.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using DG.Tweening;

public class MusicPlayer : MonoBehaviour
{
    public MusicPlayerService musicPlayerService;

    public ShopPopup shopPopup;

    public float textStartLimit;
    public float textEndLimit;
    public float textAnimDuration;
    public int textLoopNo;

    public Text musicNameText;

    public Transform nameTextTransform;

    public GameObject musicLock;

    public Sprite playSprite;
    public Sprite pauseSprite;

    public Button prevMusic;
    public Button playNPauseMusic;
    public Button nextMusic;
    public Button buyMusic;

    public Toggle repeatMusic;

    public float glowAnimDuration;
    public int glowAnimLoops;
    public Image glowImage;

    private Tween textTween;
    private Tween buttonGlowTween;

    #region UnityMethods

    void Awake()
    {
        prevMusic.onClick.AddListener(OnPrevMusicButtonClicked);
        playNPauseMusic.onClick.AddListener(OnPlayNPauseMusicButtonClicked);
        nextMusic.onClick.AddListener(OnNextMusicButtonClicked);
        buyMusic.onClick.AddListener(OnBuyMusicButtonClicked);
        repeatMusic.onValueChanged.AddListener(OnValueChangeButtonClicked);
    }

    private void OnDisable()
    {
        textTween.Kill();
    }
    #endregion

    /// <summary>
    /// Called by the service each time a track is chosen, so the old tween is killed first to stop
    /// two tweens moving the same transform.
    /// </summary>
    public void SettextPanelAnim()
    {
        textTween.Kill();
        // Resets x to textStartLimit so every track's name starts scrolling from the same point,
        // even if the last tween stopped midway.
        nameTextTransform.localPosition = new Vector3(textStartLimit, nameTextTransform.localPosition.y, nameTextTransform.localPosition.z);
        // Yoyo loops move the text from textStartLimit to textEndLimit and back again, textLoopNo
        // legs in all.
        textTween = nameTextTransform.DOLocalMoveX(textEndLimit, textAnimDuration).SetLoops(textLoopNo, LoopType.Yoyo);
    }

    /// <summary>
    /// The service only reaches this with a locked track on manual selection; auto-advance skips
    /// locked tracks before the UI is updated.
    /// </summary>
    public void MusicLockedStatus(bool lockStatus)
    {
        if (lockStatus)
        {
            // A locked track is stopped, so the button offers play again.
            playNPauseMusic.image.sprite = playSprite;
            musicLock.SetActive(true);

            buttonGlowTween.Kill();
            // The alpha is reset to full first so each pulse starts from the same value, not from
            // where a killed tween left it.
            glowImage.color = new Color(1f, 1f, 1f, 1f);
            // The glow pulses between full and 0.1 alpha for glowAnimLoops legs while the track is
            // locked.
            buttonGlowTween = glowImage.DOFade(0.1f, glowAnimDuration).SetLoops(glowAnimLoops, LoopType.Yoyo);
        }
        else
        {
            buttonGlowTween.Kill();
            glowImage.color = new Color(1f, 1f, 1f, 1f);

            // The pause sprite is set here because PlayMusic reports an unlocked track through
            // this method after it starts playing.
            playNPauseMusic.image.sprite = pauseSprite;
            musicLock.SetActive(false);
        }
    }

    #region ButtonMethods

    private void OnPrevMusicButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.MUSIC_PREV);
        musicPlayerService.PlayPreviousMusic(false);
    }

    private void OnPlayNPauseMusicButtonClicked()
    {
        // Pause sets the sprite directly because StopMusic does not touch the UI, while play
        // relies on PlayMusic calling back into MusicLockedStatus.
        if (musicPlayerService.isMusicPlaying)
        {
            AnalyticsEvent.Custom(EventName.MUSIC_PAUSE);
            musicPlayerService.StopMusic();
            playNPauseMusic.image.sprite = playSprite;
        }
        else
        {
            AnalyticsEvent.Custom(EventName.MUSIC_PLAY);
            // Passing false marks this as manual, so a locked current track is stopped and shown
            // as locked instead of skipped.
            musicPlayerService.PlayMusic(false);
        }
    }

    private void OnNextMusicButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.MUSIC_NEXT);
        musicPlayerService.PlayNextMusic(false);
    }

    private void OnBuyMusicButtonClicked()
    {
        AnalyticsEvent.Custom(EventName.MUSIC_UNLOCK);
        shopPopup.Set();
    }

    private void OnValueChangeButtonClicked(bool status)
    {
        if (status)
        {
            Data.musicRepeat = true;
            AnalyticsEvent.Custom(EventName.Music_REPEAT);
        }
        else
        {
            Data.musicRepeat = false;
            AnalyticsEvent.Custom(EventName.MUSIC_NON_REPEAT);
        }
    }

    #endregion
}
