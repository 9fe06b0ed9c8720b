/*
 * Plays a clip through the shared sound manager when a collider with the given tag hits this
 * object, then ignores further hits for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayAudioOnCollision : MonoBehaviour
{
    public AudioClip thisClip;
    private bool shouldPlay = true;
    public string collisionTag = "Speler";

    void OnCollisionEnter2D(Collision2D other)
    {
        if (shouldPlay)
        {

            if (other.collider.CompareTag(collisionTag))
            {
                // StartCoroutine runs only up to the first wait here, so clearing the flag on the
                // next line still holds until the second passes.
                StartCoroutine(DelayNextSound());
                shouldPlay = false;
                SoundManager.instance.PlaySingle(thisClip);
            }
        }
    }


    IEnumerator DelayNextSound()
    {
        yield return new WaitForSeconds(1);
        shouldPlay = true;
    }

}
