/*
 * Plays a list of tracks through one AudioSource, keeps a current index, and stores per-track lock
 * flags with ES3 under one key. OnEnable loads the flags and starts playback. Update then polls
 * for a finished clip and advances, wrapping around by the length of lockStatus. After each
 * selection the track name, scroll animation and lock state are pushed to MusicPlayer. Manual
 * calls pass auto false; Update and startup pass true, which changes how locked tracks and repeat
 * are handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicPlayerService : MonoBehaviour
{

    [System.Serializable]
    public class Music
    {
        public AudioClip audioClip;
    }

    public MusicPlayer musicPlayer;

    public AudioSource musicAudioSource;

    /// <summary>
    /// Index i locks music[i] and MUSIC_TRACKS[i], so all three must stay the same length and
    /// order.
    /// </summary>
    public bool[] lockStatus;

    public const int SPINNER_INDEX = 2;
    public const int MUSIC_PACK_INDEX = 3;
    public const int ROYAL_PACK_INDEX = 4;

    public List<Music> music;

    public bool isMusicPlaying = false;

    private int currentMusicIndex;

    #region UnityMethods

    private void OnEnable()
    {
        LoadMusicLocks();
    }

    void Update()
    {
        // isMusicPlaying tells a clip that ended apart from a user stop; StopMusic clears it so
        // this check does not restart playback.
        if (isMusicPlaying && !musicAudioSource.isPlaying)
        {
            PlayNextMusic(true);
        }
    }

    #endregion

    public void LoadMusicLocks()
    {
        if (ES3.KeyExists(ESKey.MUSIC_LOCKS))
        {
            // The stored array replaces the inspector one, so from then on its length governs
            // wrap-around.
            lockStatus = ES3.Load<bool[]>(ESKey.MUSIC_LOCKS, lockStatus);
        }
        else
        {
            // On first run the inspector defaults are saved as the starting locks.
            ES3.Save(ESKey.MUSIC_LOCKS, lockStatus);
        }

        PlayMusicOnGameStart();
    }

    /// <summary>
    /// Each unlock clears one fixed index and saves the whole array at once, so the change survives
    /// a restart.
    /// </summary>
    public void UnLockSpinnerMusic()
    {
        lockStatus[SPINNER_INDEX] = false;
        ES3.Save(ESKey.MUSIC_LOCKS, lockStatus);
    }
    
    public void UnLockShopMusicPack()
    {
        lockStatus[MUSIC_PACK_INDEX] = false;
        ES3.Save(ESKey.MUSIC_LOCKS, lockStatus);
    }

    public void UnLockShopRoyalMusicPack()
    {
        lockStatus[ROYAL_PACK_INDEX] = false;
        ES3.Save(ESKey.MUSIC_LOCKS, lockStatus);
    }

    #region PlayMusicMethods

    public void PlayMusicOnGameStart()
    {
        PlayMusic(true);
    }

    public void PlayMusic(bool auto)
    {
        if (!lockStatus[currentMusicIndex])
        {
            musicAudioSource.clip = music[currentMusicIndex].audioClip;
            musicAudioSource.Play();
            isMusicPlaying = true;
        }
        else
        {
            // On auto, a locked track is skipped by moving on, and returns before the UI update,
            // so the locked track is never shown.
            if (auto)
            {
                PlayNextMusic(true);
                return;
            }

            if (!auto)
            {
                // A manual pick of a locked track stops whatever was playing, then falls through
                // so the UI shows the lock.
                StopMusic();
            }
        }
        
        musicPlayer.musicNameText.text = LocalizationService.GetLocalLanguage(LocalizationKey.MUSIC_TRACKS[currentMusicIndex]);
        musicPlayer.SettextPanelAnim();
        musicPlayer.MusicLockedStatus(lockStatus[currentMusicIndex]);
    }

    public void PlayNextMusic(bool auto)
    {
        // Repeat applies only to auto-advance on an unlocked track and replays the same index; a
        // manual next always moves on.
        if (Data.musicRepeat && auto && !lockStatus[currentMusicIndex])
        {
            PlayMusic(auto);
            return;
        }

        // With 5 flags and index 4, 4 + 1 is not below 5, so the index wraps to 0.
        if (currentMusicIndex + 1 < lockStatus.Length)
        {
            currentMusicIndex++;
            PlayMusic(auto);
        }
        else
        {
            currentMusicIndex = 0;
            PlayMusic(auto);
        }

    }

    public void PlayPreviousMusic(bool auto)
    {
        if (currentMusicIndex != 0)
        {
            currentMusicIndex--;
            PlayMusic(auto);
        }
        else
        {
            // Stepping back from index 0 with 5 flags lands on 4.
            currentMusicIndex = lockStatus.Length - 1;
            PlayMusic(auto);
        }
    }

    #endregion

    #region StopMusic

    public void StopMusic()
    {
        musicAudioSource.Stop();
        isMusicPlaying = false;
    }

    #endregion
}
