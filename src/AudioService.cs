/*
 * Plays gameStartLaugh once through sfxAudioSource at soundVolume, layered over whatever that
 * source already plays.
 */
using UnityEngine;

public class AudioService : MonoBehaviour
{
    public AudioSource sfxAudioSource;
    public float soundVolume;
    public AudioClip gameStartLaugh;

    public void PlayGameStartLaugh()
    {
        sfxAudioSource.PlayOneShot(gameStartLaugh, soundVolume);
    }
}
