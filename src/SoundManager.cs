/*
 * Provides a singleton that survives scene loads and plays one-shot clips on the first idle source
 * of a fixed pool of AudioSources. Other scripts reach it through the static instance. Helper
 * methods load clips from Resources, pick random variants that avoid repeating the previous pick,
 * and limit ball impact sounds with a cooldown coroutine. Start loads the interact and bump clips,
 * so their play methods depend on Start having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// PlaySingle takes the first source that is not playing and drops the clip without a sound
    /// when every source is busy.
    /// </summary>
    public AudioSource[] efxSources;
    public static SoundManager instance = null;

    private AudioClip[] interactClips = new AudioClip[5];
    /// <summary>
    /// Holds the index of the last interact clip played. It starts at 0, so the first pick is never
    /// clip 0.
    /// </summary>
    private int interactSoundNumber;

    private AudioClip[] ballBumpClips = new AudioClip[2];
    private int ballBumpSoundNumber;
    /// <summary>
    /// BumpCooldown clears this flag for 1.4 seconds after each bump sound.
    /// </summary>
    private bool canPlayBump = true;


    public float lowPitchRange = 0.95f;
    public float highPitchRange = 1.05f;

    void Awake()
    {
        //Check if instance already exists
        if (instance == null)
        //if not, set instance to this
        {
            instance = this;
        }
        //If instance already exists and it's not this:
        else if (instance != this)
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a SoundManager.
            Destroy(gameObject);


        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        LoadInteractClips();
        LoadBallBumps();
    }

    //Used to play single sound clips.
    public void PlaySingle(AudioClip clip)
    {
        // Sources are scanned in array order, so earlier ones are preferred, and a new clip never
        // interrupts one that is already playing.
        for (int i = 0; i < efxSources.Length; i++)
        {
            if (efxSources[i].isPlaying == false)
            {
                efxSources[i].clip = clip;
                efxSources[i].Play();
                break;
            }
        }

    }

    public void PlayBallGenericDeath()
    {
        // The clip is loaded from Resources on every call instead of being kept, and a missing
        // path yields a null clip.
        AudioClip fetchClip = Resources.Load("Sound/GeneralGameplay/ball death_generic") as AudioClip;
        PlaySingle(fetchClip);
    }


    public void PlayBallRespawn()
    {
        AudioClip fetchClip = Resources.Load("Sound/GeneralGameplay/ball respawn") as AudioClip;
        PlaySingle(fetchClip);
    }

    public void PlayInteractSound()
    {
        // The chosen index is stored so the next call can avoid repeating it.
        interactSoundNumber = CalculateRandomSound(interactClips, interactSoundNumber);
        PlaySingle(interactClips[interactSoundNumber]);
    }

    private void LoadInteractClips()
    {
        interactClips[0] = Resources.Load("Sound/GeneralGameplay/interact_01") as AudioClip;
        interactClips[1] = Resources.Load("Sound/GeneralGameplay/interact_02") as AudioClip;
        interactClips[2] = Resources.Load("Sound/GeneralGameplay/interact_03") as AudioClip;
        interactClips[3] = Resources.Load("Sound/GeneralGameplay/interact_04") as AudioClip;
        interactClips[4] = Resources.Load("Sound/GeneralGameplay/interact_05") as AudioClip;
    }

    private void LoadBallBumps()
    {
        ballBumpClips[0] = Resources.Load("Sound/GeneralGameplay/ball_impact_01") as AudioClip;
        ballBumpClips[1] = Resources.Load("Sound/GeneralGameplay/ball_impact_02") as AudioClip;
    }

    /// <summary>
    /// Rolls an index in [0, Length) and, if it equals the previous one, steps down by one, or up
    /// from 0. With length 5 and previous 3, a roll of 3 gives 2; with previous 0, a roll of 0
    /// gives 1. The result always differs from the previous index, but that neighbour gets twice
    /// the odds. The array needs at least two clips for the step up from 0 to stay in range.
    /// </summary>
    private int CalculateRandomSound(AudioClip[] theseClips, int previousClip)
    {
        int newClip = Random.Range(0, theseClips.Length);
        if (newClip == previousClip)
        {
            if (newClip == 0)
            {
                newClip++;
            }
            else
            {
                newClip--;
            }
        }
        return newClip;
    }

    public void PlayBallBump()
    {
        if (canPlayBump)
        {
            // Either bump clip is picked with even odds, and unlike interact sounds a repeat is
            // allowed.
            ballBumpSoundNumber = Random.Range(0, 2);
            PlaySingle(ballBumpClips[ballBumpSoundNumber]);
            // The cooldown starts after the sound plays, so bumps within the next 1.4 seconds are
            // skipped, not queued.
            StartCoroutine(BumpCooldown());
        }

    }

    IEnumerator BumpCooldown()
    {
        canPlayBump = false;
        yield return new WaitForSeconds(1.4f);
        canPlayBump = true;
    }
}
