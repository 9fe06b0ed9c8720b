/*
 * On the first 2D collision only, stops the linked square from respawning and plays ballZandloper
 * on the parent's Animator. Later collisions do nothing.
 */
using UnityEngine;

public class PlayAnimationOnCollision : MonoBehaviour {
    public SquareBehaviour square;
    bool firstTime = true;

    private void OnCollisionEnter2D (Collision2D col) {
        if (firstTime) {
            firstTime = false;
            square.shouldRespawn = false;
            transform.parent.GetComponent<Animator>().Play("ballZandloper");
        }
    }
}
