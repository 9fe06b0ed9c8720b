/*
 * Runs the level-select scene as a TouchStates subclass. On start it fades in, shows the ending
 * once and scrolls the list toward the saved progress. Its overridden hooks pass drag deltas and
 * the release to VerticalScroll and act on taps by the tapped object's name. Progress comes from
 * the highestLevelId key in PlayerPrefs, the same key LevelState reads, so both agree on which
 * level is current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class TouchStates_Splash : TouchStates
{
    public int highestLevelId;
    public RectTransform content;
    public Image black;
    public VerticalScroll _verticalScroll;
    public GameObject Ending;

    // Use this for initialization
    IEnumerator Start () {
        RandomLevelSound.instance.FadeSoundBack();

        black.color = Color.black;
        // The black overlay goes from opaque to clear over 1 s, revealing the scene.
        black.DOColor(new Color(0f,0f,0f,0f), 1f).SetEase(Ease.InOutQuad);

        highestLevelId = PlayerPrefs.GetInt("highestLevelId", 0);

        // seenEnding is written before Ending is shown, so the ending appears only the first time
        // progress reaches 7, until prefs are reset.
        if (highestLevelId == 7 && !PlayerPrefs.HasKey("seenEnding"))
        {
            PlayerPrefs.SetString("seenEnding", "true");
            Ending.SetActive(true);
        }

        // After 0.6 s the list starts scrolling while the overlay is still partly faded.
        yield return new WaitForSeconds(0.6f);

        // Progress 1 to 5 scrolls content to y 2070 and progress 6 or 7 scrolls it to 2740; 0 and
        // any other value leave it in place.
        switch (highestLevelId)
        {
            case 0:
                break;
            case 1:
                content.DOAnchorPosY(2070, 1f).SetEase(Ease.InOutQuad) ;
                break;
            case 2:
                content.DOAnchorPosY(2070, 1f).SetEase(Ease.InOutQuad);
                break;
            case 3:
                content.DOAnchorPosY(2070, 1f).SetEase(Ease.InOutQuad);
                break;
            case 4:
                content.DOAnchorPosY(2070, 1f).SetEase(Ease.InOutQuad);
                break;
            case 5:
                content.DOAnchorPosY(2070, 1f).SetEase(Ease.InOutQuad);
                break;
            case 6:
                content.DOAnchorPosY(2740, 1f).SetEase(Ease.InOutQuad);
                break;
            case 7:
                content.DOAnchorPosY(2740, 1f).SetEase(Ease.InOutQuad);
                break;
        }
	}

    public override void ExtendedUpscrolling(GameObject obj, float yDifference) {
        _verticalScroll.Scroll(yDifference);
    }

    public override void ExtendedStopScrolling() {
        _verticalScroll.StopScrolling();
    }

    void KillEnding()
    {
        Destroy(Ending);
    }

    public override void ExtendedClicks(GameObject clickedObj) {
        // A null object is ignored.
        if(clickedObj != null)
        {
            switch (clickedObj.name)
            {
                case "Ending":
                    // The Ending panel fades out over 0.4 s, and KillEnding then destroys it.
                    Ending.GetComponent<CanvasGroup>().DOFade(0f, 0.4f).OnComplete(KillEnding);
                    SoundManager.instance.PlayInteractSound();
                    break;

                case "ResetPrefs":
                    // Deletes every saved key, including highestLevelId and seenEnding, then
                    // reloads Splash so every button is restyled as at a fresh start.
                    PlayerPrefs.DeleteAll();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Splash");
                    break;

                // Each level case fades the RandomLevelSound track, plays the tap sound and loads
                // the scene whose name equals the tapped object's name.
                case "Level_00":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_00");
                    break;

                case "Level_01":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_01");
                    break;

                case "Level_02":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_02");
                    break;

                case "Level_03":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_03");
                    break;

                case "Level_04":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_04");
                    break;

                case "Level_05":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_05");
                    break;

                case "Level_06":
                    RandomLevelSound.instance.FadeSound();
                    SoundManager.instance.PlayInteractSound();
                    SceneManager.LoadScene("Level_06");
                    break;
            }
        }
    }
}
