/*
 * Plays a clip through the sound manager when a collider whose object name matches enters this
 * trigger. With onlyOnce set it never rearms; otherwise it rearms after delay seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAudioOnTrigger : MonoBehaviour
{
    public AudioClip thisClip;
    public bool onlyOnce;
    private bool shouldPlay = true;
    /// <summary>
    /// Matched against the entering object's name, not its tag.
    /// </summary>
    public string name = "BallBig";
    public float delay = 0.5f;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (shouldPlay)
        {

            if (other.name == name)
            {
                if (onlyOnce)
                {
                    // No coroutine is started here, so shouldPlay stays false for the rest of this
                    // component's life.
                    shouldPlay = false;
                    SoundManager.instance.PlaySingle(thisClip);
                }
                else
                {
                    StartCoroutine(DelayNextSound());
                    shouldPlay = false;
                    SoundManager.instance.PlaySingle(thisClip);
                }
            }
        }
    }


    IEnumerator DelayNextSound()
    {
        yield return new WaitForSeconds(delay);
        shouldPlay = true;
    }

}
