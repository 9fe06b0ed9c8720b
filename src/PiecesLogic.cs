/*
 * Governs the life of a spawned piece. Hitting a Boundary trigger, or staying slower than
 * velocityRespawn for respawnTime seconds, requests a new piece from FlipperLogic and destroys
 * this one. A DeathZone instead runs Die, which shrinks the piece before making the same request.
 * Balls are pushed inside the trigger named SpeedZone, which is disabled and activates Block as
 * the ball leaves. The death flag stops the rest timer and any second Die once one has started.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;


public class PiecesLogic : MonoBehaviour
{

    public FlipperLogic _flipperLogic;
    public bool hidden = false;
    public Rigidbody2D RB;
    private bool death;
    public GameObject dieParticle;
    public Collider2D collider;

    public float timeLeft;

    public float respawnTime = .8f;
    public bool shouldRespawn = true;
    public float velocityRespawn = 0.05f;

    public bool isBall;

    public GameObject Block;

    public bool shouldSendMessage;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Boundary"))
        {
            _flipperLogic.NewPiece();
            Destroy(this.gameObject);
        }

        if (other.CompareTag("DeathZone"))
        {
	        if (!hidden)
	        {
		        StartCoroutine("Die");
	        }
        }

        if (other.name == "SpeedZone")
        {
            if (isBall)
            {
                RB.velocity = RB.velocity + new Vector2(3, -5f);
            }
        }
    }

    void Start()
    {
        collider.enabled = true;
    }

    void Update()
    {
        if (shouldRespawn)
        {
            if (!death)
            {
                // timeLeft counts down only while the piece is slower than velocityRespawn and
                // resets to respawnTime on any faster frame, so the default 0.8 s must pass in one
                // unbroken slow stretch.
                if (Mathf.Abs(Vector2.Distance(RB.velocity, Vector2.zero)) < velocityRespawn)
                {
                    timeLeft -= Time.deltaTime;
                    if (timeLeft < 0)
                    {
                        Respawn();
                    }
                }
                else
                {
                    timeLeft = respawnTime;
                }
            }
        }
    }

    void Respawn()
    {
        death = true;
        _flipperLogic.NewPiece();
        Destroy(this.gameObject);
    }

    private IEnumerator Die()
    {
        if (!death)
        {
	        if (shouldSendMessage)
	        {
		        // Lets another component on this object play its own death animation; a missing
		        // receiver is not an error.
		        SendMessage("DieAnimation", SendMessageOptions.DontRequireReceiver);
	        }

            SoundManager.instance.PlayBallGenericDeath();

            collider.enabled = false;

            death = true;
            RB.gravityScale = 0;
            // Cutting velocity to an eighth and removing gravity makes the piece drift slowly
            // while the particles play.
            RB.velocity = RB.velocity / 8;
            RB.angularVelocity = 0;

            GameObject deathParticleSystem;
            deathParticleSystem = Instantiate(dieParticle, transform.position, transform.rotation);
            // As a child, the particle object follows the piece and shrinks with it during the 0.5
            // s scale tween.
            deathParticleSystem.transform.parent = this.transform;

            yield return new WaitForSeconds(.5f);
            transform.DOScale(0, .5f);

            yield return new WaitForSeconds(.5f);

            _flipperLogic.NewPiece();
            SoundManager.instance.PlayBallRespawn();
            Destroy(deathParticleSystem);
            Destroy(this.gameObject);


        }
    }


    void OnTriggerStay2D(Collider2D other)
    {
        if (other.name == "SpeedZone")
        {
            if (isBall)
            {
                RB.AddForce(new Vector2(-.5f, -.5f));
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (isBall)
        {
            if (other.name == "SpeedZone")
            {
                // The zone stays off for later balls until another component re-enables its
                // collider.
                other.enabled = false;
                Block.SetActive(true);
            }
        }
    }
}
