/*
 * At Start, adds one AudioSource per assigned clip to this GameObject and publishes each in a
 * static field. Other scripts can then play a sound without a reference, as
 * SoundManager.buttonAudioSource.Play() does. None of the sources plays on awake or loops; only
 * their volumes differ.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioClip foulAudioClip;
    public AudioClip buttonAudioClip;

    public AudioClip coinbPockettedAudioClip;
    public AudioClip striker_border_AudioClip, striker_coin_AudioClip, coin_coin_AudioClip, coin_borderAudioClip;

    public static AudioSource striker_border_AudioSource, striker_coin_AudioSource, coin_coin_AudioSource, coin_border_AudioSource;

    public static AudioSource foulAudioSource;
    public static AudioSource buttonAudioSource;
    public static AudioSource coinPockettedAudioSource;

    /// <summary>
    /// Each call adds a separate component, so each clip has its own source and can play at the
    /// same time as the others.
    /// </summary>
    private AudioSource AddAudio(AudioClip clip, bool playOnAwake, bool loop, float volume)
    {
        AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
        newAudioSource.clip = clip;
        newAudioSource.playOnAwake = playOnAwake;
        newAudioSource.loop = loop;
        newAudioSource.volume = volume;

        return newAudioSource;
    }
    // Use this for initialization
    void Start()
    {

        // The statics stay null until this Start runs, so callers depend on this object having
        // started first.
        foulAudioSource = AddAudio(foulAudioClip, false, false, 0.6f);
        buttonAudioSource = AddAudio(buttonAudioClip, false, false, 1f);
        coinPockettedAudioSource = AddAudio(coinbPockettedAudioClip, false, false, 0.7f);
        striker_border_AudioSource = AddAudio(striker_border_AudioClip, false, false, 1f);
        striker_coin_AudioSource = AddAudio(striker_coin_AudioClip, false, false, 1f);
        coin_coin_AudioSource = AddAudio(coin_coin_AudioClip, false, false, 1f);
        coin_border_AudioSource = AddAudio(coin_borderAudioClip, false, false, 1f);

    }
}
