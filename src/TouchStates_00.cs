/*
 * Handles taps and drags for this level. On first play it shows the Shake hint with time frozen,
 * and a click on Shake fades the hint out and destroys it. Pressing VaseBtn while inVase is true
 * plays the grow sound and the vase animation, and moves the ball to finishPos. When that move
 * finishes, LoadNextLevel starts: it plays the win clip, fades the black image in, raises the
 * stored highest level and loads Splash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;

public class TouchStates_00 : TouchStates {
    public int currentLevelId;
    public Animator vaas;
    public bool inVase;
    public BallBehaviour ball;
    public Transform finishPos;

    public Image black;
    public GameObject Shake;
    public AudioClip flowerGrow, win;

    //vaas is animation in vase
    //inVase checks if ball is colliding with the vase
    //ball is the ball object
    //finishPos is the position of where to go after clicking the vase and the animation is finished

    void Start () {
        if (Shake) {
            if (PlayerPrefs.HasKey("firstTime")) {
                Shake.SetActive(false);
            } else {
                Shake.SetActive(true);
                // With timeScale at 0, physics and scaled-time waits stop until DisableShakeScreen
                // sets it back to 1.
                Time.timeScale = 0f;
            }
        }
    }

    public override void DisableShakeScreen () {
        Time.timeScale = 1f;
        // Start checks only whether the key exists, so the stored string never matters.
        PlayerPrefs.SetString("firstTime", "false");

        // Time is restored first, so the default scaled-time fade runs. The collider goes at once,
        // but the object is destroyed only when the 0.4 s fade completes.
        Destroy(Shake.GetComponent<BoxCollider>());
        Shake.GetComponent<CanvasGroup>().DOFade(0f, .4f).OnComplete(destroyShakeScreen);
    }

    void destroyShakeScreen () {
        Destroy(this.Shake);
    }

    public override void ExtendedSideScrolling (GameObject obj, float scrollAmount) {
        print("sidescroll");
		RectTransform rect = obj.GetComponent<RectTransform>();
		// Only x changes, by 1.7 times the amount: a scroll of 10 moves anchoredPosition.x by 17.
		rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x + (scrollAmount * 1.7f), rect.anchoredPosition.y);
	}

    public override void ExtendedClicks (GameObject clickedObj) {
        if (clickedObj != null) {
            switch (clickedObj.name) {
                case "Shake":
                    DisableShakeScreen();
                break;
            }
        }
    }

    public override void ExtendedMouseDownClicks (GameObject clickedObj) {
        if (clickedObj != null)
		{
			switch (clickedObj.name)
			{
				case "VaseBtn":
                    if (inVase) {
                        SoundManager.instance.PlaySingle(flowerGrow);
                        ball.DisableRB();
                        // NextLevel waits for this 0.6 s move, not for the vase animation started
                        // below.
                        ball.transform.DOMove(this.finishPos.position, .6f).OnComplete(NextLevel);
                        vaas.Play("Vaas");
                    }
                break;
            }
        }
    }

    void NextLevel () {
        StartCoroutine("LoadNextLevel");
    }

    IEnumerator LoadNextLevel () {
        // When the ball stops
        SoundManager.instance.PlaySingle(win);

        yield return new WaitForSeconds(1f);

        black.DOColor(new Color(0, 0, 0, 1), 1f).SetEase(Ease.InOutQuad);

        int highestLevelId = PlayerPrefs.GetInt("highestLevelId");
        // GetInt gives 0 when the key is missing. The record only rises: finishing level 2 with a
        // record of 1 stores 3, and with a record of 5 leaves it alone.
        if (highestLevelId <= currentLevelId) {
            PlayerPrefs.SetInt("highestLevelId", currentLevelId+1);
        }
        
        yield return new WaitForSeconds(1f);

        SceneManager.LoadScene("Splash");
    }
}
