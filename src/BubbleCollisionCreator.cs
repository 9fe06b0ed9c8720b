/*
 * Spawns a bubble whenever this object overlaps all three triggers named topBubble, middleBubble
 * and bottomBubble, then waits five seconds before it may spawn again. Each enter sets a flag and
 * tries CreateBubble, and each exit clears a flag. The wait coroutine calls CreateBubble when it
 * ends, so while all three overlaps last, bubbles keep appearing at 0, 5, 10 seconds and so on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BubbleCollisionCreator : MonoBehaviour
{
    bool topBubbleHit;
    bool middleBubbleHit;
    bool bottomBubbleHit;

    public GameObject bubblePrefab;

    bool notWaiting = true;

    public AudioClip createBubble;

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "topBubble")
        {
            topBubbleHit = true;
        }
        if (other.name == "middleBubble")
        {
            middleBubbleHit = true;
        }
        if (other.name == "bottomBubble")
        {
            bottomBubbleHit = true;
        }

        // Any trigger, named or not, prompts an attempt, and the three flags decide whether it
        // succeeds.
        CreateBubble();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "topBubble")
        {
            topBubbleHit = false;
        }
        if (other.name == "middleBubble")
        {
            middleBubbleHit = false;
        }
        if (other.name == "bottomBubble")
        {
            bottomBubbleHit = false;
        }
    }

    public void CreateBubble()
    {
        StopCoroutine(WaitForNextBubble());
        if (topBubbleHit && middleBubbleHit && bottomBubbleHit && notWaiting)
        {
            SoundManager.instance.PlaySingle(createBubble);
            GameObject go = Instantiate(bubblePrefab, transform.position, Quaternion.identity);
            go.GetComponent<Animator>().SetBool("GenerateBubble", true);
            // The new bubble eases toward this transform's height until it starts floating.
            go.GetComponent<BubbleLogic>().followObj = transform;
            StartCoroutine(WaitForNextBubble());
        }
    }

    IEnumerator WaitForNextBubble()
    {
        notWaiting = false;
        yield return new WaitForSeconds(5);
        notWaiting = true;
        CreateBubble();
        yield break;
    }
}
