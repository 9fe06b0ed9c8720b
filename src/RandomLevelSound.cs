/*
 * Plays background music picked at random from clips, one track after another, kept across scenes
 * as SoundManager is. FadeSound fades the music out and FadeSoundBack fades it back in.
 */
using System.Collections;
using UnityEngine;

public class RandomLevelSound : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioClip[] clips;
    public static RandomLevelSound instance = null;

    public float fadeTime = 1f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (!musicSource.isPlaying)
        {
            musicSource.clip = clips[Random.Range(0, clips.Length)];
            musicSource.Play();
        }
    }

    public void FadeSound()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0f));
    }

    public void FadeSoundBack()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(1f));
    }

    IEnumerator Fade(float volume)
    {
        float startVolume = musicSource.volume;
        for (float time = 0; time < fadeTime; time += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(startVolume, volume, time / fadeTime);
            yield return null;
        }
        musicSource.volume = volume;
    }
}
