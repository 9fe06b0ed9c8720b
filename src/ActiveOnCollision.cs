/*
 * Keeps the body kinematic from Awake until its first 2D collision, then hands it to physics.
 */
using UnityEngine;

public class ActiveOnCollision : MonoBehaviour {
    private void Awake () {
        this.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    private void OnCollisionEnter2D (Collision2D col) {
        this.GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
