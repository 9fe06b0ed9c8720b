/*
 * Moves scrollObject vertically as the finger drags, lets it coast after release and springs it
 * back at the edges. Scroll runs for each drag delta: it moves the content at once and stores a
 * boosted size of the delta in extraScrollAmount and its sign in prevAmount. StopScrolling runs on
 * release and uses up that stored amount as a target 10 units per point away, then sets isLerping.
 * Update eases toward that target over lerpTime. Both paths tween back to minPos or maxPos over
 * 0.3 s once the content passes either bound by more than extraSpace.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class VerticalScroll : MonoBehaviour {

    public RectTransform scrollObject;
    float prevAmount;
    public int extraScrollAmount;
    public float extraScrollAmountFloat;
    public bool isLerping;
    float currentLerpTime;
    float moveDistance;
    Vector3 startPos;
    Vector3 endPos;

    public float minPos;
    public float maxPos;
    float speed = 0.5f;
    float lerpTime = 1f;
    
    /// <summary>
    /// How far the content may pass minPos or maxPos before it springs back to that bound.
    /// </summary>
    float extraSpace = 50f;

    private void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Update () {
        if (isLerping)
        {
            currentLerpTime += Time.deltaTime;
            if (currentLerpTime > lerpTime)
            {
                currentLerpTime = lerpTime;
            }

            float perc = currentLerpTime / lerpTime;
            // Sine ease-out: half way through the 1 s lerp, sin(pi/4) ≈ 0.71 of the distance is
            // covered, so motion starts fast and slows to a stop.
            perc = Mathf.Sin(perc * Mathf.PI * 0.5f);
            scrollObject.anchoredPosition3D = Vector3.Lerp(startPos, endPos, perc);

            // Checked every frame, so a flick that would carry far past a bound stops early and
            // tweens back instead.
            if (scrollObject.anchoredPosition3D.y < minPos - extraSpace)
            {
                isLerping = false;
                scrollObject.DOAnchorPosY(minPos, 0.3f).SetEase(Ease.InOutQuad);
            }
            if (scrollObject.anchoredPosition3D.y > maxPos + extraSpace)
            {
                isLerping = false;
                scrollObject.DOAnchorPosY(maxPos, 0.3f).SetEase(Ease.InOutQuad);
            }
        }
    }

    public void StopScrolling()
    {
        if (scrollObject.anchoredPosition3D.y < minPos - extraSpace)
        {
            isLerping = false;
            scrollObject.DOAnchorPosY(minPos, 0.3f).SetEase(Ease.InOutQuad);
            return;
        }
        if (scrollObject.anchoredPosition3D.y > maxPos + extraSpace)
        {
            isLerping = false;
            scrollObject.DOAnchorPosY(maxPos, 0.3f).SetEase(Ease.InOutQuad);
            return;
        }

        // An amount of zero leaves the content where it is.
        if (extraScrollAmount > 0)
        {
            startPos = scrollObject.anchoredPosition;
            currentLerpTime = 0f;
            isLerping = true;
            // The coast follows the sign of the last delta: a delta of 20 stores 27, giving a
            // target 270 units along this object's up vector.
            if (prevAmount < 0)
            {
                moveDistance = -extraScrollAmount * 10;
                endPos = scrollObject.anchoredPosition3D + transform.up * moveDistance;
            }
            else
            {
                moveDistance = extraScrollAmount * 10;
                endPos = scrollObject.anchoredPosition3D + transform.up * moveDistance;
            }
            extraScrollAmount = 0;
        }
    }

    private void ResetExtraAmounts()
    {
        isLerping = false;
        extraScrollAmount = 0;
        extraScrollAmountFloat = 0;
    }

    void ScrollNormal(float scrollAmount)
    {
        // Past a bound, further outward movement is refused, but movement back toward the range
        // still applies.
        if (scrollObject.anchoredPosition.y > maxPos + extraSpace && scrollAmount > 0)
        { isLerping = true; return; }
        if (scrollObject.anchoredPosition.y < minPos-extraSpace && scrollAmount < 0)
        { isLerping = true; return; }

        scrollObject.anchoredPosition = new Vector2(scrollObject.anchoredPosition.x, scrollObject.anchoredPosition.y + scrollAmount);
    }

    public void Scroll(float scrollAmount)
    {
        ScrollNormal(scrollAmount);

        extraScrollAmountFloat = 0;
        currentLerpTime = 0f;
        // A new drag cancels any coast left running from the previous release.
        if (isLerping)
        {
            isLerping = false;
            ResetExtraAmounts();
        }
        float scrollAmountPos = scrollAmount;
        if(scrollAmountPos < 0)
        {
            scrollAmountPos *= -1;
        }
        float prevAmountPos = prevAmount;
        if (prevAmountPos < 0)
        {
            prevAmountPos *= -1;
        }

        if (scrollAmount > 0)
        {
            if (prevAmount < scrollAmount)
            {
                ResetExtraAmounts();
            }
        }
        else
        {
            if (prevAmount > scrollAmount)
            {
                ResetExtraAmounts();
            }
        }

        extraScrollAmountFloat = scrollAmountPos;
        // Boosts larger drags slightly: 20^1.1 ≈ 27, while deltas above about 60 reach the 90 cap.
        extraScrollAmountFloat = Mathf.Pow(extraScrollAmountFloat, 1.1f);
        if (extraScrollAmountFloat > 90)
            extraScrollAmountFloat = 90;

        extraScrollAmount = Mathf.RoundToInt(extraScrollAmountFloat);
        prevAmount = scrollAmount;
    }
}
