/*
 * Each PlayNow call flips the Animator bool Played and picks a sound: the first call plays sound1
 * and sets it true, the second plays sound2 and sets it false, and so on.
 */
using UnityEngine;

public class SwitchAnimBool : MonoBehaviour
{
    bool hasPlayed;
    public AudioClip sound1;
    public AudioClip sound2;

    public void PlayNow()
    {
        if (hasPlayed)
        {
            hasPlayed = false;
            SoundManager.instance.PlaySingle(sound2);
            GetComponent<Animator>().SetBool("Played", false);
        }
        else
        {
            hasPlayed = true;
            SoundManager.instance.PlaySingle(sound1);
            GetComponent<Animator>().SetBool("Played", true);
        }
    }
}
