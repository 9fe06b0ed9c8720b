/*
 * Keeps a draggable square in play. It jumps back to respawnPoint with the spring re-enabled, its
 * motion cleared and its drag flag reset. This happens when it hits a Boundary trigger or stays
 * slow for respawnTime. After a drag, entering ReleaseCollider disables the spring. justspawned
 * stays true for 0.1 s after each respawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SquareBehaviour : MonoBehaviour {
    public Transform respawnPoint;
    public float respawnTime = 0.8f, timeLeft, velocityRespawn = 0.05f;
    public bool hasBeenDragged, shouldRespawn = true;
    public SpringJoint2D SJ;

    Rigidbody2D RB;
    public bool justspawned = false;

    void Start () {
        RB = GetComponent<Rigidbody2D>();
        timeLeft = respawnTime;
    }

    void Update () {
        if (shouldRespawn) {
            // With the defaults, the speed must stay under 0.05 for 0.8 s. Any faster frame
            // refills timeLeft.
            if (Mathf.Abs( Vector2.Distance(RB.velocity, Vector2.zero) ) < velocityRespawn) {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0) {
                    Respawn();
                }
            } else {
                timeLeft = respawnTime;
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other) {
        // shouldRespawn also gates this case, so after PlayAnimationOnCollision clears it the
        // square is never reset.
        if (other.CompareTag("Boundary") && shouldRespawn) {
            Respawn();
        }

        if (other.name == "ReleaseCollider" && hasBeenDragged) {
            SJ.enabled = false;
        }
    }
    
    void Respawn () {
        StartCoroutine(JustSpawned());
        SoundManager.instance.PlayBallRespawn();
        timeLeft = respawnTime;
        transform.position = respawnPoint.position;
        SJ.enabled = true;
        RB.velocity = Vector2.zero;
        RB.angularVelocity = 0;
        hasBeenDragged = false;
    }

    IEnumerator JustSpawned () {
        justspawned = true;
        yield return new WaitForSeconds(0.1f);
        justspawned = false;
    }
}
