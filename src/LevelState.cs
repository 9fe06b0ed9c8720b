/*
 * Styles one level button from the highestLevelId key in PlayerPrefs. The level equal to that
 * value is current, lower ids are done and higher ids are locked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelState : MonoBehaviour {
    public int levelId;
    public Text levelIdText;
    public Image pulse;
    public Image circle;

    public Color offColor = Color.white ;
    public Color onColor = Color.black;

    void Start ()
    {
        int highestId = PlayerPrefs.GetInt("highestLevelId", 0);
		if(highestId == levelId)
        {
            StartCoroutine(CurrentLevel());
        }
        else if (highestId > levelId)
        {
            LevelDone();
        }
        else
        {
            LevelUnavailable();
        }
    }

    /// <summary>
    /// The current level starts with a white circle and black text. After 1.5 s it shows the pulse,
    /// plays its WakeUpPulse state and tweens the circle to onColor and the text to offColor.
    /// </summary>
    IEnumerator CurrentLevel() {
        pulse.gameObject.SetActive(false);
        circle.color = Color.white;
        levelIdText.color = Color.black;

        yield return new WaitForSeconds(1);

        yield return new WaitForSeconds(0.5f);
        pulse.gameObject.SetActive(true);
        pulse.GetComponent<Animator>().Play("WakeUpPulse");
        circle.DOColor(onColor, 0.5f);
        levelIdText.DOColor(offColor, 0.4f);
    }

    void LevelDone()
    {
        pulse.gameObject.SetActive(false);
    }

    void LevelUnavailable()
    {
        pulse.gameObject.SetActive(false);
        circle.color = new Color(255f,255f,255f,1f);
        levelIdText.color = new Color(0,0,0,1);
        // Removing the Button means a locked level cannot be tapped.
        Destroy(GetComponent<Button>());
    }
}
