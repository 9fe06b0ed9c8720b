/*
 * Each PlayNow call alternates between the forward and back animation states, starting with the
 * forward one.
 */
using UnityEngine;

public class PlayThisAnim : MonoBehaviour {

	public string animName;
	public string animBackNam;

	bool hasPlayed;
	public void PlayNow(){

		if (hasPlayed) {
			hasPlayed = false;
			GetComponent<Animator> ().Play (animBackNam);
		} else {
			hasPlayed = true;
			GetComponent<Animator> ().Play (animName);
		}


	}
}
