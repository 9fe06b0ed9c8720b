/*
 * Lets a ball be caught and thrown. Entering VingerCol while not released pins the ball to
 * followObj every frame, with its circle collider, BallBehaviour, motion and gravity turned off.
 * EnableRB gives the throw velocity and marks the ball released, which blocks another catch until
 * Respawned clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StayInHand : MonoBehaviour {
    public Transform followObj;
    public Vector3 lerpVector;
    public bool inHand;
    public BallBehaviour BH;
    public Rigidbody2D RB;
    public CircleCollider2D CC;
    public Animator anim;
    bool released = false;
    public float xPower, yPower;
    
    void Update () {
		if (inHand) {
            lerpVector = new Vector3(followObj.position.x, followObj.position.y, transform.position.z);
            transform.position = lerpVector;
        }
	}
    
    void Respawned () {
        released = false;
    }

    void OnTriggerEnter2D (Collider2D other) {
        if (!released && other.name == "VingerCol") {
            inHand = true;
            CC.enabled = false;
            BH.enabled = false;
            RB.velocity = Vector2.zero;
            RB.angularVelocity = 0;
            RB.gravityScale = 0;
            anim.Play("CatchBall");
        }
    }

    public void EnableRB (float height) {
        // Heights of 2.1476 and above skip Remap and throw with a fixed velocity of (-5, 0).
        if (height < 2.1476f) {
            this.xPower = ExtensionMethods.Remap(height, 2.147f ,-1.4f, -1f, -7f);
            this.yPower = ExtensionMethods.Remap(height, 2.147f ,-1.4f, 1f, 17f);
        } else {
            print("hier");
            this.xPower = -5f;
            this.yPower = 0f;
        }
        
        anim.Play("ReleaseBall");
        released = true;
        RB.gravityScale = 1;
        BH.enabled = true;

        Vector2 power = new Vector2(this.xPower, this.yPower);

        RB.velocity = power;
        // inHand stays true for 0.1 s more, so Update keeps snapping the ball to followObj
        // although the velocity is already set. The collider returns 0.3 s after that.
        StartCoroutine("WaitForRelease");
    }

    IEnumerator WaitForRelease () {
        yield return new WaitForSeconds(0.1f);
        inHand = false;
        yield return new WaitForSeconds(0.3f);
        CC.enabled = true;
    }
}
