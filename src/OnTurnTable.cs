/*
 * Steers the ball through the level's states using named triggers and collisions. On the turntable
 * it loses gravity and eases toward an anchor that spins with the table until the needle collision
 * drops it off. The glass trigger marks it as inside, the food trigger freezes it for the bird's
 * eating animation, and leaving the glass switches it to respawning from a new point. NaaldErop
 * and NaaldEraf hand audio between the turntable loop and the needle track after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnTurnTable : MonoBehaviour {

	public GameObject speedGO;

	public StekkerScript stekkerScript;
	public BallBehaviour BB;

	public Rigidbody2D RB;
	public Transform turnTable;
	public Transform turnTableBallPos;

	public BallBehaviour BH;

	public bool onTurnTable;
	public bool OnWorldCollider;

	public Transform newSpawnPos;

	public FollowXPos xPos;
	public GameObject worldOuterCollider;
	public GameObject worldOuterColliderDragger;
	public PhysicsMaterial2D worldFriction;

	public Vector3 lerpVector;

	bool death;

	public TouchStates_03 TS;

	public Animator vogelAnim;

	public AudioClip birdEatSound;

	public AudioSource turnTableSource;
	public AudioSource needleTurnTableSource;

	public RespawnAfterDinner respawnAfterDinner;
	bool leftGlas;

	void OnTriggerEnter2D(Collider2D other){

		// Between DieAnimation and Respawned, every trigger is ignored, so a dying ball cannot
		// enter a new state.
		if (death) {
			return;
		}

		if (other.name == "turnTable") {

			// The turntable loop starts only when the needle track is not already playing.
			if (!needleTurnTableSource.isPlaying) {
				turnTableSource.Play ();
			}
			RB.gravityScale = 0;
			onTurnTable = true;
			RB.velocity = Vector2.zero;
			RB.angularVelocity = 0;
			BH.enabled = false;
		}

		if (other.name == "WorldCollider") {

			RB.gravityScale = 1;
			OnWorldCollider = true;
			RB.angularDrag = 10;
			RB.sharedMaterial = worldFriction;
			worldOuterCollider.SetActive (true);
			worldOuterColliderDragger.SetActive (true);

		}

		if (other.name == "glasTrigger") {
			TS.inGlas = true;
			xPos.ballIsIn = true;
		}

		// Stops the ball dead and disables its behaviour while the bird eats; the speed object is
		// hidden so it cannot push the ball afterwards.
		if (other.name == "foodTrigger") {
			BB.enabled = false;
			RB.gravityScale = 0;
			RB.velocity = Vector2.zero;
			RB.angularVelocity = 0;
			speedGO.SetActive(false);
			vogelAnim.Play ("vogelEten");
			SoundManager.instance.PlaySingle (birdEatSound);
		}

		if (other.name == "Speed") {

			print ("works");
			RB.AddForce(new Vector2(0, 3000));

		}
	}

	void OnTriggerExit2D(Collider2D other){

		// Leaving the glass is remembered so that the next Respawned call ends the bird's meal,
		// and the ball now respawns from newSpawnPos.
		if (other.name == "glasTrigger") {
			leftGlas = true;
			BB.enabled = true;
			stekkerScript.dontDeactivate = true;
			BB.spawnTransform = newSpawnPos;
			BB.shouldRespawn = true;
			TS.inGlas = false;
			xPos.ballIsIn = false;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		// The needle knocks the ball off the table, so the spin and easing in Update stop and
		// gravity resumes at half strength.
		if (other.gameObject.name == "Naald2d") {

			RB.gravityScale = 0.5f;
			onTurnTable = false;
			RB.velocity = Vector2.zero;
			RB.angularVelocity = 0;

		}
	}

	void DieAnimation(){
		death = true;
	}
	/// <summary>
	/// Clears the turntable and death flags; once the ball has left the glass, each respawn also
	/// hides the speed object and runs DinnerOver.
	/// </summary>
	void Respawned(){

		onTurnTable = false;
		if (leftGlas) {
			speedGO.SetActive(false);
			respawnAfterDinner.DinnerOver ();
		}

		death = false;
	}

	public void ResetTurnTable(){
		turnTable.eulerAngles = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {

		if (onTurnTable) {
			// Spins the table at −50 degrees per second about z; the ball closes about 5 ×
			// deltaTime of its remaining gap to the anchor each frame.
			turnTable.Rotate (Vector3.forward * Time.deltaTime * -50);

			lerpVector = new Vector3 (turnTableBallPos.position.x, turnTableBallPos.position.y, transform.position.z);
			transform.position = Vector3.Lerp (transform.position, lerpVector, Time.deltaTime * 5f);
		}
	}

	public void NaaldErop(){

		// StopAllCoroutines cancels a pending opposite switch so that only the latest toggle takes
		// effect; it also stops any other coroutine on this component.
		StopAllCoroutines ();
		StartCoroutine (playNaaldErop ());


	}
	public void NaaldEraf(){
		StopAllCoroutines ();
		StartCoroutine (playNaaldEraf ());
	}

	IEnumerator playNaaldErop(){
		yield return new WaitForSeconds (.2f);
		if(onTurnTable){
			turnTableSource.Pause ();
		}
		if (!needleTurnTableSource.isPlaying) {
			needleTurnTableSource.Play ();
		} else {
			needleTurnTableSource.UnPause ();
		}

	}
	IEnumerator playNaaldEraf(){
		yield return new WaitForSeconds (.2f);
		if (onTurnTable) {
			turnTableSource.UnPause ();
		}
		needleTurnTableSource.Pause ();
	}


}
