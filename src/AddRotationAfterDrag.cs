/*
 * Turns drag distance into spin. Each finished drag adds its length to a speed value, and every
 * physics step turns that value into torque while it decays toward zero. A single drag of at least
 * 2.5 units plays the win sound, fades a black overlay in, raises the saved unlocked level and
 * loads the Splash scene. DragStarted must run before DragStopped so that the start position
 * belongs to the current drag.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AddRotationAfterDrag : MonoBehaviour {


	public Image black;
	public Rigidbody2D rotCollider;

	public int currentLevelId;

	Vector3 startPos;
	public float dist;

	/// <summary>
	/// Decays by 0.1 per physics step; a 1.2-unit drag applies torque for about 12 steps (1.2, 1.1,
	/// … 0.1) before the 0.05 snap sets it to zero.
	/// </summary>
	public float rotSpeed = 0;

	public AudioClip win;
	bool done;

	public void DragStarted(){
		SoundManager.instance.PlayInteractSound();
		startPos = transform.position;
	}
	public void DragStopped(){

		dist = Vector3.Distance (startPos, transform.position);
		rotSpeed += dist;
		// The done flag lets only the first qualifying drag start the level-end coroutine.
		if (Mathf.Abs (dist) >= 2.5f && !done) {
			done = true;
			print ("level done");

			StartCoroutine (LoadNextLevel ());
		}

	}

	IEnumerator LoadNextLevel(){

		SoundManager.instance.PlaySingle (win);
		yield return new WaitForSeconds(2.5f);
		black.DOColor (new Color (0, 0, 0, 1), 1f).SetEase(Ease.InOutQuad);

		// A missing key reads as 0, and the stored value is only ever raised, so replaying an
		// earlier level keeps later ones unlocked.
		int highestLevelId =  PlayerPrefs.GetInt ("highestLevelId");
		if(highestLevelId <= currentLevelId){
			PlayerPrefs.SetInt ("highestLevelId", currentLevelId + 1);
		}
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene ("Splash");




	}

	void FixedUpdate () {

		
		rotCollider.AddTorque (rotSpeed * 3000 * Time.fixedDeltaTime);
		if (rotSpeed > 0) {
			rotSpeed += -0.1f * 1;
		}
		else if (rotSpeed < 0) {
			rotSpeed += 0.1f * 1;
		}
		if (Mathf.Abs(rotSpeed) <= 0.05f) {
			rotSpeed = 0;
		}
	}
}
