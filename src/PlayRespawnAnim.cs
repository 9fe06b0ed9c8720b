/*
 * Resets a ball to its parent's origin and replays respawnBall from the first frame. This happens
 * when the ball enters a Boundary trigger, or when it is armed and stays slow for respawnTime.
 * Touching DoorTrigger destroys this ball and activates newBall instead.
 */
using UnityEngine;

public class PlayRespawnAnim : MonoBehaviour {
    public Rigidbody2D RB;
    public float respawnTime = 0.8f, velocityRespawn = 0.05f;
    public Animator anim;
    public GameObject newBall;
    public float timeLeft;
    public bool shouldRespawn;

    void Start () {
        RB = GetComponent<Rigidbody2D>();
        timeLeft = respawnTime;
    }

    public void RespawnBall () {
        SoundManager.instance.PlayBallRespawn();
        
        print("respawn hier");
        timeLeft = respawnTime;
        shouldRespawn = false;
        RB.velocity = Vector2.zero;
        RB.angularVelocity = 0;
        RB.isKinematic = true;
        // The ball is kinematic with no motion here, so it stays put until something makes it
        // dynamic again, such as ForceAfterAnim.
        RB.transform.localPosition = Vector2.zero;
        anim.Play("respawnBall", 0, 0);
    }

    void OnTriggerEnter2D (Collider2D other) {
        if (other.CompareTag("Boundary")) {
            RespawnBall();
        }

        if (other.name == "DoorTrigger") {
            Destroy(gameObject);
            newBall.SetActive(true);
        }
    }
	
	void Update () {
		if (shouldRespawn) {
            // A distance from zero is already non-negative, so Abs changes nothing. With the
            // defaults, the speed must stay under 0.05 while the 0.8 s timer runs down. Any faster
            // frame refills the timer.
            if (Mathf.Abs( Vector2.Distance(RB.velocity, Vector2.zero) ) < velocityRespawn) {
                timeLeft -= Time.deltaTime;
                if (timeLeft < 0) {
                    RespawnBall();
                }
            } else {
                timeLeft = respawnTime;
            }
        }
	}

    public void EnableRespawn () {
        shouldRespawn = true;
    }
}
