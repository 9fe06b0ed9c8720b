/*
 * Ends the bird's meal. It plays the return animation, turns the old body into a kinematic trigger
 * and swaps the active colliders. It then respawns the ball at a new point with messaging off and
 * gravity set to 1.
 */
using UnityEngine;

public class RespawnAfterDinner : MonoBehaviour {

	public BallBehaviour BB;

	public GameObject newCollider;
	public GameObject oldCollider;

	public Transform newSpawnPos;

	public PolygonCollider2D PC;



	public void DinnerOver(){

		GetComponent<Animator> ().Play ("VogelTerugVanEten");

		PC.isTrigger = true;
		PC.GetComponent<Rigidbody2D> ().isKinematic = true;
		newCollider.SetActive (true);
		oldCollider.SetActive (false);
		BB.spawnTransform = newSpawnPos;
		BB.shouldSendMessage = false;
		BB.Respawn ();
		BB.RB.gravityScale = 1;

	}
}
