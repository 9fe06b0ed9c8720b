/*
 * Plays CartAnimation when a collider named exactly BallBig2 enters this trigger.
 */
using UnityEngine;

public class PlayLevelEnd : MonoBehaviour {
    public Animator anim;

	void OnTriggerEnter2D (Collider2D other) {
        if (other.name == "BallBig2") {
            anim.Play("CartAnimation");
        }
    }
}
