/*
 * Ignores side scrolling. A click on BubbleClick plays destroyBubbleSound and pops that bubble.
 */
using UnityEngine;

public class TouchStates_04 : TouchStates
{
    public override void ExtendedSideScrolling(GameObject obj, float scrollAmount)
    {
    }

    public AudioClip destroyBubbleSound;

    public override void ExtendedClicks(GameObject clickedObj)
    {
        if (clickedObj != null)
        {
            switch (clickedObj.name)
            {
                case ("BubbleClick"):
                    SoundManager.instance.PlaySingle(destroyBubbleSound);
                    // BubbleLogic sits two levels above the click target, and the coroutine runs
                    // on that BubbleLogic itself.
                    clickedObj.transform.parent.parent.GetComponent<BubbleLogic>().StartCoroutine(clickedObj.transform.parent.parent.GetComponent<BubbleLogic>().DeactivateBubble());
                    break;
            }
        }
    }
}
