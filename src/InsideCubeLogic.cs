/*
 * Captures a piece tagged Speler inside a cube. On its first stay it disables the listed polygon
 * colliders, zeroes gravity and motion, and pushes the piece upward; every stay then adds a small
 * upward push. On exit, gravity returns and the colliders switch to the exit layout: newCol and
 * speedZone on, inside and both boxes off. EnableColliders, which FlipperLogic calls before each
 * normal spawn, restores the entry layout and clears the first-hit flag.
 */
using UnityEngine;

public class InsideCubeLogic : MonoBehaviour
{
    Rigidbody2D RB;
    public PolygonCollider2D[] colliders;
    public BoxCollider2D one;
    public BoxCollider2D two;
    public PolygonCollider2D newCol;
    public PolygonCollider2D speedZone;
    public PolygonCollider2D inside;

    public Transform spinnerParent;

    public AudioClip insideAudio;

    private bool hasbeenHit;

    void Start()
    {
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Speler"))
        {
            if (!hasbeenHit)
            {
                SoundManager.instance.PlaySingle(insideAudio);

                hasbeenHit = true;
                DisableColliders();
                RB = other.GetComponent<Rigidbody2D>();
                RB.angularVelocity = 0;
                RB.gravityScale = 0;
                RB.velocity = new Vector2(0, 0);

                RB.AddForce(new Vector2(0, 25f));
            }

            // RB is assigned only in the first-hit branch, so this depends on EnableColliders
            // having reset hasbeenHit before the new piece arrives.
            RB.AddForce(new Vector2(0, 1f));
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Speler"))
        {
            // Covers an exit when no stay callback has set RB yet.
            if (!RB)
            {
                RB = other.GetComponent<Rigidbody2D>();
            }

            spinnerParent.localPosition = new Vector3(0, 0, -1f);

            newCol.enabled = true;

            RB.gravityScale = 1;

            speedZone.enabled = true;
            inside.enabled = false;

            one.enabled = false;
            two.enabled = false;

        }
    }

    public void EnableColliders()
    {
        hasbeenHit = false;

        inside.enabled = true;

        speedZone.enabled = false;
        newCol.enabled = false;

        one.enabled = true;
        two.enabled = true;
        spinnerParent.localPosition = new Vector3(0, 0, 0.6f);

        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = true;
        }
    }

    public void DisableColliders()
    {
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }
    }
}
