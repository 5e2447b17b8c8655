/*
 * Plays answer and number clips as one-shots on the effects source and starts or stops the music
 * source.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public AudioSource _musicSource;
    public AudioSource _effectsSource;
    public AudioClip _rightClip;
    public AudioClip _wrongClip;
    // _numberClips[n - 1] speaks the number n.
    public AudioClip[] _numberClips;

    public void PlayAnswer(bool right)
    {
        _effectsSource.PlayOneShot(right ? _rightClip : _wrongClip);
    }

    public void PlayMusicAudio(bool play)
    {
        if (play)
            _musicSource.Play();
        else
            _musicSource.Stop();
    }

    public void PlayNumberSound(int number)
    {
        // number must be from 1 to the clip count; 0 indexes outside the array.
        _effectsSource.PlayOneShot(_numberClips[number - 1]);
    }
}
