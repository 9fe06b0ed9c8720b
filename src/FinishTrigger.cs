/*
 * Ends a level when the first object named Ball(Clone) enters the trigger. It advances
 * LoaderLogic, enables newCol and strips the ball's PiecesLogic. Then, after the win sound and two
 * waits, it fades black in, raises the saved highestLevelId and loads Splash.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishTrigger : MonoBehaviour
{
	public GameObject newCol;
	public LoaderLogic ll;

	public int currentLevelId;

	public AudioClip win;
	bool done = false;

	public Image black;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (!done)
		{
			if (other.name == "Ball(Clone)")
			{
				ll.AddState();
				print("done");
				done = true;
				newCol.SetActive(true);
				// Removing PiecesLogic stops the ball from respawning or dying during the
				// two-second wait.
				Destroy(other.GetComponent<PiecesLogic>());
				StartCoroutine("LoadNextLevel");
			}

		}
	}

	private IEnumerator LoadNextLevel()
	{
		SoundManager.instance.PlaySingle(win);

		yield return new WaitForSeconds(2);

		black.DOColor(new Color(0, 0, 0, 1), 1).SetEase(Ease.Linear);

		var highestLevelId = PlayerPrefs.GetInt("highestLevelId");
		// The stored value only grows: finishing level 3 with 2 saved writes 4, but with 5 saved
		// it stays 5.
		if (highestLevelId <= currentLevelId)
		{
			PlayerPrefs.SetInt("highestLevelId", currentLevelId + 1);
		}


		yield return new WaitForSeconds(1);
		SceneManager.LoadScene("Splash");
	}
}
