/*
 * Makes the body dynamic, clears its motion, pushes it right with force 1250 and arms its
 * PlayRespawnAnim rest timer.
 */
using UnityEngine;

public class ForceAfterAnim : MonoBehaviour {
	public Rigidbody2D RB;
	public Animator anim;

	public void AddForceToTheRight () {
		RB.isKinematic = false;
		RB.velocity = Vector2.zero;
		RB.angularVelocity = 0;

        RB.AddForce(Vector2.right * 1250);

        RB.GetComponent<PlayRespawnAnim>().shouldRespawn = true;
	}
}
