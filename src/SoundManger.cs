/*
 * Plays menu music by setting the music source's clip, and effects as one-shots on a second source
 * so they can overlap the music.
 */
using UnityEngine;

/// <summary>
/// Plays the menu music and the game's sound effects.
/// </summary>
public class SoundManger : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource effectSource;
    public AudioClip mainMenuClip;
    public AudioClip btnClickClip;
    public AudioClip playerHitedClip;

    public void MainMenuSound()
    {
        musicSource.clip = mainMenuClip;
        musicSource.Play();
    }

    public void BtnClickSound()
    {
        // PlayOneShot leaves the source's clip untouched, so several effects may sound at once.
        effectSource.PlayOneShot(btnClickClip);
    }

    public void PlayerHitedSound()
    {
        effectSource.PlayOneShot(playerHitedClip);
    }
}
